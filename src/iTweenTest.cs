using UnityEngine;

/// <summary>
/// Click test: moves moveObj to (2, 0, 2) and scales scaleObj to one over mTime seconds. The next
/// click snaps moveObj back to (-2, 0, 0).
/// </summary>
public class iTweenTest : MonoBehaviour {

	public iTween.EaseType mEaseType;

	// 移動を開始する前にこのオブジェクトの初期位置を記録しておいてリセットに使う。
	Vector3 basePosition;

	// 移動させるオブジェクト
	public GameObject moveObj;

	// サイズを変更させるオブジェクト
	public GameObject scaleObj;

	// 回転させるオブジェクト
	public GameObject rotateObj;

	// それぞれの移動が完了したかどうか
	private bool isDone = false;

	// 移動にかける時間
	private float mTime = 1.0f;

	// Use this for initialization
	void Start () {

		// 座標を取得
		basePosition = new Vector3 (-2f, 0f, 0f);

	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			// isDone flips when the tweens start, not when they finish, so a click mid-tween snaps
			// back at once. Reset restores only the position, and scaleObj keeps its new scale.
			if (isDone) {
				// 移動後のオブジェクトを戻す
				Reset ();
			} else {
				// 移動、拡大、回転を開始
				Move ();
			}
		}
	}

	/// <summary>
	/// 移動、拡大、回転を開始
	/// </summary>
	void Move() {

		Vector3 targetPos = new Vector3 (2f, 0f, 2f);

		iTween.MoveTo(moveObj, iTween.Hash ("position", targetPos, "time", mTime, "easetype", mEaseType));


		iTween.ScaleTo(scaleObj, iTween.Hash ("scale", Vector3.one, "time", mTime, "easetype", mEaseType));

		// 移動、拡大、回転が完了した
		isDone = true;
	}

	/// <summary>
	/// 移動したオブジェクトを戻す
	/// </summary>
	void Reset() {
		iTween.Stop(moveObj);
		// 移動
		moveObj.transform.position = basePosition;
		// 移動、拡大、回転の完了状況をリセット
		isDone = false;
	}
}
