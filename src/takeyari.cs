/*
 * Spear obstacle that drifts left while the ninja runs and reacts to triggers. On contact the
 * player either loses a clone or dies, a wapon hit replaces the spear with waponPrefab, and a
 * Destroys trigger removes it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class takeyari : MonoBehaviour {

	public float speed = 1f;
	public float endPojition;
	public float startPojition;
	public GameObject refObj;
	private Ninja ctrl;
	private AudioSource audi;

	private GameObject controller;
	private EnemyController enemycontroller;
	private mainController mc;
	private float SoundSetting;


	public GameObject waponPrefab;
	private GameObject existwapon;

	// Use this for initialization
	void Start () {
		GameObject Wk_ninja = GameObject.Find ("NinjaMain");
		ctrl = Wk_ninja.GetComponent<Ninja>();

		audi = GetComponent<AudioSource>();
		//得点用のオブジェクト
		controller = GameObject.Find("GameController");
		enemycontroller = controller.GetComponent<EnemyController>();
		mc = controller.GetComponent<mainController>();
		SoundSetting = PlayerPrefs.GetInt("SoundSet");
	}
	
	// Update is called once per frame
	void Update () {
		if (ctrl.isRun) {
			transform.Translate (-1 * speed * Time.deltaTime, 0, 0);
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.CompareTag ("Player")) {
			// A clone absorbs the hit only while isBun is on and intBunshin is above 0;
			// mainController turns isBun off when the count reaches 0.
			if (mc.intBunshin > 0 && mc.isBun) {
				//残機表示
				mc.intBunshin--;
				ctrl.Sounds (5);
			} else {
				// Without a clone, the spear lifts half a unit, plays its sound if SoundSet is 0,
				// and kills the ninja.
				transform.Translate (0, 0.5f, 0);
				if (SoundSetting.Equals (0f)) {
					audi.Play ();
				}
				//主人公死亡
				ctrl.ninjaDeath ();
			}
		}
		if (col.gameObject.CompareTag ("wapon")) {
			Vector2 p = new Vector2 (transform.position.x, transform.position.y);
			existwapon = Instantiate (waponPrefab, p, waponPrefab.transform.rotation);
			Destroy (this.gameObject);

		}
		if (col.gameObject.CompareTag ("Destroys")) {
			Destroy (this.gameObject);
		}
	}
}
