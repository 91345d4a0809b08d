/*
 * Runs the cut-in for the ninja arts. SlideIn moves this panel in, places both clone sprites on it
 * and starts the "play" animations. Update waits until the inji_play state has passed its end,
 * then inType picks one of three 41-frame effects on SP1 and SP2, each replaying the second sound
 * every frame. When the effect ends, it releases the ninja's isMainStop and calls SlideOut, which
 * stops the animations and slides the panel to outPosition along animCurve.
 */
using UnityEngine;
using System.Collections;
public class NMoveTest : MonoBehaviour {
	
	public GameObject nObj;
	Ninja nj;
	public GameObject ArtInji;
	public GameObject ArtKuji;
	Animator InjiAnim;
	Animator KujiAnim;
	public GameObject SP1;
	public GameObject SP2;
	
    public GameObject mObj;
    mainController mc;

    /// <summary>
    /// These are the three effect flags. Update checks them in an else-if chain, so at most one
    /// runs per frame, and all three share the KaiganCnt frame counter.
    /// </summary>
    private bool Ringan;
    private bool Kaigan;
    private bool byakugan;
    private int KaiganCnt;
    private float alphaSet;

    // アニメーションカーブ
    public AnimationCurve animCurve = AnimationCurve.Linear(0, 0, 1, 1);

    // アニメーションの掛かる時間
    public float duration = 0.5f;

    // パネルの開始位置
    public Vector2 inPosition;
    public Vector2 outPosition;
	
	AudioSource[] audioSources;
	AudioSource sound01;
    AudioSource sound02;
	float SoundSetting;

    int inType;

    // Use this for initialization
    void Start () {
	
	    mc = mObj.GetComponent<mainController>();
		nj = nObj.GetComponent<Ninja>();
		InjiAnim = ArtInji.GetComponent<Animator>();
		KujiAnim = ArtKuji.GetComponent<Animator>();
		
		audioSources = GetComponents<AudioSource>();
		// The object needs at least two AudioSource components; with fewer, this index throws.
		sound01 = audioSources[0];
		sound02 = audioSources[1];
		SoundSetting = PlayerPrefs.GetInt("SoundSet");
	}
	
	// Update is called once per frame
	void Update () {
        if (InjiAnim.GetBool("play"))
        {
            AnimatorStateInfo stateinfo = InjiAnim.GetCurrentAnimatorStateInfo(0);
            // normalizedTime above 1 means the first pass of the clip has finished. The flag is
            // set again every frame until SlideOut turns "play" off, which is harmless because it
            // is already true.
            if (stateinfo.IsName("inji_play") && stateinfo.normalizedTime > 1)
            {
                // bun passes type 0, hen passes 1 and suri passes 2.
                if (inType.Equals(0))
                {
                    Kaigan = true;
                }
                else if (inType.Equals(1))
                {
                    Ringan = true;
                }
                else
                {
                    byakugan = true;
                }
            }
        }
        
        // Steps are per frame, not per second, so the effect's length and distance depend on frame
        // rate. Over 41 frames at 0.02 each, every clone moves 0.82, ending 1.64 apart.
        if (Kaigan)
        {
            if (KaiganCnt.Equals(0))
            {
                SP1.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                SP2.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            }
            SP1.transform.Translate(0.02f, 0, 0);
            SP2.transform.Translate(-0.02f, 0, 0);
            Sounds(2);
            KaiganCnt++;
            // The counter runs from 1 to 41, so the effect ends on its 41st frame.
            if (KaiganCnt > 40)
            {
                nj.isMainStop = false;
                SlideOut();
                KaiganCnt = 0;
                Kaigan = false;
            }
        }
        else if (Ringan)
        {
            if (KaiganCnt.Equals(0))
            {
                SP1.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                SP2.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
            // Both clones move right, at different speeds.
            SP1.transform.Translate(0.5f, 0, 0);
            SP2.transform.Translate(0.2f, 0, 0);
            Sounds(2);
            KaiganCnt++;
            if (KaiganCnt > 40)
            {
                nj.isMainStop = false;
                SlideOut();
                KaiganCnt = 0;
                Ringan = false;
            }
        }
        else if (byakugan)
        {
            SP1.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaSet);
            SP2.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaSet);
            if (KaiganCnt.Equals(0))
            {
                // The clones start one unit on either side and move toward each other, ending 0.18
                // from the centre after 41 frames. Meanwhile the applied alpha rises from 0 to
                // 0.40.
                SP1.transform.position = new Vector2(transform.position.x + 1.0f, transform.position.y);
                SP2.transform.position = new Vector2(transform.position.x - 1.0f, transform.position.y);
            }
            SP1.transform.Translate(-0.02f, 0, 0);
            SP2.transform.Translate(0.02f, 0, 0);
            alphaSet += 0.01f;
            Sounds(2);
            KaiganCnt++;
            if (KaiganCnt > 40)
            {
                nj.isMainStop = false;
                SlideOut();
                KaiganCnt = 0;
                byakugan = false;
                // Reset so that the next byakugan fades in from transparent again.
                alphaSet = 0;
            }
        }
	}

    /// <summary>
    /// スライドインを開始
    /// </summary>
    public void SlideIn(int itype)
    {
        // Clones start at the panel's current world position, and the effect in Update moves them
        // from there.
        SP1.transform.position = new Vector2(transform.position.x, transform.position.y);
        SP2.transform.position = new Vector2(transform.position.x, transform.position.y);
        inType = itype;
        InjiAnim.SetBool("play", true);
        KujiAnim.SetBool("play", true);
        StartCoroutine(StartSlidePanel(isSlideIn: true));
    }

    /// <summary>
    /// スライドアウトを開始
    /// </summary>
    public void SlideOut()
    {
        InjiAnim.SetBool("play", false);
        KujiAnim.SetBool("play", false);
        StartCoroutine(StartSlidePanel(isSlideIn: false));
    }

    /// <summary>
    /// パネルをスライドさせる
    /// </summary>
    IEnumerator StartSlidePanel(bool isSlideIn)
    {
        // Starts from wherever the panel is now, not from a fixed point.
        float startTime = Time.time;
        Vector2 startPos = transform.localPosition;
        Vector2 moveDistance;
        if (isSlideIn)
        {
            moveDistance = inPosition - startPos;
        }
        else
        {
            moveDistance = outPosition - startPos;
        }

        // 指定時間が経過するまで
        while (Time.time - startTime < duration)
        {
            // パネルを移動させる
            transform.localPosition = startPos + moveDistance * animCurve.Evaluate((Time.time - startTime) / duration);
            yield return 0;
        }
        // Snaps to the exact target, because the last frame inside the loop evaluates the curve
        // below 1. If duration is 0 or less, the loop is skipped and only this line runs.
        transform.localPosition = startPos + moveDistance;// 指定時間経過したら移動終了
    }

    /// <summary>
    /// Only ids 1 and 2 play anything, and only when the sound setting is 0; other ids do nothing.
    /// </summary>
    private void Sounds(int i)
    {
        if (SoundSetting.Equals(0.0f))
        {
            switch (i)
            {
                case 1:
                    sound01.PlayOneShot(sound01.clip);
                    break;
                case 2:
                    sound02.PlayOneShot(sound02.clip);
                    break;
            }
        }
    }
}
