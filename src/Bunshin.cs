/*
 * Keeps a clone sprite beside the ninja, offset on x by pojition. While the split art is active it
 * copies the ninja's current sprite; otherwise it is parked 15 units above the ninja.
 */
using UnityEngine;

public class Bunshin : MonoBehaviour {

    public float pojition;
    public float alpha;

    public GameObject nObj;
    Ninja nj;

    public GameObject mObj;
    mainController mc;

    SpriteRenderer nspr;
    SpriteRenderer spr;

    void Start ()
    {
        mc = mObj.GetComponent<mainController>();
        nj = nObj.GetComponent<Ninja>();
        
        nspr = nj.GetComponent<SpriteRenderer>();
        spr = GetComponent<SpriteRenderer>();

        // alpha is applied only here, so changing it after Start has no effect.
        spr.color = new Color(1f, 1f, 1f, alpha);
    }
	
	void Update ()
    {
        // With one clone left, the object named NinjaMainSP1 is parked above the ninja while the
        // other clone keeps following. One clone drops away per absorbed hit.
        if (mc.intBunshin.Equals(1))
        {
            if (gameObject.name.Equals("NinjaMainSP1"))
            {
                transform.position = new Vector2(nj.transform.position.x + pojition, nj.transform.position.y + 15.0f);
            }
            else
            {
                transform.position = new Vector2(nj.transform.position.x + pojition, nj.transform.position.y);
                spr.sprite = nspr.sprite;
            }
        }
        else if (mc.isBun)
        {
            transform.position = new Vector2(nj.transform.position.x + pojition, nj.transform.position.y);
            spr.sprite = nspr.sprite;
        }
        else
        {
            transform.position = new Vector2(nj.transform.position.x + pojition, nj.transform.position.y + 15.0f);
        }
    }
}
