/*
 * Scroll pickup that drifts left while the ninja runs. Touching the player outside the hiding and
 * substitution poses adds one scroll to makiController and 50 points to the score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class makimono : MonoBehaviour {

	public float speed = 5f;
	private GameObject refObj;
	private Ninja ctrl;
	private makiController m_ctrl;
	private ScoreController s_ctrl;
	// Use this for initialization
	void Start () {
		refObj = GameObject.Find ("NinjaMain");
		ctrl = refObj.GetComponent<Ninja>();

		GameObject refMaki = GameObject.Find ("GameController");
		m_ctrl  = refMaki.GetComponent<makiController> ();
		s_ctrl  = refMaki.GetComponent<ScoreController> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (ctrl.isRun) {
			transform.Translate (-1 * speed * Time.deltaTime, 0, 0);
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		
		if (col.gameObject.CompareTag ("Player")) {
			//スライディング中は取れない
			if (ctrl.isHidden) {
				//何もしない
			} else {
				//変わり身時も取れない
				if (ctrl.isKakure) {
					//何もしない
				} else {
				ctrl.SoundPlay4th ();
				//ゲームにスコアを記録する
				m_ctrl.setMakimono ();
				// Destroy takes effect at the end of the frame, so AddScoreRef below still runs.
				Destroy (this.gameObject);
				s_ctrl.AddScoreRef (50);
				}
			}
		} else if (col.gameObject.CompareTag ("Destroys")) { 
			Destroy (this.gameObject);
			// Leaving through a Destroys trigger lowers maxMaki.
			m_ctrl.maxMaki--;
		} 
	}
	void OnCollisionEnter2D(Collision2D col){
		Debug.Log ("巻物判定");
	}

}
