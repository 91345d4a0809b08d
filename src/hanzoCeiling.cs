/*
 * A variant of the same enemy that bobs up and down instead of scrolling left. It plays its attack
 * animation on the ninja, then uses a clone or kills the ninja. It ignores contacts while
 * b_ArtHidden is set and is replaced by waponPrefab on a weapon hit.
 */
using UnityEngine;

public class hanzoCeiling : MonoBehaviour {
	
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
	/// <summary>
	/// movement is the distance travelled since the last turn; sign is +1 for up and -1 for down.
	/// </summary>
	float movement;
	int sign = 1;
	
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
		if(ctrl.isRun) {
			// Moves only vertically, and only while isRun holds. For example, speed 1 gives just
			// over 3 seconds in each direction before sign flips.
			transform.Translate(0, sign * speed * Time.deltaTime, 0);
			movement += speed * Time.deltaTime;
			if(movement > 3.0f) {
				sign = sign * -1;
				movement = 0.0f;
			}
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
		// Skips every tag check while the flag is set, including weapons and Destroys.
		if(ctrl.b_ArtHidden){
			return;
		}
        if (col.gameObject.CompareTag("Player"))
        {
        	anim.SetBool("hanzo_attack", true);
			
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
            existwapon = Instantiate(waponPrefab, pos, waponPrefab.transform.rotation);
            Destroy(gameObject);
        }
        if (col.gameObject.CompareTag("Destroys")) {
            Destroy(gameObject);
        }
    }
}
