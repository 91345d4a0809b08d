using UnityEngine;
using System.Collections;
/// <summary>
/// Pause panel: slides into inPosition, then stops game time (ScoreController checks timeScale).
/// </summary>
public class UImoveTest : MonoBehaviour {

    // アニメーションカーブ
    public AnimationCurve animCurve = AnimationCurve.Linear(0, 0, 1, 1);

    // アニメーションの掛かる時間
    public float duration = 0.5f;

    // パネルの到着位置
    public Vector2 inPosition;

    /// <summary>
    /// スライドインを開始
    /// </summary>
    public void SlideIn()
    {
        StartCoroutine(StartSlidePanel());
    }

    /// <summary>
    /// パネルをスライドさせてからゲームを止める
    /// </summary>
    IEnumerator StartSlidePanel()
    {
        float startTime = Time.time;
        Vector2 startPos = transform.localPosition;
        Vector2 moveDistance = inPosition - startPos;

        // 指定時間が経過するまで
        while (Time.time - startTime < duration)
        {
            transform.localPosition = startPos + moveDistance * animCurve.Evaluate((Time.time - startTime) / duration);
            yield return 0;
        }
        transform.localPosition = inPosition;
        // ポーズ
        Time.timeScale = 0;
    }
}
