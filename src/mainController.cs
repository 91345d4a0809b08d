/*
 * Parses the score text each frame to raise GameLevel, and watches the ninja for death. On death
 * it saves the score and high score to PlayerPrefs, may revive the ninja with a scroll, and
 * otherwise loads OverScene. SelectFloorTest spawns the next random floor segment for
 * FloorScroller, and StopGame opens the pause panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainController : MonoBehaviour {

	private string Hikey = "SaveHiScore";
	private string NowKey = "SaveScore";
	private int GetHiScore;
	private int GetNowScore;
	private GameObject refObj;
	private Ninja ctrl;

	public int GameLevel; //1スタートで500毎に変化

	GameObject e_obj;
	maruta e_ctrl;
	ScoreController s_ctrl;
	makiController m_ctrl;

	//床生成
	public GameObject objFloor1;
	public GameObject objFloor2;
	public GameObject objFloor3;
	public GameObject objFloor4;
	public GameObject objFloor5;
	public GameObject objFloor6;
	public GameObject objFloor7;
	public GameObject objFloor8;
	public GameObject objFloor9;
	public GameObject objFloor10;
	public GameObject objFloor11;
	public GameObject objFloor12;
	public GameObject objFloor13;
	public GameObject objFloor14;
	GameObject generatePrefab;
	//フラグ一覧
	//跳ぶアイテムの在り判定
	public bool isTobu;
	//変わり身があるかどうかの判定
	public bool isHen;
	//分身あたり判定
	public bool isBun;

	//スーパーフラグ
	public bool isSuri;


	private float SoundSetting;
	AudioSource audi;
	public int intBunshin = 2;

	int deadCnt;

	GameObject Panels;
	UImoveTest PanelMenu;
	// Use this for initialization
	void Start () {
		Panels = GameObject.Find ("PausePanel");
		PanelMenu = Panels.GetComponent<UImoveTest>();
		SoundSetting = PlayerPrefs.GetInt("SoundSet");
		audi = GetComponent<AudioSource> ();
		if (SoundSetting.Equals (0.0f)) {
			audi.Play ();
		}
		GameObject Wk_ninja = GameObject.Find ("NinjaMain");
		ctrl = Wk_ninja.GetComponent<Ninja>();

		//負荷な場合はnullが返される。その場合はまずObjectを探す処理を行ってから
		s_ctrl = GetComponent<ScoreController>();

		m_ctrl = GetComponent<makiController>();
		e_obj = GameObject.Find ("kaku");
		e_ctrl = e_obj.GetComponent<maruta> ();
	}

	void Update(){
		// Thresholds are exclusive: 700 gives level 1, 1200 gives level 2 and 2500 gives level 3,
		// while exactly 1000 matches no branch and keeps the previous level.
		GetNowScore = int.Parse(s_ctrl.getScore ());


		//スコアチェック
		if (GetNowScore > 500 && GetNowScore < 1000) {
			GameLevel = 1;
		} else if (GetNowScore > 1000 && GetNowScore < 2000) {
			GameLevel = 2;
		} else if (GetNowScore > 2000) {
			GameLevel = 3;
		} 

		// Once the clone count is spent, takeyari kills on contact again.
		if (intBunshin.Equals (0)) {
			isBun = false;
		}
		//死んだ時は
		if (ctrl.isDead) {
			// A deadCnt of 0 marks the first dead frame, so scores are saved once per death.
			// Reviving resets deadCnt, so a later death saves again.
			if (deadCnt == 0) {
				//死亡時にスコアをセーブする
				GetNowScore = int.Parse(s_ctrl.getScore ());
				GetHiScore = PlayerPrefs.GetInt(Hikey);
				//これはスタート時にスコアテキストが移されて
				//スターtなモーションをするから
				PlayerPrefs.SetInt (NowKey, GetNowScore);
				//ハイスコア更新
				if (GetNowScore > GetHiScore) {
					PlayerPrefs.SetInt (Hikey, GetNowScore);
				}
			}
			//変わり身アイテムがありかつ消していない時
		deadCnt++;
				//岩と激突していたら変わり身発動させない
				if (ctrl.isRockDeath) {
				//変わり身があるときはリスポーンさせる
			} else if (int.Parse (m_ctrl.getScore ()) > 0 && isHen && deadCnt > 50) {
					// Revival needs a non-rock death, a scroll count above 0, isHen and more than
					// 50 dead frames. It moves the log onto the ninja, lifts the ninja one unit
					// right and ten up, reborns it and spends one scroll.
					e_ctrl.ReStartAnim ();
					e_ctrl.transform.position = new Vector2 (ctrl.transform.position.x, ctrl.transform.position.y);
						deadCnt = 0;
						ctrl.transform.position = new Vector2 (ctrl.transform.position.x + 1, ctrl.transform.position.y + 10);
						ctrl.ninjaReborn ();
						m_ctrl.useMakimono ();
				} 

			//100カウント待機してリザルト画面に遷移させる。
			if (deadCnt > 100) {
				// After 100 dead frames without a revival, the game-over scene loads; an allowed
				// revival at frame 51 comes first.
				SceneManager.LoadScene("OverScene");
			}
		}
	}
	//ランダムに床を作る
	public void SelectFloorTest(){
		//床作り1~14の床パーツを現在の実装では作る
		int wk_rand = Random.Range (1,15);
		// Random.Range(1,15) with int bounds yields 1 to 14, so each floor prefab has equal odds
		// and the default case is only a fallback.
		Debug.Log (wk_rand);
		Vector2 InstatiatePosition = new Vector2 (20, -1.24f);
		switch (wk_rand) {
		case 1:
			generatePrefab = objFloor1;
			break;
		case 2:
			generatePrefab = objFloor2;
			break;
		case 3:
			generatePrefab = objFloor3;
			break;
		case 4:
			generatePrefab = objFloor4;
			break;
		case 5:
			generatePrefab = objFloor5;
			break;
		case 6:
			generatePrefab = objFloor6;
			break;
		case 7:
			generatePrefab = objFloor7;
			break;
		case 8:
			generatePrefab = objFloor8;
			break;
		case 9:
			generatePrefab = objFloor9;
			break;
		case 10:
			generatePrefab = objFloor10;
			break;
		case 11:
			generatePrefab = objFloor11;
			break;
		case 12:
			generatePrefab = objFloor12;
			break;
		case 13:
			generatePrefab = objFloor13;
			break;
		case 14:
			generatePrefab = objFloor14;
			break;
		default:
			generatePrefab = objFloor1;
			break;
		}
		Instantiate (generatePrefab, InstatiatePosition, this.transform.rotation);
	}

	//ポーズ時のメニュー
	public void StopGame(){
		// The pause panel opens only while the ninja is alive.
		if (ctrl.isDead == false) {
			PanelMenu.SlideIn();
		}
	}
}
