/*
 * A thrown star that flies left at speed every frame unless the ninja is frozen, regardless of
 * isRun. On the ninja it does nothing if isHidden or isKakure is set; otherwise it uses a clone or
 * kills. A weapon hit replaces it with waponPrefab. Reaching a Destroys object removes it and
 * lowers maxEnemy on EnemyController.
 */
using UnityEngine;

public class syuriken : MonoBehaviour {
	
	public float endPojition;
	public float startPojition;
	public float speed = 1.0f;
	
	public GameObject refObj;
	Ninja ctrl;
	
	AudioSource audi;
	
	GameObject controller;
    EnemyController enemycontroller;
    mainController mc;

    float SoundSetting;
	
	public GameObject waponPrefab;
	GameObject existwapon;

	// Use this for initialization
	void Start () {
        GameObject refObj = GameObject.Find("NinjaMain");
        ctrl = refObj.GetComponent<Ninja>();
        audi = GetComponent<AudioSource>();
		
		controller = GameObject.Find("GameController");
        enemycontroller = controller.GetComponent<EnemyController>();
        mc = controller.GetComponent<mainController>();
        SoundSetting = PlayerPrefs.GetInt("SoundSet");
    }
	
	// Update is called once per frame
	void Update (){
		if(ctrl.isMainStop) {
            return;
        }
		transform.Translate(-1 * speed * Time.deltaTime, 0, 0);
	}
	
	void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Player")){
            // Either isHidden or isKakure spares the ninja, and the star is not removed.
            if(ctrl.isHidden){
                return;
			}else if(!ctrl.isKakure){
				if(mc.intBunshin > 0 && mc.isBun)
	            {
	                mc.intBunshin--;
	                ctrl.Sounds(5);
	            }
	            else
	            {
	                if (SoundSetting.Equals(0.0f))
	                {
	                    audi.Play();
	                }
	                ctrl.ninjaDeath();
	            }
			}
        }
        if (col.gameObject.CompareTag("wapon")) {
            Vector2 pos = new Vector2(transform.position.x, transform.position.y);
            existwapon = Instantiate(waponPrefab, pos, waponPrefab.transform.rotation); 
            Destroy(gameObject);
        }
        if (col.gameObject.CompareTag("Destroys")) {
            Destroy(gameObject);
			// This still runs after Destroy, because Unity removes the object at the end of the
			// frame. Only this exit lowers maxEnemy; stars destroyed by weapons do not.
			enemycontroller.maxEnemy--;
		}
	}
}
