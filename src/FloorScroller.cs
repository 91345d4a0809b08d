/*
 * Scrolls one floor segment left while the ninja runs, and when created fills it with obstacles
 * through the MakeEnemy components on its children enemy1, enemy2, enemy3 and items. When the
 * segment reaches endPojition, it asks mainController.SelectFloorTest for a new segment at the
 * right edge and then destroys itself, so each floor is replaced by the next.
 */
using UnityEngine;

public class FloorScroller : MonoBehaviour {

	public float speed = 1f;
	public float endPojition;
	public float startPojition;
	private GameObject refObj;
	private Ninja ctrl;

	MakeEnemy e_ctrl;
	GameObject e_obj;
	private MakeEnemy e_ctrl2;
	private GameObject e_obj2;
	private MakeEnemy e_ctrl3;
	private GameObject e_obj3;
	private mainController m_con;
	private GameObject main_ctrl;


	//ゲッター
	private MakeEnemy e_ctrl4;
	private GameObject e_obj4;

	// Use this for initialization
	void Start () {
		refObj = GameObject.Find ("NinjaMain");
		ctrl = refObj.GetComponent<Ninja>();
		//ゲームオブジェクトのロード
		e_obj = this.transform.Find ("enemy1").gameObject;
		e_ctrl = e_obj.GetComponent<MakeEnemy> ();
		e_obj2 = this.transform.Find ("enemy2").gameObject;
		e_ctrl2 = e_obj2.GetComponent<MakeEnemy> ();
		e_obj3 = this.transform.Find ("enemy3").gameObject;
		e_ctrl3 = e_obj3.GetComponent<MakeEnemy> ();

		main_ctrl = GameObject.Find ("GameController");
		m_con = main_ctrl.GetComponent<mainController> ();

		//ゲッター
		e_obj4 = this.transform.Find ("items").gameObject;
		e_ctrl4 = e_obj4.GetComponent<MakeEnemy> ();

		// Obstacles are placed only once the run has begun, so segments created while b_Start is
		// set stay empty. GameLevel 1, for example, fills enemy1 and enemy2 but not enemy3.
		if (ctrl.b_Start == false) {
			var gamelevel = m_con.GameLevel;
			//Enemyの生成関数を使うとCloneされた際名前がEnemy1(Clone)になる。
			//このままだと動きが変わらないので、移動制御のためにPrefab名で生成を行う
			if (gamelevel >= 0) {
				e_ctrl.MakeEnemyFromPrefab (false);
			}
			if (gamelevel >= 1) {
				e_ctrl2.MakeEnemyFromPrefab (false);
			}
			if (gamelevel >= 2) {
				e_ctrl3.MakeEnemyFromPrefab (false);
			}
			if (Random.Range(0, 2) == 0) //50%の生成
				e_ctrl4.MakeEnemyFromPrefab (false);
		}
	}

	// Update is called once per frame
	void Update () {
		//ninjaが死なない限り動きを止めない
		if (ctrl.isMainStop) {
			//なにもしない
		} else if (ctrl.isRun) {
			// The segment freezes while isMainStop is set or the ninja is not running.
			transform.Translate (-1 * speed * Time.deltaTime, 0, 0);
			// Each segment requests exactly one successor, just before it removes itself.
			if (this.transform.position.x <= endPojition) {
				m_con.SelectFloorTest ();
				Destroy (this.gameObject);
			}
		}
	}
}
