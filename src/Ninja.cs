/*
 * Drives the ninja by turning input calls such as jumping, jPushDown, hidden_proc, kakure_proc and
 * Dash into Animator bools and Rigidbody2D forces. Each frame it copies those bools back into
 * public flags that the floors, spawners and score read. Landing on a Stage resets the jump count
 * and clears b_Start, which starts the run. Rocks, end objects and drifting too far left set
 * isDead, and mainController may later call ninjaReborn.
 */
using UnityEngine;

public class Ninja : MonoBehaviour
{
	public const int MAX_JUMP_COUNT = 2;
	//リジッドボディ用変数
	private Rigidbody2D rbody;

	//沿うに入るとtrue
	public bool isGround;
	//あたりレイヤー
	public LayerMask groundLayer;
	// ジャンプ力を調整.bbb
	public float force = 5.5f;
	//ジャンプ回数
	[SerializeField]
	int jumpCount;
	//ジャンプ可能か
	public bool isJump;
	//true=屈む状態
	public bool isRoll;
	//移動アニメーションの再生状況を取得
	public bool isRun;
	//true=伏せ状態
	public bool isHidden;
	//スタートシーン管理
	public bool b_Start = true; //b_stert
	//伏せの際に屈むを行ってないかチェック用
	public bool j_push;
	//true=死亡
	public bool isDead;
	//true=変わり身状態
	public bool isKakure;
	public bool b_ArtHidden;
	//岩にあたったら true
	public bool isRockDeath;

	public bool isMainStop;

	/// <summary>
	/// Read from the SoundSet preference: 0 lets Sounds play, and any other value mutes it.
	/// </summary>
	private float SoundSetting;

	GameObject refObj;
	makiController m_ctrl;
	mainController main;

	GameObject e_obj;
	maruta e_ctrl;


	AudioSource[] audioSources;
	AudioSource sound01;
	AudioSource sound02;
	AudioSource sound03;
	AudioSource sound04;
	AudioSource sound05;

	bool push_l = false;
	bool push_r = false;

	Animator anim;

	// Use this for initialization
	void Start ()
	{
		//設定情報の取得
		SoundSetting = PlayerPrefs.GetInt("SoundSet");
		e_obj = GameObject.Find ("kaku");
		e_ctrl = e_obj.GetComponent<maruta> ();
		refObj = GameObject.Find ("GameController");
		m_ctrl = refObj.GetComponent<makiController>();
		main = refObj.GetComponent<mainController>();
		//ジャンプ音
		audioSources = GetComponents<AudioSource> ();
		rbody = GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();
		//各種オーディオの取得
		sound01 = audioSources[0];
		sound02 = audioSources[1];
		sound03 = audioSources[2];
		sound04 = audioSources[3];
		sound05 = audioSources[4];

		anim.SetBool("b_roll",true);
	}
	//SE依頼
	public void Sounds(int i){
		if (SoundSetting.Equals (0.0f)) {
			switch (i)
			{
			case 1:
				//iTween移動によるコリジョン消失だけど
				//何回も入ってきてしまうので連発再生は回避
				sound01.PlayOneShot (sound01.clip);
				break;
			case 2:
				sound02.PlayOneShot (sound02.clip);
				break;
			case 3:
				sound03.PlayOneShot (sound03.clip);
				break;
			case 4:
				sound04.PlayOneShot (sound04.clip);
				break;
			case 5:
				sound05.PlayOneShot (sound05.clip);
				break;
			default:
				break;
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(b_Start == false && isDead == false){
			//NinjaMainSP以外は画面左に進む
			if(gameObject.name.Equals("NinjaMainSP") == false){
				// A running ninja, other than NinjaMainSP, is pulled toward x = -2 at 0.5 units
				// per second from either side. Only something pushing it past -3.5 kills it.
				if (transform.position.x > -2)
				{
					transform.Translate(-0.5f * Time.deltaTime, 0, 0);
				}
				if (transform.position.x < -3.5f) {
					//問答無用
					isRockDeath = true;
					Sounds (3);
					ninjaDeath ();
				}
				if (transform.position.x < -2f) {
					transform.Translate (0.5f * Time.deltaTime, 0, 0);
				}
			}
		}
		//死んだ時は移動アニメーションを止める
		if (isDead) {
			anim.SetBool ("b_run", false);
		} else if (isMainStop) {
			anim.SetBool ("b_run", false);
		}else if(b_Start == false){
			anim.SetBool ("b_run", true);
		}

		//屈む
		if (j_push && this.main.isTobu) {
			// Gliding needs the button held, isTobu in mainController and the roll pose. It drops
			// gravity from 3 to 0.5 and adds a small upward force, and releasing the button
			// restores gravity 3.
			if (isRoll) {
				anim.SetBool ("b_musasabi", true);
				rbody.gravityScale = 0.5f;
				rbody.AddForce (Vector2.up * 0.3f, ForceMode2D.Force);
			}
		} else {
			anim.SetBool ("b_musasabi", false);
			rbody.gravityScale = 3;
		}
		//ジャンプ判定
		if (jumpCount < MAX_JUMP_COUNT) {
			// isJump is re-armed every frame while fewer than two jumps are used. After the first
			// jump it returns at once; after the second it stays false until a landing resets
			// jumpCount.
			isJump = true;
		}
		//isRunフラグ取得
		isRun = anim.GetBool("b_run");
		//isHiddenフラグ取得
		isHidden = anim.GetBool ("b_hidden");
		//isKakureフラグ取得
		isKakure = anim.GetBool ("b_migawari");
		//isRollフラグ取得
		isRoll = anim.GetBool ("b_roll");
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		//人が当たったオブジェクトのタグを取得
		if (collision.gameObject.tag == "Stage") {
			Sounds (2);
			//死んでいたらアニメーションしない
			if (isDead) {
				anim.SetBool ("b_run", false);
			} else {
				anim.SetBool ("b_run", true);
			}
			// Landing on a Stage is where jumpCount returns to 0. idlestate then clears b_Start,
			// so the first landing after a start or reborn begins the run.
			jumpCount = 0;
			//アイドリングへ移行
			idlestate ();
		} else if (collision.gameObject.tag == "Rock") {
			anim.SetTrigger ("rock");
			Sounds (3);
			isDead = true;
			isRockDeath = true;
		} else if (collision.gameObject.tag == "endobj") {
			Sounds (3);
			isDead = true;
		}
	}

	//死亡エフェクながら無視ネタバレ回避
	public void ninjaDeath()
	{
		rbody.velocity = Vector3.zero;
		anim.SetTrigger ("b_dead");
		isDead = true;
	}

	//死亡時のリスタート
	public void ninjaReborn()
	{
		// Puts the ninja back in the start state. b_Start stops the auto-run and floor obstacles
		// until the next Stage landing, and ReSetAnim starts the log's timer that moves the log
		// above the ninja.
		isDead = false;
		b_Start = true;
		anim.SetTrigger ("reborn");
		anim.SetBool("b_roll",true);
		//maruのアニメ入れ替え
		e_ctrl.ReSetAnim ();
		b_ArtHidden = true;
	}
	//激突SEの再生
	public void SoundPlay4th()
	{
		Sounds (4);
	}
	// 左に移動
	public void walk_left()
	{
		anim.SetBool("b_run", true);
	}
	// 右に移動
	public void walk_right()
	{
		anim.SetBool("b_run", true);
	}
	// 移動停止
	void stop_walk()
	{
		anim.SetBool("b_run", false);
	}

	public void Dash(){
		Debug.Log ("こおおお");
		// Moves three units right and sets isMainStop, which halts the run animation, floor
		// scrolling and scoring.
		transform.position = new Vector2 (transform.position.x + 3, transform.position.y);
		isMainStop = true;
	}
	// ジャンプ
	public void jumping()
	{
		if (b_Start == false) {
			if (isJump == true) {
				if (isHidden == false && isKakure == false && isDead == false) {
					//20180328 jumpCount = 1のみ遷移 変わり身アニメーション用
					if (jumpCount > 0) {
						anim.SetBool ("b_roll", true);
						anim.SetBool ("b_jump", false);
					} else {
						anim.SetBool ("b_jump", true);
						anim.SetBool ("b_roll",false); 
					}
					// Velocity is zeroed before the impulse so that a jump made while falling
					// still reaches full height.
					rbody.velocity = Vector3.zero;
					rbody.AddForce (Vector2.up * force, ForceMode2D.Impulse);
					Sounds (1);
					jumpCount++;
					//ダブルジャンプ中は地面に足が着くまでジャンプできない
					isJump = false;
				}

			}
		}
	}

	public void jPushDown (){
		if (isRoll == true) {
			j_push = true;
		} 
	}

	public void jPushUp (){
		j_push = false;
	}

	public void hidden_proc(){
		// Hiding and the substitution pose exclude each other: each toggles only while the other
		// is off, judged by the flags read from the Animator in the last Update.
		if (isKakure == false) {
			if (isHidden) {
				anim.SetBool ("b_hidden", false);

			} else {
				anim.SetBool ("b_hidden", true);

			}
		}
	}
	public void kakure_proc(){
		if (isHidden == false) {
			if (isKakure) {
				anim.SetBool ("b_migawari", false);

			} else {
				anim.SetBool ("b_migawari", true);

			}
		}
	}

	public void idlestate(){
		anim.SetBool ("b_jump", false);
		anim.SetBool ("b_roll", false);
		anim.SetBool ("b_run", false);
		j_push = false;
		b_Start = false;
		b_ArtHidden = false;
	}
	public void PushDown (string name){
		if (name == "right") {
			push_r = true;
		} else if (name == "left") {
			//left
			push_l = true;
		}
	}
	public void PushUp (string name){
		if (name == "right") {
			push_r = false;
		} else if (name == "left") {
			//left
			push_l = false;
		}
	}
}
