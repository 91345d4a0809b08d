/*
 * Shows or dims a UI Image label for one art. It chooses the art by the object's name, moji1 to
 * moji4, and compares the parsed count against setCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class alphaSetting : MonoBehaviour {

    private AudioSource audi;
    private SpriteRenderer spriteRenderer;
    public GameObject mObj;
    mainController mCon;
    makiController makiCon;
    public int setCount;

	// Use this for initialization
	void Start () {
        mCon = mObj.GetComponent<mainController>();
        makiCon = mObj.GetComponent<makiController>();
        audi = GetComponent<AudioSource>();
        spriteRenderer = GetComponent<SpriteRenderer>();

        ChangeTransparency(0f);
    }
	
	// Update is called once per frame
	void Update () {
        bool b = false;
        if (gameObject.name.Equals("moji1")) {
            b = mCon.isTobu;
        } else if (gameObject.name.Equals("moji2")) {
            b = mCon.isHen;
        } else if (gameObject.name.Equals("moji3"))
        {
            b = mCon.isBun;
        } else if (gameObject.name.Equals("moji4"))
        {
            b = mCon.isSuri;
        }

        // While the art is off, the label shows at alpha 0.2 once the count exceeds setCount; for
        // example, setCount 4 needs a count of 5. While the art is on nothing is written, so the
        // full alpha from GetArt stays. Any other object name leaves b false.
        if (b == false)
        {
            if (int.Parse(makiCon.getScore()) > setCount)
            {
                ChangeTransparency(0.2f);
            }
            else
            {
                ChangeTransparency(0.0f);
            }
        }
    }

    private void ChangeTransparency(float alpha)
    {
        // The Image must be on this same object.
        Image image = GetComponent<Image>();
        image.color = new Color(1f, 1f, 1f, alpha);
    }

    public void GetArt()
    {
        ChangeTransparency(1f);
    }

    public void ThrowSoundPlay()
    {
        audi.Play();
    }
}
