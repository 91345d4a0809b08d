using UnityEngine;


public class MakeHanzo : MonoBehaviour {

	//生成するenemyのPrefab
	public GameObject generatePrefab;

	//生成位置
	private Vector2 startPosition;
	private GameObject existEnemys;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Spawns generatePrefab at this object's position and rotation, with no offset.
	/// </summary>
	public void MakeEnemyFromPrefab(){
		startPosition = new Vector2 (transform.position.x, transform.position.y);
		existEnemys = Instantiate (generatePrefab, startPosition, this.transform.rotation);
	
	}
}
