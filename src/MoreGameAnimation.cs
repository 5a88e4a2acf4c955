/*
 * Each frame, shows one of two objects depending on whether promotion is enabled. While the
 * promotion object is active, it plays the UiAnimation whenever more than timeDuration seconds of
 * unscaled time have passed, and EndPlayAnimation then resets the timer and shows the shake tween.
 */
using UnityEngine;
using DG.Tweening;
using PromotSystem;

public class MoreGameAnimation : MonoBehaviour {
	public bool hasPromote = false;
	public GameObject hasObject;
	public GameObject noObject;
	public float timeDuration;
	public UiAnimation yoAnimation;
	private float timer = 0;
	private bool isPlaying = false;

	void Start()
	{
		timer = timeDuration;
	}

	// Update is called once per frame
	void Update () {
		hasObject.SetActive(PromotSystemManagers.Instance().enablePromot);
		noObject.SetActive(!PromotSystemManagers.Instance().enablePromot);

		if(hasObject.activeInHierarchy || hasObject.activeSelf)
		{
			timer+=Time.unscaledDeltaTime;

			if(!isPlaying && timer > timeDuration)
			{
				isPlaying = true;

				UnityEngine.Events.UnityAction act = null;
				// With loop 0, the animation's own completion callback ends the cycle; otherwise a
				// 0.5 s delayed call ends it.
				if(yoAnimation.loop == 0) {
					act = () => this.EndPlayAnimation();
				}
				yoAnimation.PlayOnce(act, true);

				if(yoAnimation.loop != 0) {
					DOVirtual.DelayedCall(0.5f, this.EndPlayAnimation, true);
				}
			}
		}
	}

	public void EndPlayAnimation()
	{
		timer = 0;
		isPlaying = false;
		UITween.ShowTween("yojoShake");
	}
}
