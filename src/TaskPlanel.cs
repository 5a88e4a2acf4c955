/*
 * Fills the task panel for the user's current level: three mission texts, one star per completed
 * mission, and the weather button state taken from the level's saved weather.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskPlanel : MonoBehaviour {
	/// <summary>
	/// Needs at least three entries; indexes 0 to 2 match missions 1 to 3.
	/// </summary>
	public GameObject[] stars;
	public TwoStateButton weatherImage;

	public Text Task1Text;
	public Text Task2Text;
	public Text Task3Text;

	// Use this for initialization
	void Start () {
	
	}

	public void Show()
	{
		GameDataEditor.GDELevelDataData levelData = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel);
		Task1Text.text = levelData.mission1;
		Task2Text.text = levelData.mission2;
		Task3Text.text = levelData.mission3;

		if(levelData.mission1complete)
		{
			stars[0].SetActive(true);
		}else
		{
			stars[0].SetActive(false);
		}

		if(levelData.mission2complete)
		{
			stars[1].SetActive(true);
		}else
		{
			stars[1].SetActive(false);
		}

		if(levelData.mission3complete)
		{
			stars[2].SetActive(true);
		}else
		{
			stars[2].SetActive(false);
		}

		weatherImage.ChangeTo(levelData.weatherSave);
	}
}
