using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour {

	public GameObject enemyPrefab1;

	//生成されたEnemy1の総数
	private GameObject[] existEnemys;
	//Enemy1の最大定数
	public int maxEnemy;
	private Ninja ctrl;

	public GameObject enemyPrefab2;
	public GameObject enemyPrefab3;
	//生成ループが動いているか
	bool isLooping;

	// Use this for initialization
	void Start () {
		GameObject Wk_ninja = GameObject.Find ("NinjaMain");
		ctrl = Wk_ninja.GetComponent<Ninja>();

		existEnemys = new GameObject[maxEnemy];
		StartCoroutine(Exec());
	}
	
	// Update is called once per frame
	void Update () {
		// b_Start is set by ninjaReborn, b_ArtHidden too, and both clear on the next Stage
		// landing. This restarts the spawn loop once, if it ended on death; one that is still
		// waiting goes on.
		if (ctrl.b_ArtHidden && isLooping == false) {
			StartCoroutine(Exec());
		}
	}
	/// <summary>
	/// Spawns first and then waits 1.5 s. Death is checked after each wait, so the loop stops at
	/// the first check after the hero dies.
	/// </summary>
	IEnumerator Exec(){
		isLooping = true;
		while(true){
			this.Generate();
			//1.5秒待つ
			yield return new WaitForSeconds(1.5f);
			if (ctrl.isDead) {
				break;
			}
		}
		isLooping = false;
	}
	/// <summary>
	/// Fills only the first empty slot, so there is at most one enemy per call and never more than
	/// maxEnemy alive. A destroyed enemy compares equal to null, which frees its slot. Nothing
	/// spawns while b_Start is set, and the height offset is 0, 1 or 2.
	/// </summary>
	void Generate(){
		if (ctrl.b_Start == false) {
			//最大数から生成すべきenemyを索敵して現在生成しているenemyと被ってないか判別
			//存在していないenemyは生成
			for (int i = 0; i < existEnemys.Length; i++) {
				//Select enemyPrefab
				GameObject obj;
				Vector2 p;
				var rendom = Random.Range (0, 3);
				if (rendom == 0) {
					obj = enemyPrefab1;
					var randomY = Random.Range (0, 3);
					p = new Vector2 (transform.position.x, transform.position.y + randomY);
				} else {
					obj = enemyPrefab1;
					var randomY = Random.Range (0, 3);
					p = new Vector2 (transform.position.x, transform.position.y + randomY);
				} 

				if (existEnemys [i] == null) {
					//存在生成
					existEnemys [i] = Instantiate (obj, p, this.transform.rotation);
					break;
				}
			}
		}
	}
}
