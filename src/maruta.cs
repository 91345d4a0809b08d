/*
 * Animates the log used for the substitution trick. ReStartAnim shows it with a sound, and
 * ReSetAnim starts a frame count after which the log is hidden again and parked seven units above
 * the ninja.
 */
using UnityEngine;

public class maruta : MonoBehaviour {

	Animator anim;
	AudioSource audi;
	GameObject refObj;
	Ninja ctrl;
	int timers;
	bool reset_timer;
	float SoundSetting;
	// Use this for initialization
	void Start () {
		GameObject Wk_ninja = GameObject.Find ("NinjaMain");
		ctrl = Wk_ninja.GetComponent<Ninja>();

		//激突音
		audi =GetComponent<AudioSource>();
		anim = GetComponent<Animator> ();

		SoundSetting = PlayerPrefs.GetInt("SoundSet");
	}
	
	// Update is called once per frame
	void Update () {
		if (reset_timer) {
			timers++;
			// The count is in frames, so 81 frames pass first and the delay depends on frame rate.
			if (timers > 80) {
				timers = 0;
				anim.SetBool ("b_kakure", false);
				transform.position = new Vector2 (ctrl.transform.position.x, ctrl.transform.position.y + 7);
				reset_timer = false;
			}
		}
	}
	//enemeyとの激突後のリスタート 20180329
	public void ReStartAnim(){
		anim.SetBool ("b_kakure", true);
		if (SoundSetting.Equals(0.0f)) {
			audi.Play ();
		}
	}
	//変わり身アイテムの消滅タイマー 20180330
	public void ReSetAnim(){
		reset_timer = true;

	}
}
