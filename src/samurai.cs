/*
 * A walking enemy driven by two Animator bools. The trigger volume sets e_ready while the ninja is
 * inside it. A solid collision with the ninja sets e_attack, moves the samurai 0.7 to the left,
 * and either uses a clone or kills the ninja. Update reads both bools every frame and walks on its
 * own only when neither is set.
 */
using UnityEngine;

public class samurai : MonoBehaviour {
	
	public float endPojition;
	public float startPojition;
	public float walk = 0.3f;
	public float speed = 1.0f;
	
	public GameObject waponPrefab;
	GameObject existwapon;

	public GameObject refObj;
	Ninja ctrl;
	public float setforce;
	
	Animator anim;
	
	AudioSource audi;
	
	GameObject controller;
    mainController mc;

    bool isReady;
    bool isAttack;
    float SoundSetting;

    // Use this for initialization
    void Start () {
		// ctrl comes from the object named NinjaMain, found by name.
		GameObject refObj = GameObject.Find("NinjaMain");
        ctrl = refObj.GetComponent<Ninja>();
		
		anim = GetComponent<Animator>();
		audi = GetComponent<AudioSource>();
		controller = GameObject.Find("GameController");
		mc = controller.GetComponent<mainController>();
        SoundSetting = PlayerPrefs.GetInt("SoundSet");
    }
	
	// Update is called once per frame
	void Update () {
        isReady = anim.GetBool("e_ready");
        isAttack = anim.GetBool("e_attack");

        // Scrolling with the run happens before the isMainStop return, so the samurai still moves
        // with the world while the ninja is frozen; only its own walk stops.
        if (ctrl.isRun)
        {
        	transform.Translate(-1 * speed * Time.deltaTime, 0, 0);
        }
        
		if(ctrl.isMainStop) {
            return;
        }else if (isReady == false && isAttack == false && ctrl.isDead == false)
        {
			// This walk is added on top of the scroll. With walk 0.3 and speed 1, it moves left at
			// 1.3 units per second while the ninja runs.
			transform.Translate(-1 * walk * Time.deltaTime, 0, 0);
		}
	}
	
	void OnTriggerEnter2D(Collider2D col)
    {
		if (col.gameObject.CompareTag("Player"))
        {
            anim.SetBool("e_ready", true);
		}
		if(col.gameObject.CompareTag("wapon")){
            Vector2 pos = new Vector2(transform.position.x, transform.position.y);
            existwapon = Instantiate(waponPrefab, pos, waponPrefab.transform.rotation);
            Destroy(gameObject);
        }
	}
	
	void OnTriggerExit2D(Collider2D col) {
		if (col.gameObject.CompareTag("Player")){
			anim.SetBool("e_ready", false);
		}
	}
	
	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.CompareTag("Player"))
        {
			// Moves 0.7 units to the left before the attack starts.
			transform.position = new Vector2(transform.position.x - 0.7f, transform.position.y);
			anim.SetBool("e_attack", true);
			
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
                // The collider is turned off before the death call, so the body stops colliding
                // with the ninja.
                GetComponent<BoxCollider2D>().enabled = false;
                ctrl.ninjaDeath();
            }
        }
        // The Destroys tag is handled here on solid contact; the trigger handler only checks
        // Player and wapon.
        if (col.gameObject.CompareTag("Destroys")) {
            Destroy(gameObject);
        }
    }
}
