using UnityEngine;

public class buttonTest : MonoBehaviour {

	public GameObject obj;
	private RectTransform rect;

	// Use this for initialization
	void Start () {
		rect = obj.GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonMoveTest(){
		// Sets width and height only when the anchors meet; stretched anchors add to it.
		rect.sizeDelta = new Vector2( 160, 160 );
	}

	public void ButtonReloadTest(){
		rect.sizeDelta = new Vector2( 130, 130 );
	}
}
