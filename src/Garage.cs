/*
 * Runs the garage screen, where the player browses vehicles, buys or upgrades them and picks paint
 * and wheels before a run. Start loads every car record, spawns one preview model per car under
 * busSpace and sets nowCar to the user's saved car. All later actions (arrow browsing, purchases,
 * upgrades, part changes) act on cars[nowCar] and then call FreashPage, which rebuilds the whole
 * page from that record. Paint, wheel and board choices arrive as notifications from item buttons.
 * Each part change then re-broadcasts a surface refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;
using DarkTonic.MasterAudio;
public class Garage : SDKComponent {
	public int nowCar;
	public Transform busSpace;
	public Transform ccamera;
	public GameObject rightButton,leftButton;
	public Text carNeedMoney;
	public ItemListCtrl paints;
	public ItemListCtrl wheels;
	public ItemListCtrl borads;
	public Slider speedLevel,speedMaxLevel;
	public Slider handlLevel,handlMaxLevel;
	public Text upDateNeedMoney;
	public Text fullDateNeedMoney;
	/// <summary>
	/// Filled once in Start from GDE records; the index of each car here matches its preview in
	/// carShows, and nowCar indexes both.
	/// </summary>
	public List<GDECarData> cars= new List<GDECarData>();
	public List<GameObject> carShows =new List<GameObject>();
	/// <summary>
	/// Tracks whether the "CarLock" tween is showing, so it is shown or hidden only when the lock
	/// state changes between pages.
	/// </summary>
	bool isnowPageLock;
	public GameObject daily;
	void  Start (){
		var pp = PPSystem.Instance ();
		List<string> keys = Main.Sington ().GetKeysBySchema ("Car");
		for(int i=0;i<keys.Count;i++){
			GDECarData data;
			GDEDataManager.DataDictionary.TryGetCustom (keys [i], out data);
			cars.Add (data);
		}
		for (int i=0;i<cars.Count;i++){
			// The preview prefab path comes from each car's toshow field; Resources.Load returns
			// null for a missing prefab, and Instantiate then fails.
			GameObject a = Instantiate(Resources.Load("ShowBus/"+cars[i].toshow))as GameObject;
			a.transform.SetParent(busSpace,false);
			carShows.Add(a);
			// If several records match, the last one wins; if none match, nowCar keeps its
			// serialized value.
			if(cars[i].Key==Main.Sington().GetUserData().nowcar){
			
				nowCar = i;
			}
		}
		FreashPage ();
		PaintClick ();
		// The three notification names match the handler methods below.
		NotificationCenter.DefaultCenter.AddObserver (this, "ChangeColor");
		NotificationCenter.DefaultCenter.AddObserver (this, "ChangeWheel");
		NotificationCenter.DefaultCenter.AddObserver (this, "ChangeBoard");
		if(!DailyBonusCtrl.IsGot())
			{
			daily.SetActive(true);
		}
	}
	public void OnRealMoneyBuy(){
		SDKManager.Instance ().BillItem (this ,GetNowCar().buycarkeykey);
	}
	/// <summary>
	/// Branches on the current car's lock state. A locked car is unlocked. An unlocked one jumps
	/// straight to level 5, the cap FreashPage uses for the stat bars.
	/// </summary>
	public override void BuySucceeded ()	{
		
		if(!GetNowCar().isunlcok){
		GetNowCar().isunlcok = true;
		FreashPage ();
		MasterAudio.PlaySound ("Buy");
		}else{
			cars[nowCar].nowLevel = 5;
			FreashPage();
			MasterAudio.PlaySound ("upgrade");
		}
	}
	public void Play(){
		// With no play points left, opens the refill canvas and hooks Play to its success event,
		// so the run starts once points are added.
		if (PPSystem.Instance().nowPP >0) {
						Main.Sington ().GetUserData ().nowcar = GetNowCar ().Key;
						PPSystem.Instance().UsePP(1);
						Loading.LoadScene ("ingame", "Loading");		
				} else {
						GameObject tog = Instantiate (Resources.Load("PPAddCanvas")) as GameObject;
						tog.GetComponent<PPAdderCanvas>().OnAddSucceed+= new PPAdderCanvas.PPAdderCanvasEvent(Play);
				}


	}
	void ChangeColor(NotificationCenter.Notification note){

		// The sender is cast to ItemBuyButton, so only those buttons may post these notifications.
		GetNowCar ().nowpaint = ((ItemBuyButton)note.sender).data;


		NotificationCenter.DefaultCenter.PostNotification (this, "FreashPartyBusSurface");
	
		MasterAudio.PlaySound ("Paint");
	
	}
	void ChangeWheel(NotificationCenter.Notification note){
			GetNowCar ().nowwheel = ((ItemBuyButton)note.sender).data;
		NotificationCenter.DefaultCenter.PostNotification (this, "FreashPartyBusSurface");
		
		MasterAudio.PlaySound ("WheelUpdate");
	}
	void ChangeBoard(NotificationCenter.Notification note){
		NotificationCenter.DefaultCenter.PostNotification (this, "FreashPartyBusSurface");
		
		MasterAudio.PlaySound ("WheelUpdate");
	}
	public GDECarData GetNowCar(){
		return cars [nowCar];
	}
	public void OnBack(){
		ChangeScene.StartChange ("LevelSelect", 2);
	}
	void FreashPage(){
		// The arrow buttons are hidden at either end of the list, which keeps OnLeft and OnRight
		// inside the bounds.
		if (nowCar == 0) {
						leftButton.SetActive (false);
				} else {
			leftButton.SetActive (true);
				}
		if (nowCar == cars.Count-1) {
			rightButton.SetActive (false);
				} else {
			rightButton.SetActive (true);
				}
		for (int i=0; i<carShows.Count; i++) {
			carShows [i].gameObject.SetActive (false);
				}
		carShows [nowCar].gameObject.SetActive (true);
		if (!cars [nowCar].isunlcok) {
			if(!isnowPageLock){
				UITween.ShowTween("CarLock");
				isnowPageLock = true;
			}
			// Posted on every locked page, not only on the first switch to lock.
			NotificationCenter.DefaultCenter.PostNotification (this, "ResetCamera");
				} else {
			if(isnowPageLock)
			{
				UITween.HideTween("CarLock");
				isnowPageLock  =false;
			}
		}
		paints.CreatList (cars [nowCar].paint_list);
		wheels.CreatList (cars[nowCar].wheel_list);
		borads.CreatList (cars[nowCar].borad_list);
		upDateNeedMoney.text = string.Empty + cars [nowCar].upDateMoney;
		fullDateNeedMoney.text = "$0.99";
		
		// Level 5 is treated as full. Reaching or passing it hides the "UpgradeButtonMask" tween.
		if (cars [nowCar].nowLevel >= 5) {
			UITween.HideTween ("UpgradeButtonMask");
		} else {
			UITween.ShowTween ("UpgradeButtonMask");		
				}
		// Stats grow linearly with level. For example, speed 60 with speedAdd 6 at level 2 gives
		// 72, so the bar reads 72/120 = 0.6 against a max of 90/120 = 0.75. Handling uses the same
		// formula over 100.
		float nowSpeed = cars[nowCar].speed+cars[nowCar].nowLevel*cars[nowCar].speedAdd;
		float maxspeed = cars[nowCar].speed+5*cars[nowCar].speedAdd;
		float nowhandl = cars[nowCar].handl+cars[nowCar].nowLevel*cars[nowCar].handlAdd;
		float maxhandl = cars[nowCar].handl+5*cars[nowCar].handlAdd;
		speedLevel.value = nowSpeed/120;
		speedMaxLevel.value = maxspeed/120;
		handlLevel.value = nowhandl/100;
		handlMaxLevel.value = maxhandl/100;
		carNeedMoney.text = string.Empty + cars [nowCar].money;
		GameObject.Find ("CarNeedRealMoneyText").GetComponent<Text> ().text = string.Empty + GetNowCar ().buycarneedrealmoney;
		// A price of zero shows the "OnlyMoney" tween.
		if (cars [nowCar].money == 0) {
			UITween.ShowTween("OnlyMoney");
				} else {
			UITween.HideTween("OnlyMoney");
				}
	}
	public void OnFullUpdate(){
		Debug.Log (GetNowCar ().fullUpdatekey);
		SDKManager.Instance ().WatchRewardAd (this);
	}
	/// <summary>
	/// Also reached from OnRewardAdCompleted. It raises the level by one with no level check here.
	/// </summary>
	public void OnFullUpdateseecced(){
		
		{
			cars [nowCar].nowLevel ++;		
			FreashPage ();
			MasterAudio.PlaySound ("upgrade");
			} 
		
	}
	public void NoAdTip(){
		InfoWindowsCtrl.AddInfo(null,"No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.",string.Empty,true,string.Empty);
		}
	public override void OnRewardAdCompleted ()
	{
		OnFullUpdateseecced ();
	}
	public void OnClickUpdate(){
		InfoWindowsCtrl.AddInfo(gameObject,"Do you wanna upgrade this vehicle?","UpgradeYes",false,string.Empty);
			}
	/// <summary>
	/// Its name matches the string passed to InfoWindowsCtrl.AddInfo in OnClickUpdate. The check
	/// uses &gt;=, so having exactly the price (100 cash, cost 100) succeeds and leaves 0.
	/// </summary>
	void UpgradeYes(){
		if (Main.Sington ().GetUserData ().money >= cars [nowCar].upDateMoney) {
						Main.Sington ().GetUserData ().money -= cars [nowCar].upDateMoney;		
						cars [nowCar].nowLevel ++;		
						FreashPage ();
					MasterAudio.PlaySound ("upgrade");
				} else {
			InfoWindowsCtrl.AddInfo(gameObject,"Not enough cash!\nDo you want to buy some?","GoShop",false,string.Empty);
				}
}
	public void BuyCar(){
		InfoWindowsCtrl.AddInfo(gameObject,"Do you wanna buy this vehicle?","BuyCarYes",false,string.Empty);
	}
	/// <summary>
	/// Its name matches the "BuyCarYes" string in BuyCar. Same cash rule as UpgradeYes, deducting
	/// the car's money price.
	/// </summary>
	void BuyCarYes(){
		if (Main.Sington ().GetUserData ().money >= cars [nowCar].money) {
						Main.Sington ().GetUserData ().money -= cars [nowCar].money;		
						cars [nowCar].isunlcok = true;		
						FreashPage ();
						MasterAudio.PlaySound ("Buy");
				} else {
			InfoWindowsCtrl.AddInfo(gameObject,"Not enough cash!\nDo you want to buy some?","GoShop",false,string.Empty);
				}
		
	}
	void GoShop(){
		ChangeScene.StartChange ("Shop", 2);
		}
	public void OnLeft(){
		nowCar--;
		if (nowCar <0) {
						nowCar = 0;
				}
		FreashPage ();
	}
	public void OnRight(){
		nowCar++;
		// Steps back when it runs past the last index, so nowCar stays within cars.Count - 1.
		if (nowCar == cars.Count) {
			nowCar --;
				}
		FreashPage ();
	}
	public void UpgradeClick(){
		UITween.HideTween ("PaintBanner");
		UITween.HideTween ("WheelBanner");
		UITween.ShowTween ("UpgradeButton");
		UITween.HideTween ("BoardBanner");
	}
	public void PaintClick(){
		UITween.ShowTween ("PaintBanner");
		UITween.HideTween ("WheelBanner");
		UITween.HideTween ("UpgradeButton");
		UITween.HideTween ("BoardBanner");
	}
	public void WheelClick(){
		UITween.HideTween ("PaintBanner");
		UITween.ShowTween ("WheelBanner");
		UITween.HideTween ("UpgradeButton");
		UITween.HideTween ("BoardBanner");
	}
	public void BoardClick(){
		UITween.HideTween ("PaintBanner");
		UITween.HideTween ("WheelBanner");
		UITween.ShowTween ("BoardBanner");
		UITween.HideTween ("UpgradeButton");
		// Only the board tab recolours the tab buttons: the active one white, the others grey.
		GameObject.Find ("BoardButton").GetComponent<Image> ().color = Color.white;
		GameObject.Find ("PaintButton").GetComponent<Image> ().color =new Color(0.5f,0.5f,0.5f);
		GameObject.Find ("WheelButton").GetComponent<Image> ().color =new Color(0.5f,0.5f,0.5f);
	}
	// Update is called once per frame
	void  Update (){
		
	}
	
}
