using UnityEngine;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour {
	public Image bar;
	public Loading loading;
	public Text text;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		bar.fillAmount = loading.value;
		// Truncates, so 0.999 shows 99%.
		text.text = (int)(100 * loading.value) + "%";
	}
}
