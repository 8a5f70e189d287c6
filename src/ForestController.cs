/*
 * Runs a Unity screen where food items spawn on a timer for the player to tap, food builds up in a
 * pantry while the game is closed, a rewarded video grants a 30-second harvest boost, and money
 * plus item 13 buy two upgrades. Shared state lives in the DataStorage object that Awake finds by
 * name. Levels, money and items persist through ES3, while the pantry amount, leave time and ad
 * timer persist through PlayerPrefs. Start must fill FoodCase before any GetFoodCase roll. maio
 * callbacks only set maioState, which Update then turns into a reward. Untapped food on screen is
 * banked into the pantry when the app pauses or the object is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ForestController : MonoBehaviour {

	/// <summary>
	/// Five pantry panels, one per tier, with the tier set by FoodLevel2: below 3 uses index 0, 3
	/// uses 1, 4 uses 2, 5 to 7 use 3, and 8 or more use 4. Only the current tier's panel is kept
	/// active.
	/// </summary>
	public GameObject[] PantryPanel;
	public GameObject BtnAds;
	public GameObject AdsConfPanel;
	public GameObject LoadingPanel;
	public GameObject LeafPar;
	public GameObject PopFood;
	public GameObject PopAddText;
	public GameObject Anime04;
	public GameObject LevelUpPanel;
	public GameObject LevelUpConfPanel;
	public GameObject HelpPanel;

	private DataStorage DataSto;
	private MaioController MaioCon;
	/// <summary>
	/// Start sets the volume of the first four sources, so the object needs at least four. Index 0
	/// is the normal music, 1 the harvest music, 2 the tap sound and 3 the level-up sound.
	/// </summary>
	private AudioSource[] SoundBGM;
	/// <summary>
	/// The upgrade picked in BtnLevelUpConf: 1 for food quality, 2 for the pantry, 0 before any
	/// pick. BtnLevelUpAccept does nothing while it is 0.
	/// </summary>
	private int levelUpCase;
	/// <summary>
	/// Food quality level, loaded with a default of 1. Food_Case turns it into FoodCase weights,
	/// and upgrades stop at 10.
	/// </summary>
	private int FoodLevel1;
	/// <summary>
	/// Pantry level, loaded with a default of 1. It sets GetPantryMax and which PantryPanel and
	/// sprite are shown, and upgrades stop at 10.
	/// </summary>
	private int FoodLevel2;
	/// <summary>
	/// Six weights out of 1000 for food numbers 2 to 7, which GetFoodCase reads as running sums.
	/// Whatever the weights leave over falls to food 1.
	/// </summary>
	private int[] FoodCase;
	/// <summary>
	/// Number of pop items under the PopFoodPanel, recounted from its children. Update spawns only
	/// while this is below PopFoodMax, which is 50 normally and 100 during a harvest.
	/// </summary>
	private int PopFoodCnt;
	private int PopFoodMax;
	/// <summary>
	/// Seconds between spawns: 3 normally, 0.5 during a harvest. FoodTime counts down to the next
	/// spawn and is reset to this value after each one.
	/// </summary>
	private float FoodMaxTime;
	private float FoodTime;
	/// <summary>
	/// Food stored in the pantry. Start adds the offline gain, pause and destroy add the value of
	/// untapped pops, and BtnPantryFood empties it into DataSto.food.
	/// </summary>
	private int PantryFood;
	/// <summary>
	/// PopFoodCnt1 sums the value of every spawned pop and PopFoodCnt2 sums the value of every
	/// tapped one. Their positive difference is banked into PantryFood on pause or destroy, and
	/// then both go back to 0.
	/// </summary>
	private int PopFoodCnt1;
	private int PopFoodCnt2;
	/// <summary>
	/// Parents for spawned pops and for the food gain popup.
	/// </summary>
	private RectTransform PopFoodRect;
	private RectTransform StateFoodRect;
	/// <summary>
	/// Seconds until the ad button appears. It counts down only while AdsFoodFlg is true, and the
	/// flag goes false once the button is shown.
	/// </summary>
	private float AdsFoodTime;
	private bool AdsFoodFlg;
	/// <summary>
	/// Seconds left in a harvest boost; 0 means no boost is running.
	/// </summary>
	private float HarvestTime;
	/// <summary>
	/// 0 = idle, 1 = maio ad showing, 2 = maio ad completed, -1 = skipped or failed. Update applies
	/// the reward, so the reward runs from the frame loop and not inside the SDK callback.
	/// </summary>
	private int maioState;

	// Use this for initialization
	void Awake () {
		SoundBGM = GetComponents< AudioSource >();
		// The DataStorage object must exist in the scene under that exact name. Otherwise Find
		// returns null and GetComponent throws.
		DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
		MaioCon = GetComponent<MaioController>();
	}

	void Start () {
		maioState = 0;
		// The maio SDK is hooked up and started only when ads are not cancelled. With AdsCancel
		// above 0, the ad button grants the harvest without any video.
		if (DataSto.AdsCancel <= 0) {
			Maio.OnFinishedAd += HandleOnFinishedAd;
			Maio.OnFailed += HandleOnFailed;
		
			if (MaioCon.Maio_TestMode()) {
				Maio.SetAdTestMode(true);
			}
			Maio.Start(MaioCon.Maio_MediaID());
		}

		SoundBGM[0].Play();

		// With ads cancelled, the button bar's anchors are set to span the full width and the
		// bottom 11 percent of its parent.
		if (DataSto.AdsCancel > 0) {
			RectTransform BtnPanel = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform> ();
			BtnPanel.anchorMin = new Vector2 (0f, 0f);
			BtnPanel.anchorMax = new Vector2 (1f, 0.11f);
		}

		Text text1 = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text> ();
		Text text2 = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text> ();
		Text text3 = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text> ();
		Text text4 = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
		Text text5 = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();
		text1.text = DataSto.money.ToString("N0"); 
		text2.text = DataSto.food.ToString();
		text3.text = DataSto.mana.ToString();
		// Shows waiting members over the total count in Guild_Member_ID.
		text4.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
		text5.text = DataSto.GetQuestTotalFood().ToString();

		PantryPanel[0].SetActive(false);
		PantryPanel[1].SetActive(false);
		PantryPanel[2].SetActive(false);
		PantryPanel[3].SetActive(false);
		PantryPanel[4].SetActive(false);

		BtnAds.SetActive(false);
		AdsConfPanel.SetActive (false);
		LoadingPanel.SetActive (false);
		LeafPar.SetActive(false);
		HelpPanel.SetActive(false);

		LevelUpPanel.SetActive(false);
		LevelUpConfPanel.SetActive(false);
		levelUpCase = 0;

		Text fieldText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text> ();
		if( DataSto.language == "Japanese" ) {
			fieldText.text = "恵みの森";
		} else {
			fieldText.text = "Forest of grace";
		}

		SoundBGM [0].volume = DataSto.sound_volume;
		SoundBGM [1].volume = DataSto.sound_volume;
		SoundBGM [2].volume = DataSto.sound_volume;
		SoundBGM [3].volume = DataSto.sound_volume;

		Text BreathTitle = GameObject.Find("/Canvas/BreathPanel/Title").GetComponent<Text> ();
		Text BreathText = GameObject.Find("/Canvas/BreathPanel/Text").GetComponent<Text> ();
		BreathTitle.text = DataSto.GetItemName (13);
		BreathText.text = DataSto.ItemList [13].ToString ();

		FoodLevel1 = ES3.Load<int>("Food_Level1",1);
		FoodLevel2 = ES3.Load<int>("Food_Level2",1);

		// FoodCase has to be filled here, before the offline loop below and the first spawn in
		// Update call GetFoodCase.
		FoodCase = new int[6];
		Food_Case ();

		// Normal spawn settings. The first item appears after 1.5 seconds, half the usual
		// interval.
		PopFoodCnt = 0;
		PopFoodMax = 50;
		FoodMaxTime = 3f;
		FoodTime = 1.5f;
		// Read from PlayerPrefs, where pause and destroy write it, unlike the levels above, which
		// ES3 holds.
		PantryFood = PlayerPrefs.GetInt ("PantryFood", 0);

		PopFoodCnt1 = 0;
		PopFoodCnt2 = 0;

		//--- 経過時間を計算 ---
		DateTime nowTime = DateTime.Now;
		// With no saved leave time, the current time is used, so the elapsed time is zero and no
		// offline food is added. The time is stored as the string form of DateTime.ToBinary.
		string dateString = PlayerPrefs.GetString ("FoodLeaveDate", string.Empty);
		if( dateString == string.Empty) {
			dateString = nowTime.ToBinary ().ToString ();
		}

		DateTime previoursTime = DateTime.FromBinary ( Convert.ToInt64 (dateString));

		int PantryMax = GetPantryMax ();
		// A pantry already over capacity is clamped and gets no offline gain. Banking untapped
		// pops on pause can leave it over capacity.
		if (PantryMax < PantryFood) {
			PantryFood = PantryMax;
		} else {
			// Whole minutes since the last leave. A negative value, from a clock moved back, adds
			// nothing because the while loop below does not run.
			int totalTime = (int)(nowTime - previoursTime).TotalMinutes;
			int n = 0;

			// Finds the smallest n for which totalTime / n is at most 100, so at most 100 rolls
			// are made however long the game was closed. For 1000 minutes n stops at 10, giving
			// 100 rolls each worth 40 times the food rolled. For 50 minutes n is 1, giving 50
			// rolls worth 4 times each. Either way the gain is about four rolls' worth of food per
			// minute.
			do {
				n++;
			} while( totalTime / n > 100 );

			totalTime = totalTime / n;
			n = n * 4;

			// Each roll uses the same odds as a live spawn, so a rare food 13 roll adds 100 times
			// n. The loop stops as soon as the cap is passed and clamps to it.
			while (totalTime > 0) {
				int foodcase = GetFoodCase ();
				PantryFood += GetFood (foodcase) * n;
				totalTime--;

				if (PantryMax < PantryFood) {
					PantryFood = PantryMax;
					totalTime = 0;
				}
			}
		}



		Image PantryImage;
		// Picks the tier panel for the pantry level. The same ranges appear in BtnPantryFood and
		// BtnLevelUpAccept and must stay in step with these.
		if( FoodLevel2 < 3 ) {
			PantryPanel [0].SetActive (true);
			PantryImage = GameObject.Find("/Canvas/PantryPanel/BtnPantry1").GetComponent<Image> ();
		} else if( FoodLevel2 < 4 ) {
			PantryPanel [1].SetActive (true);
			PantryImage = GameObject.Find("/Canvas/PantryPanel/BtnPantry2").GetComponent<Image> ();
		} else if( FoodLevel2 < 5 ) {
			PantryPanel [2].SetActive (true);
			PantryImage = GameObject.Find ("/Canvas/PantryPanel/BtnPantry3").GetComponent<Image> ();
		} else if (FoodLevel2 < 8) {
			PantryPanel [3].SetActive (true);
			PantryImage = GameObject.Find ("/Canvas/PantryPanel/BtnPantry4").GetComponent<Image> ();
		} else {
			PantryPanel [4].SetActive (true);
			PantryImage = GameObject.Find ("/Canvas/PantryPanel/BtnPantry5").GetComponent<Image> ();
		}
		// Sprites load from Resources at Form/Pantry followed by the level and A or B. Below level
		// 8 both files are needed; from level 8 on only the A file is used.
		if (PantryFood > 0 || FoodLevel2 > 7) {
			PantryImage.sprite = Resources.Load<Sprite>("Form/Pantry" + FoodLevel2 + "A");
		} else {
			PantryImage.sprite = Resources.Load<Sprite>("Form/Pantry" + FoodLevel2 + "B");
		}
		Text PantryText = GameObject.Find ("/Canvas/PantryPanel/Text").GetComponent<Text> ();
		PantryText.text = PantryFood.ToString () + " / " + PantryMax.ToString ();

		PopFoodRect = GameObject.Find ("/Canvas/PopFoodPanel").GetComponent<RectTransform> ();
		StateFoodRect = GameObject.Find ("/Canvas/StatePanel/FoodPanel").GetComponent<RectTransform> ();

		// Defaults to 180 seconds on first run. A saved negative value becomes 1, so the button
		// appears almost at once.
		AdsFoodTime = PlayerPrefs.GetFloat ("AdsFoodTime", 180);
		if ( AdsFoodTime < 0 ) {
			AdsFoodTime = 1;
		}
		AdsFoodFlg = true;

		HarvestTime = 0;

		// HelpFlg holds a [Forest] tag until this screen's help has been shown. Removing the tag
		// and saving makes the help open automatically only once.
		if (DataSto.HelpFlg.IndexOf("[Forest]") >= 0) {
			DataSto.HelpFlg = DataSto.HelpFlg.Replace("[Forest]","");
			ES3.Save<string>("HelpFlg", DataSto.HelpFlg);
			BtnHelpOpen ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Spawning pauses while the panel holds PopFoodMax items and resumes when taps lower the
		// child count.
		if (PopFoodCnt < PopFoodMax) {
			FoodTime -= Time.deltaTime;
			if (FoodTime <= 0) {
				int FoodNo = GetFoodCase ();
		
				GameObject FoodIns = Instantiate (PopFood, this.transform.position, this.transform.rotation);
				FoodIns.transform.SetParent (PopFoodRect.transform, false);
				FoodIns.GetComponent<PopFoodController> ().FoodNo = FoodNo;

				Text PopText = FoodIns.transform.Find("Text").gameObject.GetComponent<Text> ();
				// Food 13 has no number label; tapping it adds one of item 13 instead of food.
				if (FoodNo == 13) {
					PopText.text = string.Empty;
				} else {
					PopText.text = GetFood (FoodNo).ToString ();
				}

				// The countdown is reset only here, so a change to FoodMaxTime from AdsFinished or
				// from the harvest's end takes effect only after the pending spawn.
				FoodTime = FoodMaxTime;
				PopFoodCnt1 += GetFood (FoodNo);
		
				// Recounted from the children instead of incremented, so items removed elsewhere
				// are reflected.
				PopFoodCnt = GameObject.Find ("/Canvas/PopFoodPanel").transform.childCount;
			}
		}

		if (AdsFoodFlg) {
			AdsFoodTime -= Time.deltaTime;
			if (AdsFoodTime <= 0) {

				// When the timer runs out, the button shows if ads are cancelled or either ad
				// network has a video ready. Otherwise it checks again after 60 seconds.
				if (DataSto.AdsCancel > 0) {
					BtnAds.SetActive (true);
					AdsFoodFlg = false;
				} else if (Advertisement.IsReady ("rewardedVideo") || Maio.CanShow (MaioCon.ZONE_ID)) {
					BtnAds.SetActive (true);
					AdsFoodFlg = false;
				} else {
					AdsFoodTime = 60;
				}
			}
		}

		if (HarvestTime > 0) {
			HarvestTime -= Time.deltaTime;
			// When the boost ends, the normal music, the 50-item limit and the 3-second interval
			// return, and the leaf effect and the animation's ad mode are turned off.
			if (HarvestTime < 0) {
				SoundBGM [1].Pause ();
				SoundBGM [0].Play ();

				PopFoodMax = 50;
				FoodMaxTime = 3f;
				Anime04.GetComponent < Anime04Controller > ().AdsMode = false;
				LeafPar.SetActive(false);
			}
		}

		// maio callbacks only write maioState; the reward or the undo happens here on the frame
		// loop. State 1, waiting for the ad, is left alone.
		if (maioState > 0 ) {
			if (maioState > 1) {
				maioState = 0;
				AdsFinished ();
			} 
		} else if (maioState < 0) {
			// A skipped or failed ad grants nothing; only what BtnWatch set up is undone.
			maioState = 0;
			SoundBGM [0].Play ();
			LoadingPanel.SetActive (false);
		}
	}

	public void HandleOnFinishedAd (string zoneId, int playtime, bool skipped, string rewardParam)
	{
		// A skipped maio ad gives no reward and sets maioState to -1.
		if ( ! skipped ) {
			maioState = 2;
		} else {
			maioState = -1;
		}
	}
	public void HandleOnFailed(string zoneId, Maio.FailReason reason)
	{
		// A failed maio show grants nothing, as a skip does.
		maioState = -1;

	}


	/// <summary>
	/// Going to the background saves the leave time and the ad countdown, then saves the pantry
	/// with the untapped pop value banked. That bank is not capped here; the next Start clamps it.
	/// Coming back destroys every pop on screen, since their value is already in the pantry, but
	/// adds no offline food, because only Start does that.
	/// </summary>
	void OnApplicationPause( bool pauseStatus ) {
		if (pauseStatus) {
			string nowTime = DateTime.Now.ToBinary ().ToString ();

			PlayerPrefs.SetString ("FoodLeaveDate", nowTime);
			PlayerPrefs.SetFloat ("AdsFoodTime", AdsFoodTime);

			if (PopFoodCnt1 - PopFoodCnt2 > 0) {
				PantryFood += PopFoodCnt1 - PopFoodCnt2;
			}
			PlayerPrefs.SetInt ("PantryFood", PantryFood);
		
			PopFoodCnt1 = 0;
			PopFoodCnt2 = 0;

			Text PantryText = GameObject.Find ("/Canvas/PantryPanel/Text").GetComponent<Text> ();
			PantryText.text = PantryFood.ToString () + " / " + GetPantryMax().ToString ();

			PlayerPrefs.Save ();
		} else {
			//drop food
			foreach( Transform n in GameObject.Find ("/Canvas/PopFoodPanel").transform ) {
				Destroy (n.gameObject);
			}
			PopFoodCnt = 0;
		}
	}

	/// <summary>
	/// Does the same saving and banking as a pause without clearing the pops, then removes both
	/// maio handlers added in Start.
	/// </summary>
	void OnDestroy() {
		string nowTime = DateTime.Now.ToBinary ().ToString ();

		PlayerPrefs.SetString ("FoodLeaveDate", nowTime);
		PlayerPrefs.SetFloat ("AdsFoodTime", AdsFoodTime);

		if (PopFoodCnt1 - PopFoodCnt2 > 0) {
			PantryFood += PopFoodCnt1 - PopFoodCnt2;
		}
		PlayerPrefs.SetInt ("PantryFood", PantryFood);

		PopFoodCnt1 = 0;
		PopFoodCnt2 = 0;
		PlayerPrefs.Save ();

		Maio.OnFinishedAd -= HandleOnFinishedAd;
		Maio.OnFailed -= HandleOnFailed;
	}

	/// <summary>
	/// Moves the whole pantry into DataSto.food, capped at 9,999,999, and saves it with ES3. With
	/// an empty pantry nothing happens, not even the tap sound. The pantry is then empty, so below
	/// level 8 the B sprite is shown.
	/// </summary>
	public void BtnPantryFood () {
		if (PantryFood > 0) {
			DataSto.food = DataSto.food + PantryFood;
			if (DataSto.food > 9999999) {
				DataSto.food = 9999999;
			}

			ES3.Save<int>("food", DataSto.food);

			GameObject FoodPopIns = Instantiate (PopAddText, this.transform.position, this.transform.rotation);
			FoodPopIns.transform.SetParent(StateFoodRect.transform, false);

			FoodPopIns.GetComponent<AddTextCntroller> ().AddPoint = PantryFood.ToString ();
		
			//textに表示
			Text text2 = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text> ();
			text2.text = DataSto.food.ToString();

			PantryFood = 0;

			Text PantryText = GameObject.Find ("/Canvas/PantryPanel/Text").GetComponent<Text> ();
			PantryText.text = PantryFood.ToString () + " / " + GetPantryMax().ToString ();

			Image PantryImage;
			if( FoodLevel2 < 3 ) {
				PantryImage = GameObject.Find("/Canvas/PantryPanel/BtnPantry1").GetComponent<Image> ();
			} else if( FoodLevel2 < 4 ) {
				PantryImage = GameObject.Find("/Canvas/PantryPanel/BtnPantry2").GetComponent<Image> ();
			} else if( FoodLevel2 < 5 ) {
				PantryImage = GameObject.Find ("/Canvas/PantryPanel/BtnPantry3").GetComponent<Image> ();
			} else if (FoodLevel2 < 8) {
				PantryImage = GameObject.Find ("/Canvas/PantryPanel/BtnPantry4").GetComponent<Image> ();
			} else {
				PantryImage = GameObject.Find ("/Canvas/PantryPanel/BtnPantry5").GetComponent<Image> ();
			}
			if( FoodLevel2 > 7 ) {
				PantryImage.sprite = Resources.Load<Sprite>("Form/Pantry" + FoodLevel2 + "A");
			} else {
				PantryImage.sprite = Resources.Load<Sprite>("Form/Pantry" + FoodLevel2 + "B");
			}

			//タップ効果音
			SoundBGM [2].PlayOneShot (SoundBGM [2].clip);
		}
	}

	public void BtnAdsFood () {
		// With ads cancelled, the harvest starts at once without a confirmation. Otherwise the
		// confirmation panel is filled in the current language.
		if (DataSto.AdsCancel > 0) {
			SoundBGM[0].Pause ();
			AdsFinished();
		} else {
			AdsConfPanel.SetActive(true);
			Text Text1 = GameObject.Find ("/Canvas/AdsConfPanel/Window/MsgTitle").GetComponent<Text> ();
			Text Text2 = GameObject.Find ("/Canvas/AdsConfPanel/Window/MsgText").GetComponent<Text> ();
			Text Text3 = GameObject.Find ("/Canvas/AdsConfPanel/Window/BtnWatch/Text").GetComponent<Text> ();
			Text Text4 = GameObject.Find ("/Canvas/AdsConfPanel/Window/BtnQuit/Text").GetComponent<Text> ();
			if (DataSto.language == "Japanese") {
				Text1.text = "- 収穫の時間 -";
				Text2.text = "短い動画広告を視聴すると、\n少しの間食料がたくさん出現します。";
				Text2.fontSize = 24;
				Text3.text = "視聴する";
				Text4.text = "しない";
			} else {
				Text1.text = "- Harvest time -";
				Text2.text = "When you watch a short video ad,\nA lot of food will appear for a while.";
				Text2.fontSize = 22;
				Text3.text = "Watch";
				Text4.text = "Quit";
			}
		}
	}

	/// <summary>
	/// maio is tried first, then Unity Ads. The maio result comes back through HandleOnFinishedAd
	/// or HandleOnFailed and is applied in Update. The Unity result comes through HandleShowResult.
	/// If neither network is ready, only the panel closes and the ad button stays visible.
	/// </summary>
	public void BtnWatch () {
		AdsConfPanel.SetActive (false);
		if (Maio.CanShow (MaioCon.ZONE_ID)) {
			//まおAdsの場合
			SoundBGM[0].Pause ();

			LoadingPanel.SetActive (true);
			maioState = 1;
			Maio.Show (MaioCon.ZONE_ID);
		} else if (Advertisement.IsReady ("rewardedVideo")) {
			//Unityの場合
			SoundBGM[0].Pause ();

			LoadingPanel.SetActive (true);
			var options = new ShowOptions {
				resultCallback = HandleShowResult
			};
			Advertisement.Show ("rewardedVideo", options);
		} 

	}

	public void BtnQuit () {
		AdsConfPanel.SetActive (false);
	}


	/// <summary>
	/// Starts a harvest. The ad timer restarts at a random 120 to 240 seconds, and for 30 seconds
	/// up to 100 items spawn every 0.5 seconds. Update's HarvestTime branch undoes these settings
	/// when the time runs out. Every caller pauses the normal music before this plays the harvest
	/// music.
	/// </summary>
	void AdsFinished ()  {

		BtnAds.SetActive (false);

		SoundBGM [1].Play();
		LoadingPanel.SetActive (false);

		AdsFoodFlg = true;

		AdsFoodTime = UnityEngine.Random.Range (120f, 240f);

		HarvestTime = 30f;
		PopFoodMax = 100;
		FoodMaxTime = 0.5f;
		Anime04.GetComponent < Anime04Controller > ().AdsMode = true;
		LeafPar.SetActive(true);
	}

	/// <summary>
	/// Fills the upgrade panel, turning a cost line red when it exceeds the money or item 13 held.
	/// At level 10 the costs show as dashes, and GetLevelPrice and GetLevelBreath return 0 there,
	/// so those lines stay white.
	/// </summary>
	public void BtnLevelUp () {
		LevelUpPanel.SetActive (true);

		Text TitleText = GameObject.Find ("/Canvas/LevelUpPanel/Window/MsgTitle").GetComponent<Text> ();

		Text BtnText1 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel1/Text").GetComponent<Text> ();
		Text subText1 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel1/subText").GetComponent<Text> ();
		Text itemTitle1 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel1/itemTitle").GetComponent<Text> ();
		Text itemText1_1 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel1/itemText1").GetComponent<Text> ();
		Text itemText1_2 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel1/itemText2").GetComponent<Text> ();

		Text BtnText2 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel2/Text").GetComponent<Text> ();
		Text subText2 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel2/subText").GetComponent<Text> ();
		Text itemTitle2 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel2/itemTitle").GetComponent<Text> ();
		Text itemText2_1 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel2/itemText1").GetComponent<Text> ();
		Text itemText2_2 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel2/itemText2").GetComponent<Text> ();

		if( GetLevelPrice(1, FoodLevel1) > DataSto.money ) {
			itemText1_1.color = new Color (1f, 0f, 0f, 1f);
		} else {
			itemText1_1.color = new Color (1f, 1f, 1f, 1f);
		}

		if( GetLevelPrice(2, FoodLevel2) > DataSto.money ) {
			itemText2_1.color = new Color (1f, 0f, 0f, 1f);
		} else {
			itemText2_1.color = new Color (1f, 1f, 1f, 1f);
		}


		if( GetLevelBreath(1, FoodLevel1) > DataSto.ItemList[13] ) {
			itemText1_2.color = new Color (1f, 0f, 0f, 1f);
		} else {
			itemText1_2.color = new Color (1f, 1f, 1f, 1f);
		}

		if( GetLevelBreath(2, FoodLevel2) > DataSto.ItemList[13] ) {
			itemText2_2.color = new Color (1f, 0f, 0f, 1f);
		} else {
			itemText2_2.color = new Color (1f, 1f, 1f, 1f);
		}


		if (DataSto.language == "Japanese") {
			TitleText.text = "- 恵みの森の拡張 -";
			TitleText.fontSize = 36;

			subText1.text = "質の良い食料が収穫しやすくなる";
			itemTitle1.text = "必要な物：";
		
			subText2.text = "食料庫の容量が増加";
			itemTitle2.text = "必要な物：";


			BtnText1.fontSize = 32;
			if (FoodLevel1 < 10) {
				BtnText1.text =	"食料品質[Lv" + (FoodLevel1 + 1) + "]";

				itemText1_1.text = GetLevelPrice (1, FoodLevel1).ToString ("N0");
				itemText1_2.text = GetLevelBreath (1, FoodLevel1).ToString ("N0");
			} else {
				BtnText1.text = "食料品質[LvMax]";

				itemText1_1.text =	"----------";
				itemText1_2.text = "-----";
			}

			BtnText2.fontSize = 32;
			if (FoodLevel2 < 10) {
				BtnText2.text = "食料庫[Lv" + (FoodLevel2 + 1) + "]";

				itemText2_1.text = GetLevelPrice (2, FoodLevel2).ToString ("N0");
				itemText2_2.text = GetLevelBreath (2, FoodLevel2).ToString ("N0");
			} else {
				BtnText2.text =	"食料庫[LvMax]";

				itemText2_1.text = "----------";
				itemText2_2.text = "-----";
			}
		} else {
			TitleText.text = "- Extension of Forest -";
			TitleText.fontSize = 30;

			subText1.text = "Improve the quality of food.";
			itemTitle1.text = "Necessary : ";

			subText2.text = "Increase the capacity of the food pantry.";
			itemTitle2.text = "Necessary : ";

			BtnText1.fontSize = 26;
			if (FoodLevel1 < 10) {
				BtnText1.text = "Food quality[Lv" + (FoodLevel1 + 1) + "]";

				itemText1_1.text = GetLevelPrice (1, FoodLevel1).ToString ("N0");
				itemText1_2.text = GetLevelBreath (1, FoodLevel1).ToString ("N0");
			} else {
				BtnText1.text = "Food quality[LvMax]";

				itemText1_1.text = "----------";
				itemText1_2.text = "-----";
			}

			BtnText2.fontSize = 26;
			if (FoodLevel2 < 10) {
				BtnText2.text = "Food pantry[Lv" + (FoodLevel2 + 1) + "]";

				itemText2_1.text = GetLevelPrice (2, FoodLevel2).ToString ("N0");
				itemText2_2.text = GetLevelBreath (2, FoodLevel2).ToString ("N0");
			} else {
				BtnText2.text = "Food pantry[LvMax]";

				itemText2_1.text = "----------";
				itemText2_2.text = "-----";
			}
		}
	}

	public void BtnLevelUpClose () {
		LevelUpPanel.SetActive (false);
	}
	/// <summary>
	/// btnCase 1 is food quality and any other value is the pantry. The confirmation opens and
	/// levelUpCase is set only when the level is below 10 and both costs can be paid. Otherwise the
	/// tap does nothing and levelUpCase keeps its previous value.
	/// </summary>
	public void BtnLevelUpConf (int btnCase) {
		bool flg = false;

		if (btnCase == 1) {
			if (FoodLevel1 < 10 && GetLevelPrice (1, FoodLevel1) <= DataSto.money && GetLevelBreath (1, FoodLevel1) <= DataSto.ItemList[13]) {
				flg = true;
			}
		} else {
			if (FoodLevel2 < 10 && GetLevelPrice (2, FoodLevel2) <= DataSto.money && GetLevelBreath (2, FoodLevel2) <= DataSto.ItemList[13]) {
				flg = true;
			}
		}

		if (flg) {
			levelUpCase = btnCase;
			LevelUpConfPanel.SetActive (true);
			Text TitleText = GameObject.Find ("/Canvas/LevelUpConfPanel/Window/MsgTitle").GetComponent<Text> ();
			Text subText = GameObject.Find ("/Canvas/LevelUpConfPanel/Window/subText").GetComponent<Text> ();
			Text itemTitle = GameObject.Find ("/Canvas/LevelUpConfPanel/Window/itemTitle").GetComponent<Text> ();
			Text itemText1 = GameObject.Find ("/Canvas/LevelUpConfPanel/Window/itemText1").GetComponent<Text> ();
			Text itemText2 = GameObject.Find ("/Canvas/LevelUpConfPanel/Window/itemText2").GetComponent<Text> ();
			Text BtnOKText = GameObject.Find ("/Canvas/LevelUpConfPanel/Window/BtnOK/Text").GetComponent<Text> ();
			Text BtnNoText = GameObject.Find ("/Canvas/LevelUpConfPanel/Window/BtnNo/Text").GetComponent<Text> ();

			if (DataSto.language == "Japanese") {
				TitleText.fontSize = 36;
				if (btnCase == 1) {
					TitleText.text = "- 食料品質[Lv" + (FoodLevel1 + 1) + "] -";
					subText.text = "質の良い食料が収穫しやすくなる";

					itemText1.text = GetLevelPrice(1, FoodLevel1).ToString("N0");
					itemText2.text = GetLevelBreath(1, FoodLevel1).ToString("N0");
				} else {
					TitleText.text = "- 食料庫[Lv" + (FoodLevel2 + 1) + "] -";
					subText.text = "食料庫の容量が増加";

					itemText1.text = GetLevelPrice(2, FoodLevel2).ToString("N0");
					itemText2.text = GetLevelBreath(2, FoodLevel2).ToString("N0");
				}
				itemTitle.text = "必要な物：";
				BtnOKText.text = "レベルアップ";
				BtnNoText.text = "やめる";
			} else {
				TitleText.fontSize = 28;
				if (btnCase == 1) {
					TitleText.text = "- Food quality[Lv" + (FoodLevel1 + 1) + "] -";
					subText.text = "Improve the quality of food.";

					itemText1.text = GetLevelPrice(1, FoodLevel1).ToString("N0");
					itemText2.text = GetLevelBreath(1, FoodLevel1).ToString("N0");
				} else {
					TitleText.text = "- Food pantry[Lv" + (FoodLevel2 + 1) + "] -";
					subText.text = "Increase the capacity of the food pantry.";

					itemText1.text = GetLevelPrice(2, FoodLevel2).ToString("N0");
					itemText2.text = GetLevelBreath(2, FoodLevel2).ToString("N0");
				}
				itemTitle.text = "Necessary : ";
				BtnOKText.text = "LevelUp";
				BtnNoText.text = "Close";
			}
		}
	}

	/// <summary>
	/// Costs are read at the current level before it is raised, so going from pantry level 3 to 4
	/// costs 6000 money and 150 of item 13. Both rows are recoloured after either upgrade because
	/// they draw on the same money and item.
	/// </summary>
	public void BtnLevelUpAccept () {
		if (levelUpCase > 0) {
			int price = 0;
			Text itemText1_1 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel1/itemText1").GetComponent<Text> ();
			Text itemText1_2 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel1/itemText2").GetComponent<Text> ();
			Text itemText2_1 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel2/itemText1").GetComponent<Text> ();
			Text itemText2_2 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel2/itemText2").GetComponent<Text> ();
		
			switch (levelUpCase) {
			case 1:
				price = GetLevelPrice (1, FoodLevel1);

				DataSto.money -= price;
				DataSto.ItemList [13] -= GetLevelBreath (1, FoodLevel1);
				FoodLevel1++;
				// FoodCase must be rebuilt for the new level, or spawns keep the old odds until
				// the next Start.
				Food_Case ();
				ES3.Save<int>("money", DataSto.money);
				ES3.Save<List<int>>("ItemList", DataSto.ItemList);
				ES3.Save<int>("Food_Level1", FoodLevel1);

				Text BtnLevel1 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel1/Text").GetComponent<Text> ();

				if( GetLevelPrice(1, FoodLevel1) > DataSto.money ) {
					itemText1_1.color = new Color (1f, 0f, 0f, 1f);
				} else {
					itemText1_1.color = new Color (1f, 1f, 1f, 1f);
				}

				if( GetLevelBreath(1, FoodLevel1) > DataSto.ItemList[13] ) {
					itemText1_2.color = new Color (1f, 0f, 0f, 1f);
				} else {
					itemText1_2.color = new Color (1f, 1f, 1f, 1f);
				}

				if( GetLevelPrice(2, FoodLevel2) > DataSto.money ) {
					itemText2_1.color = new Color (1f, 0f, 0f, 1f);
				} else {
					itemText2_1.color = new Color (1f, 1f, 1f, 1f);
				}

				if( GetLevelBreath(2, FoodLevel2) > DataSto.ItemList[13] ) {
					itemText2_2.color = new Color (1f, 0f, 0f, 1f);
				} else {
					itemText2_2.color = new Color (1f, 1f, 1f, 1f);
				}

				if (DataSto.language == "Japanese") {
					if (FoodLevel1 < 10) {
						BtnLevel1.text = "食料品質[Lv" + (FoodLevel1 + 1) + "]";
					} else {
						BtnLevel1.text = "食料品質[LvMax]";
					}
				} else {
					if (FoodLevel1 < 10) {
						BtnLevel1.text = "Food quality[Lv" + (FoodLevel1 + 1) + "]";
					} else {
						BtnLevel1.text = "Food quality[LvMax]";
					}
				}

				if (FoodLevel1 < 10) {
					itemText1_1.text = GetLevelPrice (1, FoodLevel1).ToString ("N0");
					itemText1_2.text = GetLevelBreath (1, FoodLevel1).ToString ("N0");
				} else {
					itemText1_1.text =	"----------";
					itemText1_2.text = "-----";
				}
				break;

			case 2:
				price = GetLevelPrice (2, FoodLevel2);

				DataSto.money -= price;
				DataSto.ItemList [13] -= GetLevelBreath (2, FoodLevel2);
				FoodLevel2++;
				ES3.Save<int>("money", DataSto.money);
				ES3.Save<List<int>>("ItemList", DataSto.ItemList);
				ES3.Save<int>("Food_Level2", FoodLevel2);

				Image PantryImage;
				// The panel swaps assume the level rose by exactly one. Reaching 3 swaps panel 0
				// for 1, 4 swaps 1 for 2, 5 to 7 swap 2 for 3, and 8 or more swap 3 for 4.
				// Reaching 2 keeps panel 0.
				if( FoodLevel2 < 3 ) {
					PantryImage = GameObject.Find ("/Canvas/PantryPanel/BtnPantry1").GetComponent<Image> ();
				} else if( FoodLevel2 < 4 ) {
					PantryPanel [0].SetActive (false);
					PantryPanel [1].SetActive (true);
					PantryImage = GameObject.Find ("/Canvas/PantryPanel/BtnPantry2").GetComponent<Image> ();
				} else if( FoodLevel2 < 5 ) {
					PantryPanel [1].SetActive (false);
					PantryPanel [2].SetActive (true);
					PantryImage = GameObject.Find ("/Canvas/PantryPanel/BtnPantry3").GetComponent<Image> ();
				} else if (FoodLevel2 < 8) {
					PantryPanel [2].SetActive (false);
					PantryPanel [3].SetActive (true);
					PantryImage = GameObject.Find ("/Canvas/PantryPanel/BtnPantry4").GetComponent<Image> ();
				} else {
					PantryPanel [3].SetActive (false);
					PantryPanel [4].SetActive (true);
					PantryImage = GameObject.Find ("/Canvas/PantryPanel/BtnPantry5").GetComponent<Image> ();
				}
				if (PantryFood > 0 || FoodLevel2 > 7) {
					PantryImage.sprite = Resources.Load<Sprite>("Form/Pantry" + FoodLevel2 + "A");
				} else {
					PantryImage.sprite = Resources.Load<Sprite>("Form/Pantry" + FoodLevel2 + "B");
				}

				Text PantryText = GameObject.Find ("/Canvas/PantryPanel/Text").GetComponent<Text> ();
				PantryText.text = PantryFood.ToString () + " / " + GetPantryMax().ToString ();

				Text BtnLevel2 = GameObject.Find ("/Canvas/LevelUpPanel/Window/BtnLevel2/Text").GetComponent<Text> ();

				if( GetLevelPrice(1, FoodLevel1) > DataSto.money ) {
					itemText1_1.color = new Color (1f, 0f, 0f, 1f);
				} else {
					itemText1_1.color = new Color (1f, 1f, 1f, 1f);
				}

				if( GetLevelBreath(1, FoodLevel1) > DataSto.ItemList[13] ) {
					itemText1_2.color = new Color (1f, 0f, 0f, 1f);
				} else {
					itemText1_2.color = new Color (1f, 1f, 1f, 1f);
				}

				if( GetLevelPrice(2, FoodLevel2) > DataSto.money ) {
					itemText2_1.color = new Color (1f, 0f, 0f, 1f);
				} else {
					itemText2_1.color = new Color (1f, 1f, 1f, 1f);
				}

				if( GetLevelBreath(2, FoodLevel2) > DataSto.ItemList[13] ) {
					itemText2_2.color = new Color (1f, 0f, 0f, 1f);
				} else {
					itemText2_2.color = new Color (1f, 1f, 1f, 1f);
				}

				if (DataSto.language == "Japanese") {
					if (FoodLevel2 < 10) {
						BtnLevel2.text = "食料庫[Lv" + (FoodLevel2 + 1) + "]";
					} else {
						BtnLevel2.text = "食料庫[LvMax]";
					}
				} else {
					if (FoodLevel2 < 10) {
						BtnLevel2.text = "Food pantry[Lv" + (FoodLevel2 + 1) + "]";
					} else {
						BtnLevel2.text = "Food pantry[LvMax]";
					}
				}

				if (FoodLevel2 < 10) {
					itemText2_1.text = GetLevelPrice(2, FoodLevel2).ToString("N0");
					itemText2_2.text = GetLevelBreath(2, FoodLevel2).ToString("N0");
				} else {
					itemText2_1.text = "----------";
					itemText2_2.text = "-----";
				}
				break;

			default:
				break;
			}

			SoundBGM[3].PlayOneShot (SoundBGM[3].clip);
			RectTransform MoneyRect = GameObject.Find ("/Canvas/StatePanel/MoneyPanel").GetComponent<RectTransform> ();
			GameObject MoneyPopIns = Instantiate (PopAddText, this.transform.position, this.transform.rotation);
			MoneyPopIns.transform.SetParent(MoneyRect.transform, false);
			// The popup shows the money spent as a negative number. It reads 0 if levelUpCase held
			// neither 1 nor 2.
			MoneyPopIns.GetComponent<AddTextCntroller> ().AddPoint = (price * -1).ToString("N0");

			Text text1 = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text> ();
			Text BreathText = GameObject.Find("/Canvas/BreathPanel/Text").GetComponent<Text> ();
			text1.text = DataSto.money.ToString("N0"); 
			BreathText.text = DataSto.ItemList[13].ToString();

			LevelUpConfPanel.SetActive (false);
		}
	}

	public void BtnLevelUpConfClose () {
		LevelUpConfPanel.SetActive (false);
	}

	public void BtnPopFood (int FoodNo) {
		// Food 13 adds one of item 13, capped at 99,999, instead of food.
		if (FoodNo == 13) {
			DataSto.ItemList [13]++;
			if (DataSto.ItemList [13] > 99999) {
				DataSto.ItemList [13] = 99999;
			}
			ES3.Save<List<int>>("ItemList", DataSto.ItemList);

			RectTransform BreathRect = GameObject.Find ("/Canvas/BreathPanel/Text").GetComponent<RectTransform> ();
			GameObject BreathIns = Instantiate (PopAddText, this.transform.position, this.transform.rotation);
			BreathIns.transform.SetParent (BreathRect.transform, false);
			BreathIns.GetComponent<AddTextCntroller> ().AddPoint = "1";

			//表示更新
			Text BreathText = GameObject.Find ("/Canvas/BreathPanel/Text").GetComponent<Text> ();
			BreathText.text = DataSto.ItemList [13].ToString ();

			// Counted as picked up too, so a breath taken is not banked again as 100 food.
			PopFoodCnt2 += GetFood (FoodNo);
		} else {
			// Other foods add their GetFood value to DataSto.food, capped at 9,999,999, and save
			// it.
			DataSto.food = DataSto.food + GetFood (FoodNo);
			if (DataSto.food > 9999999) {
				DataSto.food = 9999999;
			}
			ES3.Save<int>("food", DataSto.food);

			GameObject FoodPopIns = Instantiate (PopAddText, this.transform.position, this.transform.rotation);
			FoodPopIns.transform.SetParent (StateFoodRect.transform, false);
			FoodPopIns.GetComponent<AddTextCntroller> ().AddPoint = GetFood (FoodNo).ToString ();

			//textに表示
			Text text2 = GameObject.Find ("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text> ();
			text2.text = DataSto.food.ToString ();

			PopFoodCnt2 += GetFood (FoodNo);

			PopFoodCnt = GameObject.Find ("/Canvas/PopFoodPanel").transform.childCount;
		}
		//タップ効果音
		SoundBGM[2].PlayOneShot (SoundBGM[2].clip);
	}

	public void BtnHelpOpen () {
		HelpPanel.SetActive (true);

		Text TitleText = GameObject.Find ("/Canvas/HelpPanel/Window/MsgTitle").GetComponent<Text> ();
		Text HelpText = GameObject.Find ("/Canvas/HelpPanel/Window/InfoText/Text").GetComponent<Text> ();

		if( DataSto.language == "Japanese" ) {
			TitleText.text = "- ヘルプ -";
			HelpText.text = "恵みの森画面ではクエスト実行に必要な食料を拾う事ができます。\n";
			HelpText.text += "ゲームを閉じている間でも森の妖精さんが食料庫に食料を備蓄してくれます。定期的に食料庫から食料を回収してください。";
		} else {
			TitleText.text = "- Help -";
			HelpText.text = "On the forest of grace screen you can pick up the food you need for running the quest.\n";
			HelpText.text += "Even while closing the game, Forest Fairy stocks food in the food pantry. Please collect food from the food pantry on a regular basis.";
		}
	}
	public void BtnHelpClose () {
		HelpPanel.SetActive (false);
	}

	/// <summary>
	/// Rolls 0 to 999. A roll of 0 gives food 13, a 1 in 1000 chance. Otherwise the roll is
	/// compared against the running sums of FoodCase, and anything past the last sum gives food 1.
	/// At level 3 the weights 250, 100 and 50 make rolls 1 to 249 food 2, 250 to 349 food 3, 350 to
	/// 399 food 4, and 400 to 999 food 1.
	/// </summary>
	int GetFoodCase () {
		int FoodNo = 1;
		int Probability = UnityEngine.Random.Range (0, 1000);

		if (Probability == 0) {
			FoodNo = 13;
		} else if (FoodCase [0] > Probability) {
			FoodNo = 2;
		} else if (FoodCase [0] + FoodCase [1] > Probability) {
			FoodNo = 3;
		} else if (FoodCase [0] + FoodCase [1] + FoodCase [2] > Probability) {
			FoodNo = 4;
		} else if (FoodCase [0] + FoodCase [1] + FoodCase [2] + FoodCase [3] > Probability) {
			FoodNo = 5;
		} else if (FoodCase [0] + FoodCase [1] + FoodCase [2] + FoodCase [3] + FoodCase [4] > Probability) {
			FoodNo = 6;
		} else if (FoodCase [0] + FoodCase [1] + FoodCase [2] + FoodCase [3] + FoodCase [4] + FoodCase [5] > Probability) {
			FoodNo = 7;
		} 
		return FoodNo;
	}

	/// <summary>
	/// Sets the six weights for FoodLevel1, and levels outside 2 to 10 use the level 1 table. No
	/// table sums past 1000. At level 10 the sum is exactly 1000, so food 1 no longer appears.
	/// </summary>
	void Food_Case () {
		switch (FoodLevel1) { 
		case 2:
			FoodCase [0] = 200;
			FoodCase [1] = 50; 
			FoodCase [2] = 0;
			FoodCase [3] = 0; 
			FoodCase [4] = 0;
			FoodCase [5] = 0; 
			break;

		case 3:
			FoodCase [0] = 250;
			FoodCase [1] = 100; 
			FoodCase [2] = 50;
			FoodCase [3] = 0; 
			FoodCase [4] = 0;
			FoodCase [5] = 0; 
			break;

		case 4:
			FoodCase [0] = 250;
			FoodCase [1] = 150; 
			FoodCase [2] = 100;
			FoodCase [3] = 0; 
			FoodCase [4] = 0;
			FoodCase [5] = 0; 
			break;

		case 5:
			FoodCase [0] = 250;
			FoodCase [1] = 200; 
			FoodCase [2] = 150;
			FoodCase [3] = 50; 
			FoodCase [4] = 0;
			FoodCase [5] = 0; 
			break;

		case 6:
			FoodCase [0] = 200;
			FoodCase [1] = 250; 
			FoodCase [2] = 200;
			FoodCase [3] = 100; 
			FoodCase [4] = 0;
			FoodCase [5] = 0; 
			break;

		case 7:
			FoodCase [0] = 200;
			FoodCase [1] = 200; 
			FoodCase [2] = 250;
			FoodCase [3] = 150; 
			FoodCase [4] = 20;
			FoodCase [5] = 0; 
			break;

		case 8:
			FoodCase [0] = 150;
			FoodCase [1] = 200; 
			FoodCase [2] = 250;
			FoodCase [3] = 200; 
			FoodCase [4] = 50;
			FoodCase [5] = 0; 
			break;

		case 9:
			FoodCase [0] = 150;
			FoodCase [1] = 200; 
			FoodCase [2] = 300;
			FoodCase [3] = 200; 
			FoodCase [4] = 60;
			FoodCase [5] = 20; 
			break;

		case 10:
			FoodCase [0] = 100;
			FoodCase [1] = 200; 
			FoodCase [2] = 300;
			FoodCase [3] = 250; 
			FoodCase [4] = 100;
			FoodCase [5] = 50; 
			break;


		default:
			FoodCase [0] = 100;
			FoodCase [1] = 0; 
			FoodCase [2] = 0;
			FoodCase [3] = 0; 
			FoodCase [4] = 0;
			FoodCase [5] = 0; 
			break;
		}
	}

	/// <summary>
	/// Pantry capacity for FoodLevel2, from 100 at level 1 to 50,000 at level 10. Any other level
	/// gives 0, which would make Start clamp the pantry to empty.
	/// </summary>
	int GetPantryMax () {
		int PantryMax = 0;
		switch (FoodLevel2) { 
		case 1:
			PantryMax = 100;
			break;
		case 2:
			PantryMax = 500;
			break;
		case 3:
			PantryMax = 1000;
			break;
		case 4:
			PantryMax = 3000;
			break;
		case 5:
			PantryMax = 5000;
			break;
		case 6:
			PantryMax = 7500;
			break;
		case 7:
			PantryMax = 10000;
			break;
		case 8:
			PantryMax = 20000;
			break;
		case 9:
			PantryMax = 30000;
			break;
		case 10:
			PantryMax = 50000;
			break;

		default:
			PantryMax = 0;
			break;
		}
		return PantryMax;
	}

	/// <summary>
	/// Food value of each food number. Numbers 8 to 12, and any other unlisted number, give 0.
	/// </summary>
	int GetFood (int FoodNo) {
		int FoodPoint = 0;
		switch (FoodNo) { 
		case 1:
			FoodPoint = 1;
			break;
		case 2:
			FoodPoint = 2;
			break;
		case 3:
			FoodPoint = 3;
			break;
		case 4:
			FoodPoint = 5;
			break;
		case 5:
			FoodPoint = 10;
			break;
		case 6:
			FoodPoint = 30;
			break;
		case 7:
			FoodPoint = 50;
			break;
		case 13:
			FoodPoint = 100;
			break;
		}
		return FoodPoint;
	}

	/// <summary>
	/// Unity Ads result. A finished video starts the harvest at once, while a skipped or failed one
	/// restores the music and hides the loading panel.
	/// </summary>
	void HandleShowResult (ShowResult result)  {

		switch (result) {
		case ShowResult.Finished:
			AdsFinished();
			break;
		case ShowResult.Skipped:
		case ShowResult.Failed:
			SoundBGM [0].Play ();
			LoadingPanel.SetActive (false);
			break;
		}
	}

	/// <summary>
	/// Money cost of the next upgrade from the given level. no 1 is food quality and any other no
	/// is the pantry. Level 10 and unlisted levels cost 0.
	/// </summary>
	int GetLevelPrice(int no, int level) {
		int price;
		if (no == 1) {
			switch (level) { 
			case 1:
				price = 300;
				break;
			case 2:
				price = 1000;
				break;
			case 3:
				price = 5000;
				break;
			case 4:
				price = 20000;
				break;
			case 5:
				price = 50000;
				break;
			case 6:
				price = 100000;
				break;
			case 7:
				price = 500000;
				break;
			case 8:
				price = 1000000;
				break;
			case 9:
				price = 3000000;
				break;
			default:
				price = 0;
				break;
			}
		} else {
			switch (level) { 
			case 1:
				price = 500;
				break;
			case 2:
				price = 2000;
				break;
			case 3:
				price = 6000;
				break;
			case 4:
				price = 20000;
				break;
			case 5:
				price = 50000;
				break;
			case 6:
				price = 150000;
				break;
			case 7:
				price = 350000;
				break;
			case 8:
				price = 800000;
				break;
			case 9:
				price = 1600000;
				break;
			default:
				price = 0;
				break;
			}
		}
		return price;
	}

	/// <summary>
	/// Item 13 cost of the next upgrade, laid out like GetLevelPrice. At each level the pantry
	/// costs three times the quality cost, for example 30 against 10 at level 1.
	/// </summary>
	int GetLevelBreath(int no, int level) {
		int price;
		if (no == 1) {
			switch (level) { 
			case 1:
				price = 10;
				break;
			case 2:
				price = 30;
				break;
			case 3:
				price = 50;
				break;
			case 4:
				price = 80;
				break;
			case 5:
				price = 100;
				break;
			case 6:
				price = 150;
				break;
			case 7:
				price = 200;
				break;
			case 8:
				price = 300;
				break;
			case 9:
				price = 500;
				break;
			default:
				price = 0;
				break;
			}
		} else {
			switch (level) { 
			case 1:
				price = 30;
				break;
			case 2:
				price = 90;
				break;
			case 3:
				price = 150;
				break;
			case 4:
				price = 240;
				break;
			case 5:
				price = 300;
				break;
			case 6:
				price = 450;
				break;
			case 7:
				price = 600;
				break;
			case 8:
				price = 900;
				break;
			case 9:
				price = 1500;
				break;
			default:
				price = 0;
				break;
			}
		}
		return price;
	}
}
