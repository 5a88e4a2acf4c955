/*
 * Shows one level button in the level-select grid, with its number, star rating, lock state and a
 * pulsing highlight when selected. Clicking an unlocked icon broadcasts "SetUnChoosed" to clear
 * every registered icon, highlights itself, stores its level as the user's current level and asks
 * for the task text to refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using DG.Tweening;
public class LevelIcon : MonoBehaviour {
	public Text levelText;
	public Image lockimage;
	public Sprite lightStar;
	public Sprite darkStar;
	/// <summary>
	/// Set by LevelSelect from the level key before SetLock or SetUnLock is called.
	/// </summary>
	public int level;
	public int wheather;
	public int starCount;
	public bool islock;
	public Image starImage;
	public Sprite[] starSprites;
	public GameObject choosedImage;
	public Sprite choosedbgSprite,nomalbgSprite;
	public Image bgImage;
	bool choosed;
	// Use this for initialization
	void Start () {
		SetUnChoosed ();
		NotificationCenter.DefaultCenter.AddObserver (this, "SetUnChoosed");
	}
	
	public void SetLock(){
		islock = true;
		lockimage.enabled = true;
		starImage.transform.localScale = Vector3.zero;
		levelText.enabled = false;
		}
	public void SetUnLock(){
		
		islock = false;
		lockimage.enabled = false;
		starImage.transform.localScale = Vector3.one;
		levelText.enabled = true;
		levelText.text = string.Empty + level;
		if (starCount >0) {
						// Stars map to sprites by count minus one: 3 stars uses starSprites[2].
						// Zero stars hides the star image by scaling it to zero.
						starImage.sprite = starSprites [starCount - 1];
				} else {
			starImage.transform.localScale = Vector3.zero;
		}
		}
	public void SetChoosed(){
		choosedImage.SetActive (true);
		bgImage.sprite = choosedbgSprite;
		bgImage.color = Color.white;
		// Fades the background from white to grey over 0.6 seconds, yoyoing forever until
		// SetUnChoosed kills the tween.
		bgImage.DOColor (new Color (0.5f, 0.5f, 0.5f), 0.6f).SetLoops (-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
		choosed = true;
		}
	public void SetUnChoosed(){
		choosedImage.SetActive (false);
		bgImage.sprite = nomalbgSprite;
		// Kills without completing, then forces white, so the icon does not stop on a mid-fade
		// grey.
		bgImage.DOKill (false);
		bgImage.color = Color.white;
		choosed = false;
		}
	public void OnClick(){
		MasterAudio.PlaySound ("Menu_Click01");
		if (!islock) {
				// Broadcast before SetChoosed so the previous selection is cleared first and only
				// this icon stays highlighted.
				NotificationCenter.DefaultCenter.PostNotification (this, "SetUnChoosed");
						SetChoosed ();
						Main.Sington ().GetUserData ().nowlevel = level;
						NotificationCenter.DefaultCenter.PostNotification (this, "FreshTaskText");
				}
		
	}
}
