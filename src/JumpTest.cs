using UnityEngine;

/// <summary>
/// iTween.Stop() with no arguments stops every tween in the scene, not only this object's.
/// </summary>
public class JumpTest : MonoBehaviour {

	/// <summary>
	/// ジャンプしているか
	/// </summary>
	private bool isJumpVertex = false;

	/// <summary>
	/// 毎フレーム処理
	/// </summary>
	private void Update () {
		//キーボードの上のキーが押されていたら
		if(Input.GetKeyDown(KeyCode.UpArrow)) {
			//実行中のアニメーションを強制終了
			iTween.Stop();
			//ジャンプ実行
			Invoke("Jump", 0.01f);
			//最高高さに居る状態を切る
			isJumpVertex = false;
			//キーに応じて落下アニメーションをとめる
			Invoke("IsJumpVertexTrue", 0.5f);
		}
		//最高高さに居るなら
		if(isJumpVertex) {
			//重力オブジェクトを最高高さから加える
			iTween.MoveBy (gameObject,iTween.Hash("y",-40,"time",4f,"easeType","easeInQuad"));
			//二度と落下しない
			isJumpVertex = false;
		}
	}

	/// <summary>
	/// ジャンプ実行
	/// </summary>
	private void Jump() {
		iTween.MoveBy(gameObject, iTween.Hash("y", 3, "time", 1.5f));
	}

	/// <summary>
	/// x秒後に落下アニメーションを切る
	/// </summary>
	private void IsJumpVertexTrue() {
		//最高高さに居る状態
		isJumpVertex = true;
		// isJumpVertex is left true for up to 0.1 s, but Update clears it on the frame it adds the
		// fall. The fall therefore starts about 0.5 s after the key press.
		Invoke("IsJumpVertexFalse", 0.1f);
	}

	/// <summary>
	/// 落下アニメーションを切る
	/// </summary>
	private void IsJumpVertexFalse() {
		isJumpVertex = false;
	}

	//地上に着いたら動作停止
	private void OnCollisionEnter2D(){
		// Any collision ends both the jump and the fall tweens.
		Debug.Log ("OnCollisionEnter2D");
		iTween.Stop();
	}
}
