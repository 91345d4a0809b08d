/*
 * A fire hazard that scrolls left while the ninja runs and reacts to trigger contacts according to
 * the other object's tag.
 */
using UnityEngine;

public class Fires : MonoBehaviour {

    AudioSource audi;

    GameObject refObj;
    Ninja ctrl;
    float SoundSetting;

    GameObject controller;
    mainController mc;
	
	public float speed = 1.0f;
	public GameObject waponPrefab;
	GameObject existwapon;

	// Use this for initialization
	void Start () {
        GameObject refObj = GameObject.Find("NinjaMain");
        ctrl = refObj.GetComponent<Ninja>();
        audi = GetComponent<AudioSource>();
        SoundSetting = PlayerPrefs.GetInt("SoundSet");

        controller = GameObject.Find("GameController");
        mc = controller.GetComponent<mainController>();
        
    }
	
	// Update is called once per frame
	void Update () {
	    if(ctrl.isRun)
        {
            // Speed is in units per second because of deltaTime; the fire does not move while
            // isRun is false.
            transform.Translate(-1 * speed * Time.deltaTime, 0, 0);
        }
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            // A touching ninja uses up one clone if the split art is on. Otherwise this object's
            // sound plays when enabled and the ninja dies. The fire stays in place in both cases.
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
        // A thrown weapon replaces the fire with waponPrefab at the same spot. Destroy takes
        // effect at the end of the frame.
        if (col.gameObject.CompareTag("wapon"))
        {
            Vector2 pos = new Vector2(transform.position.x, transform.position.y);
            existwapon = Instantiate(waponPrefab, pos, waponPrefab.transform.rotation);
            Destroy(gameObject);
        }
        if (col.gameObject.CompareTag("Destroys"))
        {
            Destroy(gameObject);
        }
    }
}
