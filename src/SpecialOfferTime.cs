/*
 * Runs a repeating special offer stored in PlayerPrefs. A hidden wait counts down to a saved
 * deadline, then the offer is shown until a second deadline, then hidden again.
 * SpecialOfferShowFlag picks the phase (0 waiting, 1 showing), lastRemainTime holds the end of the
 * wait and futureTime_30min the end of the showing. Both are saved as strings of seconds since
 * DateTime.MinValue, so the cycle continues across restarts.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferTime : MonoBehaviour {

	private string lastRemainTime = "lastRemainTime";
	private string futureTime_30min = "futureTime_30min";
	private string SpecialOfferShowFlag = "SpecialOfferShowFlag";

	/// <summary>
	/// Times are seconds counted since DateTime.MinValue, so they go on across a new year.
	/// </summary>
	double _lastRemainTime;
	double futureTime_24Hour;

	public Text remainTime;
	public Text remainTime2;
	public Text remainShowTime;

	public float waitTime = 3600;
	public float showTime = 1800;
	// Use this for initialization
	void Start () {
		hideSpecialOffer();

		// First launch only: starts in the waiting phase with its deadline waitTime seconds from
		// now.
		if(PlayerPrefs.GetInt("fristStart_SpecialOffer",0) == 0)
		{
			PlayerPrefs.SetInt("fristStart_SpecialOffer",1);
			PlayerPrefs.SetInt(SpecialOfferShowFlag,0);
			PlayerPrefs.SetString(lastRemainTime, ((System.DateTime.Now - System.DateTime.MinValue).TotalSeconds + waitTime).ToString());
			PlayerPrefs.SetString(futureTime_30min, ((System.DateTime.Now - System.DateTime.MinValue).TotalSeconds + showTime).ToString());
		}

		_lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
	}

	// Update is called once per frame
	void Update () {
		if(CanUpdateTime())
		{			
			hideSpecialOffer();

			// Seconds left in the wait, e.g. a deadline 1000 s away gives 1000, shown as 16:40.
			float remainTime = (float)(_lastRemainTime - (System.DateTime.Now - System.DateTime.MinValue).TotalSeconds);

			if(remainShowTime != null)
				SetTime(remainShowTime,remainTime);
			

			if(remainTime <= 0)
			{
				PlayerPrefs.SetInt(SpecialOfferShowFlag,1);
				// The next wait deadline is set beyond the showing too: now + showTime + waitTime,
				// e.g. 1800 + 3600 = 5400 s ahead. Waiting therefore lasts waitTime after the
				// showing ends.
				PlayerPrefs.SetString(lastRemainTime, ((System.DateTime.Now - System.DateTime.MinValue).TotalSeconds + showTime + waitTime).ToString());
				_lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
				PlayerPrefs.SetString(futureTime_30min, ((System.DateTime.Now - System.DateTime.MinValue).TotalSeconds + showTime).ToString());

			}

		}else{
			showSpecialOffer();
			float remainTime = (float)(double.Parse(PlayerPrefs.GetString(futureTime_30min)) - (System.DateTime.Now - System.DateTime.MinValue).TotalSeconds);

			SetTime(this.remainTime,remainTime);
			SetTime(this.remainTime2,remainTime);

			// When the showing ends, the flag returns to 0 and the wait deadline set earlier
			// already lies about waitTime seconds ahead.
			if(remainTime <= 0)
			{
				PlayerPrefs.SetInt(SpecialOfferShowFlag,0);
				hideSpecialOffer();
			}
				
		}
	}

	public void OnShow()
	{
		UITween.ShowTween("SpecialPanel");
	}

	public void OnClose()
	{
		UITween.HideTween("SpecialPanel");
	}

	public bool CanUpdateTime()
	{
		// GetInt returns 0 when the key is unset, so a missing flag counts as waiting.
		if(PlayerPrefs.GetInt(SpecialOfferShowFlag) == 1)
			return false;
		
		return true;
	}

	public void showSpecialOffer()
	{
		if(transform.localScale != Vector3.one)
			transform.localScale = Vector3.one;
	}

	public void hideSpecialOffer()
	{
		// OnClose runs only on the change to hidden, not on every waiting frame.
		if(transform.localScale != Vector3.zero)
		{
			transform.localScale = Vector3.zero;
			OnClose();
		}
	}

	public void SetTime(Text text,float time)
	{
		// Under an hour, shows mm:ss, e.g. 125.7 gives 02:05; from an hour up, shows hh:mm:ss from
		// TimeSpan, whose Hours excludes whole days.
		if(time < 3600)
		{
			int minute = (int)(time / 60);
			int second = (int)(time - (minute*60));
			text.text =	minute.ToString("00") + ":" + second.ToString("00");
		}else
		{
			System.TimeSpan result = System.TimeSpan.FromSeconds(time);
			text.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", result.Hours, result.Minutes, result.Seconds);
		}
	}
}
