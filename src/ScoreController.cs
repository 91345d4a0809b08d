/*
 * Counts a distance score while the ninja runs and writes it to scoreText every frame. Other
 * scripts read the score back as that text through getScore.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour {

	public Text scoreText;
	private int Score;
	private float counter; //1フレームで1加算されていると早すぎるのでした。遅く加算させる
	private GameObject refObj;
	private Ninja ctrl;

	void Start(){
		scoreText.text = "0";

		GameObject Wk_ninja = GameObject.Find ("NinjaMain");
		ctrl = Wk_ninja.GetComponent<Ninja>();

	}

	void Update () {
		// ポーズの場合もアップデートが呼ばれるため判別 ポーズ時に戻るか
		if (Time.timeScale == 0) {
			return;
		}
		if (ctrl.isMainStop) {
		} else if (ctrl.isRun) {
			//カウント
			counter ++;
			// Scores one point per three running frames: counter goes 1, 2, 3, then scores and
			// resets. The rate therefore follows the frame rate, and timeScale 0 stops it.
			if (counter % 3 == 0) {
				Score++;
				counter = 0;
			}
		}
		//スコアテキスト書き換え
		setViewText ();
	}
	//ほんとはカウント変数に随時持つ形がベストだけど
	//ダメだった。。。
	void setViewText(){
		//スコアテキスト書き換え
		scoreText.text = Score.ToString ();
	}

	public void AddScoreRef(int val){
		//スコアテキスト書き換え
		Score += val; //だめだァ・・・書き換えと加算はセットで・・・
		setViewText ();
	}
	public string getScore(){
		return scoreText.text;
	}
}
