/*
 * A ground enemy that scrolls left while the ninja runs and plays its attack animation when it
 * touches the ninja. The hit then either uses up a clone or kills the ninja. While the ninja's
 * b_ArtHidden flag is set, it ignores every trigger and its attack flag is cleared each frame.
 */
using UnityEngine;

public class hanzo : MonoBehaviour {
	
	Animator anim;
	
	AudioSource audi;
	
	GameObject refObj;
    Ninja ctrl;
	int deadCnt;
    float SoundSetting;
	
	GameObject controller;
    mainController mc;
	
	public float speed = 1.0f;
	public GameObject waponPrefab;
	GameObject existwapon;
	
	// Use this for initialization
	void Start () {
        audi = GetComponent<AudioSource>();
		anim = GetComponent<Animator>();
        anim.SetBool("hanzo_attack", false);
		
		GameObject refObj = GameObject.Find("NinjaMain");
        ctrl = refObj.GetComponent<Ninja>();
		controller = GameObject.Find("GameController") ;
		mc = controller.GetComponent<mainController>();
        SoundSetting = PlayerPrefs.GetInt("SoundSet");
    }
	
	// Update is called once per frame
	void Update () {
		if(ctrl.isRun)
        {
            transform.Translate(-1 * speed * Time.deltaTime, 0, 0);
        }
		if(ctrl.isDead){
			deadCnt++;
		}
		
		if(ctrl.b_ArtHidden){
			anim.SetBool("hanzo_attack", false);
		}
	}
	
	void OnTriggerEnter2D(Collider2D col)
    {
		// This early return also skips the weapon and Destroys checks, so nothing removes this
		// enemy while the flag holds.
		if(ctrl.b_ArtHidden){
			return;
		}
        if (col.gameObject.CompareTag("Player"))
        {
			anim.SetBool("hanzo_attack", true);
			
			// If clones are left under the split art, one is used and Sounds(5) plays on the
			// ninja. Otherwise this enemy's own sound plays when enabled and the ninja dies.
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
            // A weapon hit leaves waponPrefab in this enemy's place.
            existwapon = Instantiate(waponPrefab, pos, waponPrefab.transform.rotation);
            Destroy(gameObject);
        }
        if (col.gameObject.CompareTag("Destroys"))
        {
            Destroy(gameObject);
        }
    }
}
