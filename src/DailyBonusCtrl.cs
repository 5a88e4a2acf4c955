using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily bonus panel. On a day whose bonus is not taken it marks the days already taken,
/// plays today's item (which credits its coins) and records today; after the last item the
/// round starts again at the first. Saved in PlayerPrefs: DailyBonusDay (yyyyMMdd of the last
/// day taken) and DailyBonusCount (items taken in the current round).
/// </summary>
public class DailyBonusCtrl : MonoBehaviour {
	public List<DayItem> items = new List<DayItem> ();

	static string Today () {
		return DateTime.Now.ToString ("yyyyMMdd");
	}

	public static bool IsGot () {
		return PlayerPrefs.GetString ("DailyBonusDay", "") == Today ();
	}

	void Start () {
		int taken = PlayerPrefs.GetInt ("DailyBonusCount", 0);
		if (!IsGot ()) {
			// A finished round starts again at the first item.
			taken %= items.Count;
			items [taken].ShowAnimate ();
			PlayerPrefs.SetInt ("DailyBonusCount", taken + 1);
			PlayerPrefs.SetString ("DailyBonusDay", Today ());
		}
		for (int i = 0; i < taken && i < items.Count; i++) {
			items [i].SetToHasGet ();
		}
	}

	public void Close () {
		gameObject.SetActive (false);
	}
}
