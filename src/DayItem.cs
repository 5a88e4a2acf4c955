/*
 * A daily-reward tile that shows its coin amount; when marked as today it waits one second, then
 * adds its coins to the user's money, swaps to the claimed image, fires the "GetCoins" trigger and
 * plays a sound.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class DayItem : MonoBehaviour
{
    public Text day;
    public Image image;
    public Text money;
    public Image hasImage;
    public int coins;
    public bool hideMoney;
    public Animator showAnimator;
    public AudioClip sound;
    private AudioSource getCoinsAudio;

    private void Awake()
    {
        // The audio source is created here, so the sound clip must be assigned before Awake runs.
        getCoinsAudio = gameObject.AddComponent<AudioSource>();
        getCoinsAudio.clip = sound;
        getCoinsAudio.loop = false;
        getCoinsAudio.playOnAwake = false;

        showAnimator = GetComponent<Animator>();
        money.text = "+" + coins;
        if (hideMoney)
        {
            money.text = string.Empty;
        }
    }

    public void ShowAnimate()
    {
        day.text = "TODAY";
        day.color = new Color(1f, 0.7f, 0f);
        // Invoke finds the method by its name string, so renaming PlayGetCoins silently stops the
        // reward.
        Invoke("PlayGetCoins", 1);
    }
    void PlayGetCoins()
    {
        Main.Sington().GetUserData().money += coins;
        // This sets the label back even if hideMoney blanked it in Awake.
        money.text = "+" + coins;
        image.enabled = false;
        hasImage.enabled = true;
        showAnimator.SetTrigger("GetCoins");
        PlaySound();
    }
    public void SetToHasGet()
    {
        money.text = string.Empty;
        image.enabled = false;
        hasImage.enabled = true;
    }
    public void SetToNoGet()
    {

    }
    public void PlaySound()
    {
        getCoinsAudio.Play();
    }
}
