/*
 * Spawns one copy of generatePrefab at this object's position whenever MakeEnemyFromPrefab is
 * called, with the height and offset chosen by the prefab's name.
 */
using UnityEngine;


public class MakeEnemy : MonoBehaviour {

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
	//生成位置を指定できるか/できないか
	public void MakeEnemyFromPrefab(bool set_posision){
		//障害物の配置微調整　
		Vector2 p;
		// With int bounds, ra is 0 or 1 and ra2 is always 0, which becomes -1, so the offset is 0
		// or -1. Passing set_posision false, as FloorScroller does, resets it to 0.
		float ra = Random.Range(0,2);
		float ra2 = Random.Range(0,1);
		if (ra2.Equals(0))
			ra2 = -1;
		ra *= ra2;

		if (set_posision == false) {
			ra = 0;
		}
		if (generatePrefab.name.Equals ("takeyari")) {
			startPosition = new Vector2 (transform.position.x+ra, transform.position.y-0.5f);
			existEnemys = Instantiate (generatePrefab, startPosition, this.transform.rotation);
			//障害物の配置微調整　地面に埋まっている槍を表示
		} else if (generatePrefab.name.Equals ("new_samurai")) {
			startPosition = new Vector2 (transform.position.x+ra, transform.position.y);
			existEnemys = Instantiate (generatePrefab, startPosition, this.transform.rotation);
		} else {
			startPosition = new Vector2 (transform.position.x, transform.position.y);
			existEnemys = Instantiate (generatePrefab, startPosition, this.transform.rotation);
		}
	}
}
