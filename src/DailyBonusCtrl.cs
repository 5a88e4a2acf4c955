using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily bonus panel. On a day whose bonus is not taken it marks the days already taken,
/// plays today's item (which credits its coins one second later) and records today with that
/// credit, so leaving sooner keeps the bonus; after the last item the round starts again at the
/// first. Saved in PlayerPrefs: DailyBonusDay (yyyyMMdd of the last day taken) and
/// DailyBonusCount (items taken in the current round).
/// </summary>
public class DailyBonusCtrl : MonoBehaviour {
	public List<DayItem> items = new List<DayItem> ();
	int taken;

	static string Today () {
		return DateTime.Now.ToString ("yyyyMMdd");
	}

	public static bool IsGot () {
		return PlayerPrefs.GetString ("DailyBonusDay", "") == Today ();
	}

	void Start () {
		taken = PlayerPrefs.GetInt ("DailyBonusCount", 0);
		if (!IsGot ()) {
			// A finished round starts again at the first item.
			taken %= items.Count;
			items [taken].ShowAnimate ();
			// The same delay as DayItem's credit.
			Invoke ("Record", 1);
		}
		for (int i = 0; i < taken && i < items.Count; i++) {
			items [i].SetToHasGet ();
		}
	}

	void Record () {
		PlayerPrefs.SetInt ("DailyBonusCount", taken + 1);
		PlayerPrefs.SetString ("DailyBonusDay", Today ());
	}

	public void Close () {
		gameObject.SetActive (false);
	}
}
