/*
 * Spawns scroll pickups from this object's position every 10 seconds until the ninja dies. It
 * keeps the collected-scroll count in scoreText, which mainController reads through getScore to
 * decide revivals.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class makiController : MonoBehaviour {

	public Text scoreText;
	private int Score;
	private GameObject refObj;
	private Ninja ctrl;

	//生成するenemyのPrefab
	public GameObject maki_prefab;

	//生成されたEnemy1の総数
	private GameObject[] existMaki;
	//Enemy1の最大定数
	public int maxMaki;


	void Start(){
		GameObject Wk_ninja = GameObject.Find ("NinjaMain");
		ctrl = Wk_ninja.GetComponent<Ninja>();

		scoreText.text = "0";
		// The slot array is sized once here; later changes to maxMaki do not resize it.
		existMaki = new GameObject[maxMaki];
		StartCoroutine(Exec());
	}

	void Update () {
	}

	public void setMakimono(){
		Score++;
		scoreText.text = Score.ToString ();
	}

	public void useMakimono(){
		Score--;
		scoreText.text = Score.ToString ();
	}

	public string getScore(){
		return scoreText.text;
	}
	IEnumerator Exec(){

		while(true){
			this.Generate();
			//10秒待つ
			yield return new WaitForSeconds (10);
			if (ctrl.isDead) {
				break;
			}
		}
	}
	//敵を出現させるメソッド
	void Generate(){
		//最大数から生成すべきenemyを索敵して現在生成しているenemyと被ってないか判別
		//存在していないenemyは生成
		for (int i = 0; i < existMaki.Length; i++) {
			//Selection arrowPrefab
			GameObject obj;
			Vector2 p;
			var rendom = Random.Range (0, 3);
			// Each slot gets a one-in-three roll. The first empty slot whose roll succeeds
			// receives a scroll 0 to 3 units above this object, so at most one spawns per call.
			if (rendom == 0) {
				obj = maki_prefab;
				float randomY = Random.Range (0, 4); //0~3の乱数を取得
				p = new Vector2 (transform.position.x, transform.position.y + randomY);
				if (existMaki [i] == null) {
					//存在生成
					existMaki [i] = Instantiate (obj, p, this.transform.rotation);
					break;
				}
			}
		}
	}
}
