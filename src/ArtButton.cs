/*
 * Spends the count read from makiCon.getScore() to trigger four ninja arts from button presses.
 * tobu, hen, bun and suri each need a higher count, set their own flag on mainController, light
 * their label through an alphaSetting and play the button sound when the sound setting is 0. The
 * last three also freeze the ninja and start an NMoveTest slide, with types 1, 0 and 2. suri then
 * stays armed for three throws, and Update clears its flag once they are used.
 */
using UnityEngine;

public class ArtButton : MonoBehaviour {

    public GameObject nin;
    NMoveTest mv;
    public GameObject ninja;
    Ninja nj;
    public GameObject mObj;
    mainController mCon;
	makiController makiCon;
	
	public GameObject waponPrefab;
	GameObject existwapon;
	

    public int maxWapons;

    public GameObject ArtStr1;
    public GameObject ArtStr2;
    public GameObject ArtStr3;
    public GameObject ArtStr4;
    alphaSetting alp1;
    alphaSetting alp2;
    alphaSetting alp3;
    alphaSetting alp4;
    private AudioSource audi;
    /// <summary>
    /// Read once in Start from the "SoundSet" preference. Sounds play only when it is 0, which is
    /// also what GetInt returns if the key was never saved.
    /// </summary>
    private float SoundSetting;
    private int makiCnt;

    // Use this for initialization
    void Start () {
        mv = nin.GetComponent<NMoveTest>();
        nj = ninja.GetComponent<Ninja>();
        mCon = mObj.GetComponent<mainController>();
		makiCon = mObj.GetComponent<makiController>();
		alp1 = ArtStr1.GetComponent<alphaSetting>();
        alp2 = ArtStr2.GetComponent<alphaSetting>();
        alp3 = ArtStr3.GetComponent<alphaSetting>();
        alp4 = ArtStr4.GetComponent<alphaSetting>();
        audi = GetComponent<AudioSource>();
        SoundSetting = PlayerPrefs.GetInt("SoundSet");
    }

    void Update()
    {
        // Ends the throwing art once the weapons run out. For example, after three throws
        // maxWapons is 0, isSuri turns false, and the next suri press can pay to re-arm.
        if(maxWapons <= 0)
        {
            mCon.isSuri = false;
        }
    }
	
	public void tobu(){
        if (mCon.isTobu || nj.isMainStop || nj.isDead)
        {
            return;
        }
        // Each art re-reads the count, so getScore must return an integer string; int.Parse throws
        // on anything else.
        makiCnt = int.Parse(makiCon.getScore());
		if(makiCnt > 0){
            mCon.isTobu = true;
            alp1.GetArt();
            makiCon.useMakimono();
			if (SoundSetting.Equals(0.0f))
			{
				audi.Play();
			}
		}
	}
	
	public void hen(){
        if (mCon.isHen || nj.isMainStop || nj.isDead)
        {
            return;
        }
        makiCnt = int.Parse(makiCon.getScore());
		// hen needs a count of at least two and calls useMakimono twice, one call per unit of its
		// cost.
		if(makiCnt > 1){
            mCon.isHen = true;
            alp2.GetArt();
			makiCon.useMakimono();
            makiCon.useMakimono();
            if (SoundSetting.Equals(0.0f))
			{
				audi.Play();
			}
            // isMainStop is set before SlideIn, and the ninja stays frozen until NMoveTest clears
            // it when the effect ends.
            nj.isMainStop = true;
            nj.idlestate();
            mv.SlideIn(1);
        }
	}
	
	public void bun(){
        if (mCon.isBun || nj.isMainStop || nj.isDead)
        {
            return;
        }
        makiCnt = int.Parse(makiCon.getScore());
		if(makiCnt > 2){
            mCon.isBun = true;
            alp3.GetArt();
            makiCon.useMakimono();
			makiCon.useMakimono();
			makiCon.useMakimono();
			if (SoundSetting.Equals(0.0f))
			{
				audi.Play();
			}
            nj.isMainStop = true;
            nj.idlestate();
            mv.SlideIn(0);
            // Allows two absorbed hits: an enemy touching the ninja while isBun holds decrements
            // intBunshin instead of killing.
            mCon.intBunshin = 2;
        }
	}
	
	public void suri(){
        // When the art is already armed, each press throws one weapon from 0.2 above the ninja.
        // The press then returns at the check below, because isSuri is true.
        if (mCon.isSuri && !nj.isMainStop && !nj.isDead && maxWapons > 0)
        {
            alp4.ThrowSoundPlay();
            Vector2 pos = new Vector2(ninja.transform.position.x, ninja.transform.position.y + 0.2f);
            existwapon = Instantiate(waponPrefab, pos, waponPrefab.transform.rotation);
            maxWapons--;
        }
        if (mCon.isSuri || nj.isMainStop || nj.isDead)
        {
            return;
        }
        makiCnt = int.Parse(makiCon.getScore());
		// Needs a count of five; with exactly 4 the check fails and nothing is spent.
		if(makiCnt > 4){
            mCon.isSuri = true;
            alp4.GetArt();
			makiCon.useMakimono();
			makiCon.useMakimono();
			makiCon.useMakimono();
			makiCon.useMakimono();
			makiCon.useMakimono();
			if (SoundSetting.Equals(0.0f))
			{
				audi.Play();
			}
            // Arming does not throw on the same press. The next three presses do, taking maxWapons
            // from 3 to 2 to 1 to 0.
            maxWapons = 3;
            nj.isMainStop = true;
            nj.idlestate();
            mv.SlideIn(2);
		}
	}
}
