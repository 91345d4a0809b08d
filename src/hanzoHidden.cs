/*
 * A stationary variant: Update never moves it and only clears the "attacker" animation flag while
 * the ninja's b_ArtHidden is set. Contacts follow the same rules as the other hanzo enemies.
 */
using UnityEngine;

public class hanzoHidden : MonoBehaviour {
	
	Animator anim;
	
	AudioSource audi;
	
	GameObject refObj;
    Ninja ctrl;
	int deadCnt;
    float SoundSetting;
	
	GameObject controller;
    mainController mc;
	
	float movement;
	public float speed = 1.0f;
	public GameObject waponPrefab;
	GameObject existwapon;
	int sign = 1;
	
	// Use this for initialization
	void Start () {
        audi = GetComponent<AudioSource>();
		anim = GetComponent<Animator>();
        anim.SetBool("attacker", false);
		
		GameObject refObj = GameObject.Find("NinjaMain");
        ctrl = refObj.GetComponent<Ninja>();
		controller = GameObject.Find("GameController") ;
		mc = controller.GetComponent<mainController>();
        SoundSetting = PlayerPrefs.GetInt("SoundSet");
    }
	
	// Update is called once per frame
	void Update () {
		if(ctrl.isDead){
			deadCnt++;
		}
		
		if(ctrl.b_ArtHidden){
			anim.SetBool("attacker", false);
		}
	}
	
	void OnTriggerEnter2D(Collider2D col)
    {
		// Hits are ignored entirely while the flag is set, including weapons and Destroys.
		if(ctrl.b_ArtHidden){
			return;
		}
        if (col.gameObject.CompareTag("Player"))
        {
        	// The attack animation starts before the outcome is decided, so it plays whether or
        	// not a clone absorbs the hit.
        	anim.SetBool("attacker", true);
			
			// An active split art with clones left absorbs the hit; otherwise the sound plays when
			// enabled and the ninja dies.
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
        if (col.gameObject.CompareTag("wapon")) {
            Vector2 pos = new Vector2(transform.position.x, transform.position.y);
            // The weapon hit leaves waponPrefab behind and removes this enemy at the end of the
            // frame.
            existwapon = Instantiate(waponPrefab, pos, waponPrefab.transform.rotation);
            Destroy(gameObject);
        }
        if (col.gameObject.CompareTag("Destroys")) {
            Destroy(gameObject);
        }
    }
}
