/*
 * Animates equalizer-style bars: StartPlay loops each bar's height between random bounds forever,
 * and StopPlay kills those loops and shrinks the bars to zero.
 */
using DG.Tweening;
using UnityEngine;

public class CarInsideRadio : MonoBehaviour {
    public RectTransform[] bars;
    [ContextMenu("Play")]
    public void StartPlay()
    {
        for(int i = 0; i < bars.Length; i++)
        {
            // Integer Random.Range excludes the upper bound, so start heights are 0 to 29 and
            // targets 50 to 112, and each bar gets its own 0.3 to 0.5 s period.
            bars[i].sizeDelta = new Vector2(15, Random.Range(0, 30));
            bars[i].DOSizeDelta(new Vector2(15, Random.Range(50, 113)), Random.Range(0.3f, 0.5f)).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        }
    }
    [ContextMenu("Stop")]
    public void StopPlay()
    {
        for (int i = 0; i < bars.Length; i++)
        {
            bars[i].DOKill();
            bars[i].DOSizeDelta(new Vector2(15, 0), 0.5f);
        }
    }
}
