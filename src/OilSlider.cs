/*
 * Draws the PP meter every frame: cells fill up to PPSystem.nowPP, the text shows the full-mode
 * time or the refill time, and FreashState swaps icons, the timer bar and the add button by mode.
 * OnAdd spawns the PPAddCanvas prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class OilSlider : MonoBehaviour {
	public Text needTimeText;
	public GameObject normalIcon;
	public GameObject fullIcon;
	public GameObject timeBar;
	public GameObject addButton;

	public Image[] cells;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Enables the first pp cells and disables the rest, e.g. pp 3 with 5 cells lights cells 0 to
	/// 2. A cell's enabled flag is written only when it changes.
	/// </summary>
	public void SetPesent(int pp)
	{
		int pp2 = pp;		

		for(int i=0;i<cells.Length;i++)
		{
			if(i<pp2)
			{
				if(cells[i].enabled == false)
					cells[i].enabled = true;
			}else
			{
				if(cells[i].enabled == true)
					cells[i].enabled = false;		
			}
		}
	}

	void Update()
	{
		SetPesent(PPSystem.Instance().nowPP);

		if(!PPSystem.Instance().isFullPPMode)
		{
			needTimeText.text = PPSystem.Instance().GetTime();
		}else
		{
			needTimeText.text = PPSystem.Instance().GetFullTime();
		}

		FreashState();
	}

	void FreashState()
	{
		if(PPSystem.Instance().isFullPPMode)
		{
			normalIcon.SetActive(false);
			fullIcon.SetActive(true);		
			timeBar.SetActive(true);
			addButton.SetActive(false);
		}else
		{
			normalIcon.SetActive(true);
			fullIcon.SetActive(false);				
			addButton.SetActive(true);

			// Outside full mode, the timer bar is hidden once PP is full.
			if(PPSystem.Instance().isFull())
			{
				timeBar.SetActive(false);
			}else
			{
				timeBar.SetActive(true);
			}
		}

	}


	public void OnAdd()
	{
		GameObject tg = (GameObject)Instantiate(Resources.Load("PPAddCanvas"));
	}

}
