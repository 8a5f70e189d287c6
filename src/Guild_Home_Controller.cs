/*
 * Runs the guild home screen: Start reads the shared DataStorage object to fill the status bar,
 * localise labels, pick random background characters and unlock facility buttons, then queues any
 * pending notices through MaidJudgment. Update polls a PlayerPrefs timestamp and shows the
 * treasure-box button 30 minutes after the last claim, once a rewarded ad is available or at once
 * when ads are cancelled. Maio or Unity Ads playback, or a direct call when ads are cancelled,
 * ends in AdsFinished. AdsFinished grants an item, food and mana, saves them with ES3 and restarts
 * the timer. Maio callbacks only set maioState, and Update does the follow-up work on a later
 * frame.
 */
using System; // DateTime用
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

// ギルドホーム画面制御クラス
public class Guild_Home_Controller : MonoBehaviour {

	// キャラクター欄
	public GameObject[] charaList;

	// 移動ボタン欄
	public GameObject[] moveBtnList;

	// 一日の終わり確認パネル
	public GameObject EndConfPanel;

	// 広告確認パネル
	public GameObject AdsConfPanel;

	// 広告確認終了パネル
	public GameObject AdsEndPanel;

	// ローディング中パネル
	public GameObject LoadingPanel;

	// 冒険メイドパネル
	public GameObject MaidPanel;

	// ギルド情報パネル
	public GameObject GuildInfoPanel;

	// アイテムリストパネル
	public GameObject ItemList;

	// アイテムノード
	public RectTransform ItemNode;

	// 増加テキストオブジェクト
	public GameObject PopAddText;

	// ヘルプパネル
	public GameObject HelpPanel;

	// ------------------  以下 private  ------------------
	
	// データストレージ
	private DataStorage DataSto;

	// Maioコントロール
	private MaioController MaioCon;
    
	// 音データ
	private AudioSource[] SoundBGM;

	// チェックタイム
	private int timeCheck;

	// ボーナスフラグ
	private bool bonusFlg;

	// 現在日時
	private DateTime TimeNow;

	// ボーナス日時
	private DateTime TimeBonus;

    // Maio状態管理用（0が正常）
    private int maioState;

	// 1日の食料
	private int food_cost;

	// -------------- Unityイベント --------------

    // Awake
    void Awake() {
		// 音源取得
        SoundBGM = GetComponents<AudioSource>();

		// データストレージ取得
		DataSto = GameObject.Find ("DataStorage").GetComponent<DataStorage>();

		// Maio取得
		MaioCon = GetComponent<MaioController>();

		// ボーナスフラグ初期化
		bonusFlg = true;
    
		// チェック初期化
		timeCheck = 0;
	}

	// Use this for initialization
	void Start () {

        // 0 means no maio ad is pending. BtnWatch sets 1 while an ad plays, and the handlers set
        // 2 for a completed view, which Update consumes, or -1 for a skipped or failed one.
        maioState = 0;
        // Maio handlers are hooked up and the SDK started only while ads are active. OnDestroy
        // unhooks them either way, and removing a handler that was never added is harmless for a
        // C# event.
        if (DataSto.AdsCancel <= 0)
        {
            // 広告終了時に実施を登録
            Maio.OnFinishedAd += HandleOnFinishedAd;
            // 広告失敗時に実施を登録
            Maio.OnFailed += HandleOnFailed;
            // テストモードの処理
            if (MaioCon.Maio_TestMode())
            {
                // Test mode is switched on before Maio.Start, so it is in force from
                // initialisation.
                Maio.SetAdTestMode(true);
            }
            // 初期化処理 MediaIDを指定
            Maio.Start(MaioCon.Maio_MediaID());
        }

		//音量設定
		SoundBGM [0].volume = DataSto.sound_volume;
		// At least two AudioSource components are required on this object. Index 0 is the
		// background music that is paused and resumed around ads, and index 1 is played through
		// PlayOneShot for reward and notice sounds.
		SoundBGM [1].volume = DataSto.sound_volume;

		// BGM再生
		SoundBGM [0].Play();

		// 広告がない場合ボーナスボタンを消す
		if (DataSto.AdsCancel > 0) {
			// With no ads, the button panel is re-anchored to span the full width and the bottom
			// 11% of the canvas.
			RectTransform t1 = GameObject.Find ("/Canvas/BtnPanel").GetComponent<RectTransform> ();
			t1.anchorMin = new Vector2 (0f, 0f);
			t1.anchorMax = new Vector2 (1f, 0.11f);
		}

		// 情報取得
		Text MoneyText = GameObject.Find ("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text> ();
		Text FoodText = GameObject.Find ("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text> ();
		Text ManaText = GameObject.Find ("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text> ();
		Text WaitText = GameObject.Find ("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text> ();
		Text CostText = GameObject.Find ("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text> ();
		MoneyText.text = DataSto.money.ToString ("N0");
		FoodText.text = DataSto.food.ToString ();
		ManaText.text = DataSto.mana.ToString ();
		// The wait count is shown against the total member count, for example "2 / 5" for two
		// waiting members out of five.
		WaitText.text = DataSto.GetWaitMember ().ToString () + " / " + DataSto.Guild_Member_ID.Count.ToString ();
		CostText.text = DataSto.GetQuestTotalFood ().ToString ();

		// キャラクター初期化
		charaList [0].SetActive (false);
		// Together with the line above, all eleven character slots start hidden, so only the draws
		// below decide which ones appear.
		charaList [1].SetActive (false);
		charaList [2].SetActive (false);
		charaList [3].SetActive (false);
		charaList [4].SetActive (false);
		charaList [5].SetActive (false);
		charaList [6].SetActive (false);
		charaList [7].SetActive (false);
		charaList [8].SetActive (false);
		charaList [9].SetActive (false);
		charaList [10].SetActive (false);

		// ランダムキャラ表示
		int rand = UnityEngine.Random.Range (0, 100);
		// Range(0, 100) yields 0 to 99, so slots 1, 2, 3 and 4 each get a 1% chance and slot 0
		// gets the remaining 96%. Exactly one of these five slots is shown.
		if (rand < 1) {
			charaList [1].SetActive (true);
		} else if (rand < 2) {
			charaList [2].SetActive (true);
		} else if (rand < 3) {
			charaList [3].SetActive (true);
		} else if (rand < 4) {
			charaList [4].SetActive (true);
		} else {
			charaList [0].SetActive (true);
		}
		// The second draw is independent: slot 6 and slot 7 get 1% each and slot 5 gets 98%, so
		// one of these three is always shown.
		rand = UnityEngine.Random.Range (0, 100);
		if (rand < 1) {
			charaList [6].SetActive (true);
		} else if (rand < 2) {
			charaList [7].SetActive (true);
		} else {
			charaList [5].SetActive (true);
		}
		// Slots 8, 9 and 10 are optional extras. Each takes its own 2% roll and is only eligible
		// once its progress condition is met, so none, some or all of them can appear.
		if (DataSto.Total_Day > 0) {
			rand = UnityEngine.Random.Range (0, 100);
			if (rand < 2) {
				charaList [8].SetActive (true);
			}
		}
		if (DataSto.QuestBossMax >= 3) {
			rand = UnityEngine.Random.Range (0, 100);
			if (rand < 2) {
				charaList [9].SetActive (true);
			}
		}
		if (DataSto.GuildShopLevel > 0) {
			rand = UnityEngine.Random.Range (0, 100);
			if (rand < 2) {
				charaList [10].SetActive (true);
			}
		}

		// 文字列取得
		Text PlaceText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text> ();
		Text ForestText = GameObject.Find("/Canvas/BtnForest/Text").GetComponent<Text> ();
		Text MineText = GameObject.Find("/Canvas/BtnMine/Text").GetComponent<Text> ();
		Text MemberText = GameObject.Find("/Canvas/BtnMember/Text").GetComponent<Text> ();
		Text ItemListText = GameObject.Find("/Canvas/BtnItemList/Text").GetComponent<Text> ();
		Text InfoText = GameObject.Find("/Canvas/BtnGuildInfo/Text").GetComponent<Text> ();
		Text TrainText = GameObject.Find("/Canvas/BtnTraining/Text").GetComponent<Text> ();
		Text LuckyText = GameObject.Find("/Canvas/BtnLucky/Text").GetComponent<Text> ();
		Text DayEndText = GameObject.Find("/Canvas/BtnDayEnd/Text").GetComponent<Text> ();
		// Any language value other than exactly "Japanese" falls through to the English texts. The
		// same pattern is used throughout this class.
		if (DataSto.language == "Japanese") {
			PlaceText.text = "ギルドホーム";
			ForestText.text = "恵みの森";
			MineText.text = "モエレ鉱山";
			MemberText.text = "ギルド宿舎";
			MemberText.fontSize = 24;
			ItemListText.text = "アイテム倉庫";
			InfoText.text = "ギルド情報";
			TrainText.text = "訓練部屋";
			LuckyText.text = "謎の像";
			DayEndText.text = "一日の\n終わり";
		} else {
			PlaceText.text = "Guild home";
			ForestText.text = "Forest";
			MineText.text = "Mine";
			MemberText.text = "Guild dormitory";
			MemberText.fontSize = 22;
			ItemListText.text = "Item list";
			InfoText.text = "Guild info";
			TrainText.text = "Training room";
			LuckyText.text = "Mysterious statue";
			DayEndText.text = "End of\nthe day";
		}

		// 各施設選択ボタン表示制御
		moveBtnList [0].SetActive (false);
		// Slot 0 is the treasure-box button and is left hidden here for Update and AdsFinished to
		// manage. Slots 1 to 5 are revealed by the progress checks below. Day 1 leaves slot 1
		// hidden, because the check is Total_Day > 1.
		moveBtnList [1].SetActive (false);
		moveBtnList [2].SetActive (false);
		moveBtnList [3].SetActive (false);
		moveBtnList [4].SetActive (false);
		moveBtnList [5].SetActive (false);
		if (DataSto.Total_Day > 1) {
			moveBtnList [1].SetActive (true);
		}
		if (DataSto.QuestBossMax >= 3) {
			moveBtnList [2].SetActive (true);
		}
		if (DataSto.TrainingRoom > 0) {
			moveBtnList [3].SetActive (true);
		}
		if (DataSto.LuckyStatue > 0) {
			moveBtnList [4].SetActive (true);
		}
		if (DataSto.GuildShopLevel > 0) {
			moveBtnList [5].SetActive (true);
		}

		// 宝開封ボタンフラグ初期化
		TimeNow = DateTime.Now;
		// The last claim time is kept as a DateTime.ToBinary value written out as a string. On the
		// first visit it is seeded with the current time, so the first box also waits the full 30
		// minutes.
		string tmbd = PlayerPrefs.GetString ("BonusDate_Home", string.Empty);
		if (tmbd == string.Empty) {
			tmbd = TimeNow.ToBinary ().ToString ();
			PlayerPrefs.SetString ("BonusDate_Home", tmbd);
		}
		// Convert.ToInt64 throws if the stored string is not an integer. Only the ToBinary writes
		// in Start and AdsFinished set this key.
		TimeBonus = DateTime.FromBinary (Convert.ToInt64 (tmbd));
		EndConfPanel.SetActive (false);
		AdsConfPanel.SetActive (false);
		AdsEndPanel.SetActive (false);
		LoadingPanel.SetActive (false);
		MaidPanel.SetActive (false);
		GuildInfoPanel.SetActive (false);
		ItemList.SetActive (false);
		HelpPanel.SetActive (false);
		// "[Home]" in HelpFlg marks the help as unseen. The token is removed and saved before the
		// panel opens, so the automatic help appears only once.
		if (DataSto.HelpFlg.IndexOf ("[Home]") >= 0) {
			DataSto.HelpFlg = DataSto.HelpFlg.Replace ("[Home]", string.Empty);
			ES3.Save<string>("HelpFlg", DataSto.HelpFlg);
			BtnHelpOpen();
		}

		// 1日の食料取得
		food_cost = 0;

		// メイド判定
		MaidJudgment ();
	}

	// Update is called once per frame
	void Update () {

		// 宝開封
		if (bonusFlg == true) {
			// Whole minutes since the last claim are recomputed every frame while waiting. For
			// example, a claim at 10:00 checked at 10:31:40 gives TotalMinutes 31.6, which is cast
			// to 31, so the box unlocks.
			TimeNow = DateTime.Now;
			TimeSpan diff = TimeNow - TimeBonus;
			int tmpDiff = (int)diff.TotalMinutes;
			// timeCheck holds the last minute value handled, so the work below runs once per
			// minute change. Once 30 minutes pass with no ad ready, timeCheck is no longer
			// updated, so the readiness check repeats every frame until an ad can be shown.
			if (tmpDiff != timeCheck) {
				if (tmpDiff >= 30) {
					if (DataSto.AdsCancel > 0) {
						moveBtnList [0].SetActive (true);
						bonusFlg = false;
					} else {
						// The button appears when either ad network has a video ready. Clearing
						// bonusFlg stops the polling until AdsFinished sets it again.
						if (Advertisement.IsReady ("rewardedVideo") || true == Maio.CanShow(MaioCon.ZONE_ID)) {
							moveBtnList [0].SetActive (true);
							bonusFlg = false;
						}
					}
				} else {
					timeCheck = tmpDiff;
					moveBtnList [0].SetActive (false);
					// A negative difference means the clock is now earlier than the stored claim
					// time. The countdown then restarts from now, in memory only, because
					// PlayerPrefs is not rewritten here.
					if (tmpDiff < 0) {
						timeCheck = 0;
						TimeBonus = TimeNow;
					}
				}
			}
		}

        // maioは広告をカウントすると報酬を付与する処理
        if (maioState > 0 && maioState > 1) {
            // A value of 2 means a Maio ad was watched to the end. It is reset first so the reward
            // is granted once, and AdsFinished also resumes the music and hides the loading panel.
            maioState = 0;
            AdsFinished();
        } else if (maioState < 0) {
            // A skipped or failed ad grants nothing; only what BtnWatch set up is undone.
            maioState = 0;
            SoundBGM [0].Play ();
            LoadingPanel.SetActive(false);
        }
    }

    // Maio動画広告終了時ハンドラ
    public void HandleOnFinishedAd(string zoneId, int playtime, bool skipped, string rewardParam) {
        // Only a non-skipped finish is rewarded. This handler only records the result, and Update
        // acts on it on the next frame.
        if (skipped != true) {
            maioState = 2;
        } else {
            maioState = -1;
        }
    }

    // Maio動画広告失敗時ハンドラ
    public void HandleOnFailed(string zoneId, Maio.FailReason reason) {
        // A failure grants nothing, as a skip does.
        maioState = -1;
    }

	// ポーズ時
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) { // ポーズした
			// Flushes PlayerPrefs, including the claim timestamp, whenever the app is sent to the
			// background.
			PlayerPrefs.Save ();
		}
	}

	// 終了時
	void OnDestroy () {
		// セーブしていなかった情報を保存する
		PlayerPrefs.Save ();
        // 念のために、広告終了時の実施を解除する
        Maio.OnFinishedAd -= HandleOnFinishedAd;
        // 念のために、広告失敗時の実施を解除する
        Maio.OnFailed -= HandleOnFailed;
	}

	// -------------- ボタン制御 --------------

	// 日数を終える確認制御
	public void BtnEndConf() {
		// food_cost is refreshed here from the current quest needs. BtnEndConfYes compares against
		// this stored value, so this method must run first.
		EndConfPanel.SetActive (true);
		Text MsgText = GameObject.Find ("/Canvas/EndConfPanel/Window/MsgText").GetComponent<Text> ();
		Text FoodText = GameObject.Find ("/Canvas/EndConfPanel/Window/FoodText").GetComponent<Text> ();
		Text YesText = GameObject.Find ("/Canvas/EndConfPanel/Window/BtnYes/Text").GetComponent<Text> ();
		Text NoText = GameObject.Find ("/Canvas/EndConfPanel/Window/BtnNo/Text").GetComponent<Text> ();
		food_cost = DataSto.GetQuestTotalFood ();
		// In the shortage branch the required amount is shown in red and the No button reads
		// Close. The Yes text is not set in that branch.
		if (DataSto.food < food_cost) {
			if (DataSto.language == "Japanese") {
				MsgText.text = "クエストに必要な\n食料が足りません。";
				FoodText.text = "必要な食料：" + food_cost.ToString ();
				NoText.text = "とじる";
			} else {
				MsgText.text = "There is not enough\nfood required for the quest.";
				FoodText.text = "Required food : " + food_cost.ToString ();
				NoText.text = "Close";
			}
			FoodText.color = new Color (1f, 0f, 0f, 1f);
		} else {
			if (DataSto.language == "Japanese") {
				MsgText.text = "一日を終えますか？";
				FoodText.text = "必要な食料：" + food_cost.ToString ();
				YesText.text = "はい";
				NoText.text = "いいえ";
			} else {
				MsgText.text = "Do you want to finish the day?";
				FoodText.text = "Required food : " + food_cost.ToString ();
				YesText.text = "Yes";
				NoText.text = "No";
			}
			FoodText.color = new Color (1f, 1f, 1f, 1f);
		}
	}
	// 日数を終える確認はい制御
	public void BtnEndConfYes() {
		// The food check is repeated, so pressing Yes while food is short does nothing and leaves
		// the panel open.
		if (DataSto.food >= food_cost) {
			GameObject FoodPanel = GameObject.Find ("/Canvas/StatePanel/FoodPanel");
			GameObject tmpAddText = Instantiate (PopAddText, transform.position, transform.rotation);
			tmpAddText.transform.SetParent(FoodPanel.transform, false);
			tmpAddText.GetComponent<AddTextCntroller> ().AddPoint = "-" + food_cost.ToString ();
			Text FoodText = GameObject.Find ("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text> ();
			// Only the displayed number drops by food_cost here. DataSto.food itself is not
			// changed in this method.
			FoodText.text = (DataSto.food - food_cost).ToString ();
		
			// 日を終える
			ButtonController BtnCon = GameObject.Find ("Canvas/BtnPanel").GetComponent<ButtonController> ();
			// Ending the day is delegated to the ButtonController on the button panel. That
			// component must exist at "Canvas/BtnPanel".
			BtnCon.BtnDayEnd ();
		}
	}
	// 日数を終える確認いいえ制御
	public void BtnEndConfNo() {
		EndConfPanel.SetActive (false);
	}

	// 謎の宝箱
	public void BtnBonus() {
		// With ads cancelled the reward is granted at once, without the confirmation panel.
		if (DataSto.AdsCancel > 0) {
			AdsFinished ();
		} else {
			AdsConfPanel.SetActive (true);
			Text MsgTitle = GameObject.Find ("/Canvas/AdsConfPanel/Window/MsgTitle").GetComponent<Text> ();
			Text MsgText = GameObject.Find ("/Canvas/AdsConfPanel/Window/MsgText").GetComponent<Text> ();
			Text WatchText = GameObject.Find ("/Canvas/AdsConfPanel/Window/BtnWatch/Text").GetComponent<Text> ();
			Text QuitText = GameObject.Find ("/Canvas/AdsConfPanel/Window/BtnQuit/Text").GetComponent<Text> ();
			if (DataSto.language == "Japanese") {
				MsgTitle.text = "- 謎の宝箱 -";
				MsgText.text = "短い動画広告を視聴すると、\n魔石とアイテムがもらえます。";
				MsgText.fontSize = 26;
				WatchText.text = "視聴する";
				QuitText.text = "しない";
			} else {
				MsgTitle.text = "- Treasure Box -";
				MsgText.text = "When you watch a short video ad,\nyou will receive a manastone and items.";
				MsgText.fontSize = 22;
				WatchText.text = "Watch";
				QuitText.text = "Quit";
			}
		}
	}
	// 広告視聴はい制御
	public void BtnWatch() {
		AdsConfPanel.SetActive (false);
        // Maio is preferred when it can show. Unity Ads is the fallback, and if neither is ready
        // the panel simply closes with no ad and no reward.
        if (Maio.CanShow(MaioCon.ZONE_ID) == true)
        {
            SoundBGM[0].Pause();
            LoadingPanel.SetActive(true);
        
            // Maio広告を再生
            maioState = 1;
            // maioState 1 marks a Maio ad in progress. The Maio handlers later replace it with 2
            // or -1, and Update acts on that.
            Maio.Show(MaioCon.ZONE_ID);
        }
        else if (Advertisement.IsReady("rewardedVideo"))
        {
            SoundBGM[0].Pause();
            LoadingPanel.SetActive(true);

            // Unity広告を再生
            var options = new ShowOptions { resultCallback = HandleShowResult };
            // Unity Ads reports the outcome through HandleShowResult rather than through
            // maioState.
            Advertisement.Show("rewardedVideo", options);
        }
    }
	// 広告視聴いいえ制御
	public void BtnQuit() {
		AdsConfPanel.SetActive (false);
	}

	// 広告終了
	private void AdsFinished() {
		// 現在日時を保存
		moveBtnList [0].SetActive (false);
		// The claim time is reset to now and saved, so the next box unlocks 30 minutes from this
		// moment.
		TimeBonus = DateTime.Now;
		string tmbd = TimeBonus.ToBinary ().ToString ();
		PlayerPrefs.SetString ("BonusDate_Home", tmbd);

		// アイテム抽選
		int random = UnityEngine.Random.Range(0, 100);
		// Two-level item draw. 20% of the time the item is 12 (10% of that branch), 10 or 11
		// (45%), or 13 or 14 (45%); integer Range excludes its upper bound. Otherwise, 40% of the
		// time any id from 22 to 28 is drawn, and 60% of the time one of 22, 24 or 26 with equal
		// odds.
		if (random < 20) {
			random = UnityEngine.Random.Range(0, 100);
			if (random < 10) {
				random = 12;
			} else if (random < 55) {
				random = UnityEngine.Random.Range (10, 12);
			} else {
				random = UnityEngine.Random.Range (13, 15);
			}
		} else {
			random = UnityEngine.Random.Range(0, 100);
			if (random < 40) {
				random = UnityEngine.Random.Range (22, 29);
			} else {
				random = UnityEngine.Random.Range(0, 3);
				if (random == 2) {
					random = 26;
				} else if (random == 1) {
					random = 24;
				} else {
					random = 22;
				}
			}
		}
		// The quantity is 1 to 3. The stored count is capped at 99999 before the whole list is
		// saved.
		int item_rand = UnityEngine.Random.Range(1, 4);
		DataSto.ItemList[random] += item_rand;
		if (DataSto.ItemList[random] > 99999) {
			DataSto.ItemList[random] = 99999;
		}
		ES3.Save<List<int>>("ItemList", DataSto.ItemList);

		// 食料抽選
		int food_rand = DataSto.GetQuestFood (DataSto.QuestListMax) * DataSto.Guild_Member_ID.Count * 5;
		DataSto.food += food_rand;
		if (DataSto.food > 9999999) {
			DataSto.food = 9999999;
		}
		ES3.Save<int>("food", DataSto.food);
		GameObject FoodPanel = GameObject.Find ("/Canvas/StatePanel/FoodPanel");
		GameObject tmpAddText = Instantiate (PopAddText, transform.position, transform.rotation);
		tmpAddText.transform.SetParent(FoodPanel.transform, false);
		tmpAddText.GetComponent<AddTextCntroller> ().AddPoint = food_rand.ToString ();
		Text FoodText = GameObject.Find ("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text> ();
		FoodText.text = DataSto.food.ToString();

		// 魔石抽選
		int mana_rand = UnityEngine.Random.Range (10, 21);
		// mana_rand is 10 to 20 inclusive, added to the total and capped at 9999.
		DataSto.mana += mana_rand;
		if (DataSto.mana > 9999) {
			DataSto.mana = 9999;
		}
		ES3.Save<int>("mana", DataSto.mana);
		GameObject ManaPanel = GameObject.Find ("/Canvas/StatePanel/ManaPanel");
		tmpAddText = Instantiate (PopAddText, transform.position, transform.rotation);
		tmpAddText.transform.SetParent(ManaPanel.transform, false);
		tmpAddText.GetComponent<AddTextCntroller> ().AddPoint = mana_rand.ToString ();
		Text ManaText = GameObject.Find ("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text> ();
		ManaText.text = DataSto.mana.ToString();

		// 結果表示
		AdsEndPanel.SetActive (true);
		Text MsgTitle = GameObject.Find ("/Canvas/AdsEndPanel/Window/MsgTitle").GetComponent<Text> ();
		Image item3 = GameObject.Find ("/Canvas/AdsEndPanel/Window/item3").GetComponent<Image> ();
		Text name1 = GameObject.Find ("/Canvas/AdsEndPanel/Window/name1").GetComponent<Text> ();
		Text name2 = GameObject.Find ("/Canvas/AdsEndPanel/Window/name2").GetComponent<Text> ();
		Text name3 = GameObject.Find ("/Canvas/AdsEndPanel/Window/name3").GetComponent<Text> ();
		Text MsgText = GameObject.Find ("/Canvas/AdsEndPanel/Window/Text").GetComponent<Text> ();
		// Item sprites are looked up by the id padded to three digits, for example id 12 loads
		// "Item/012".
		item3.sprite = Resources.Load<Sprite> ("Item/" + random.ToString("000"));
		name1.text = DataSto.GetItemName(201) + " × " + mana_rand.ToString();
		name2.text = DataSto.GetItemName(200) + " × " + food_rand.ToString();
		name3.text = DataSto.GetItemName (random) + " × " + item_rand.ToString ();
		if (DataSto.language == "Japanese") {
			MsgTitle.text = "- 謎の宝箱 -";
			MsgText.text = "を手に入れました。";
		} else {
			MsgTitle.text = "- Treasure Box -";
			MsgText.text = "You got the items.";
		}

		// 音楽再生終了
		SoundBGM [0].Play ();
		// The reward sound plays once from the second AudioSource while the background music
		// restarts on the first.
		SoundBGM [1].PlayOneShot (SoundBGM [1].clip);
		LoadingPanel.SetActive(false);
		// Restoring bonusFlg and timeCheck restarts the 30-minute polling in Update from the new
		// claim time.
		bonusFlg = true;
		timeCheck = 0;
	}

	// 広告終了閉じる
	public void BtnAdsEnd() {
		AdsEndPanel.SetActive (false);
	}

	// アイテム一覧を開く
	public void BtnItemList() {
		// The panel must be active before GameObject.Find can reach its children, which is why
		// SetActive comes first.
		ItemList.SetActive (true);
		Text ListTitle = GameObject.Find ("/Canvas/ItemList/ListTitle").GetComponent<Text> ();
		Dropdown DbSort = GameObject.Find ("/Canvas/ItemList/DbSort").GetComponent<Dropdown> ();
		if (DataSto.language == "Japanese") {
			ListTitle.text = "所持アイテム一覧";
			DbSort.options [0].text = "回復アイテム";
			DbSort.options [1].text = "鉱石";
			DbSort.options [2].text = "種";
			DbSort.options [3].text = "収集品";
			DbSort.options [4].text = "その他";
		} else {
			ListTitle.text = "Item list";
			DbSort.options [0].text = "Recovery item";
			DbSort.options [1].text = "Ore";
			DbSort.options [2].text = "Seed";
			DbSort.options [3].text = "Collect items";
			DbSort.options [4].text = "Other";
		}
		// Resetting to the first category and writing its text into the label keeps the caption in
		// step with the freshly localised options.
		DbSort.value = 0;
		Text DbLabel = GameObject.Find ("/Canvas/ItemList/DbSort/Label").GetComponent<Text> ();
		DbLabel.text = DbSort.options [0].text;
		CreateItemList (DbSort.value);
	}
	// ドロップダウンバリュー変更時
	public void DdChange(Dropdown dropdown) {
		// Each category change rebuilds the list from scratch through CreateItemList.
		CreateItemList (dropdown.value);
	}

	// アイテム一覧を閉じる
	public void BtnItemListClose() {
		Transform parentItemView = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content").transform;
		// Children are removed from the last index down so the indexes still to be visited stay
		// valid while the loop runs.
		for (int i = parentItemView.childCount - 1; i >= 0; i--) {
			Destroy(parentItemView.GetChild(i).gameObject);
		}
		ItemList.SetActive (false);
	}

	// ギルド情報を開く
	public void BtnGuildInfo() {
		GuildInfoPanel.SetActive (true);
		Text MsgTitle = GameObject.Find ("/Canvas/GuildInfoPanel/Window/MsgTitle").GetComponent<Text> ();
		Text RankText = GameObject.Find ("/Canvas/GuildInfoPanel/Window/RankText").GetComponent<Text> ();
		Image Rank = GameObject.Find ("/Canvas/GuildInfoPanel/Window/Rank").GetComponent<Image> ();
		Text Level = GameObject.Find ("/Canvas/GuildInfoPanel/Window/Level").GetComponent<Text> ();
		Text Number = GameObject.Find ("/Canvas/GuildInfoPanel/Window/Number").GetComponent<Text> ();
		Text Day = GameObject.Find ("/Canvas/GuildInfoPanel/Window/Day").GetComponent<Text> ();
		Text MonsterRef = GameObject.Find ("/Canvas/GuildInfoPanel/Window/Monster ").GetComponent<Text> ();
		Text QuestRef = GameObject.Find ("/Canvas/GuildInfoPanel/Window/Quest").GetComponent<Text> ();

		// ギルドレベルはメンバー情報から探す
		int gLevel = 0;
		// Guild level is the sum over members of level plus 99 per tensei. For example, a member
		// at level 40 with tensei 1 adds 139. Members with no saved MemberData key add nothing.
		for (int i = 0; i < DataSto.Guild_Member_ID.Count; i++) {
			if (ES3.KeyExists ("MemberData" + DataSto.Guild_Member_ID [i])) {
				string json = ES3.Load<string> ("MemberData" + DataSto.Guild_Member_ID [i]);
				StrongestGuildClass.MemberData dataM = JsonUtility.FromJson<StrongestGuildClass.MemberData> (json);
				gLevel += dataM.level;
				gLevel += dataM.tensei * 99;
			}
		}

		// テキスト変更
		if (DataSto.language == "Japanese") {
			MsgTitle.text = "- ギルド情報 -";
			RankText.text = "ギルドランク：";
			Level.text = "ギルドレベル：" + gLevel.ToString ();
			Number.text = "ギルド人数：" + DataSto.Guild_Member_ID.Count.ToString () + "人";
			Day.text = "経過日数：" + DataSto.Total_Day.ToString () + "日";
			MonsterRef.text = "総モンスター討伐数：" + DataSto.Total_Monster.ToString ("N0");
			QuestRef.text = "総クエスト報酬額：" + DataSto.Total_Reward.ToString ("N0") + "G";
		} else {
			MsgTitle.text = "- Guild info -";
			RankText.text = "Guild rank : ";
			Level.text = "Guild level : " + gLevel.ToString ();
			Number.text = "Guild number : " + DataSto.Guild_Member_ID.Count.ToString ();
			Day.text = "Elapsed days : " + DataSto.Total_Day.ToString ();
			MonsterRef.text = "Total defeated monsters : " + DataSto.Total_Monster.ToString ("N0");
			QuestRef.text = "Total quest reward : " + DataSto.Total_Reward.ToString ("N0") + "G";
		}

		// ギルドランク表示
		if (DataSto.QuestBossMax >= 18) {
			// Rank icons by QuestBossMax: 18 and up gives rank4, 13 to 17 gives rank3, 8 to 12
			// gives rank2, and anything lower gives rank1.
			Rank.sprite = Resources.Load<Sprite> ("Icon/rank4");
		} else if (DataSto.QuestBossMax >= 13) {
			Rank.sprite = Resources.Load<Sprite> ("Icon/rank3");
		} else if (DataSto.QuestBossMax >= 8) {
			Rank.sprite = Resources.Load<Sprite> ("Icon/rank2");
		} else {
			Rank.sprite = Resources.Load<Sprite> ("Icon/rank1");
		}
	}
	// ギルド情報を閉じる
	public void BtnGuildInfoClose() {
		GuildInfoPanel.SetActive (false);
	}

	// アイテムリスト作成
	private void CreateItemList(int DdNo) {
		// Old rows are destroyed before new rows are added, so switching categories never stacks
		// two lists.
		Transform parentItemView = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content").transform;
		for (int i = parentItemView.childCount - 1; i >= 0; i--) {
			Destroy(parentItemView.GetChild(i).gameObject);
		}
		RectTransform ItemParentTra = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content").GetComponent<RectTransform>();
		int start_no = 0;
		int end_no = 0;
		// Each category maps to an inclusive range of item ids, for example category 1 covers ids
		// 16 to 21. A value outside 0 to 4 leaves both bounds at 0, so only id 0 is checked.
		switch (DdNo) {
		case 0:
			start_no = 1;
			end_no = 5;
			break;
		case 1:
			start_no = 16;
			end_no = 21;
			break;
		case 2:
			start_no = 22;
			end_no = 28;
			break;
		case 3:
			start_no = 30;
			end_no = 115;
			break;
		case 4:
			start_no = 10;
			end_no = 15;
			break;
		}
		// A row is created only for an id with a positive count, so an empty category shows an
		// empty list.
		for (int data_id = start_no; data_id <= end_no; data_id++) {
			if (DataSto.ItemList [data_id] > 0) {
				RectTransform items = Instantiate (ItemNode);
				items.SetParent (ItemParentTra, false);
				items.name = "ItemNode" + data_id.ToString ("000");
				Image icon = items.transform.Find ("Icon").gameObject.GetComponent<Image>();
				Text icon_count = items.transform.Find ("Icon/Text").gameObject.GetComponent<Text> ();
				Text item_name = items.transform.Find ("Name").gameObject.GetComponent<Text>();
				Text price = items.transform.Find ("Price").gameObject.GetComponent<Text>();
				Image master = items.transform.Find ("Image").gameObject.GetComponent<Image>();
				icon.sprite = Resources.Load<Sprite> ("Item/" + data_id.ToString("000"));
				icon_count.text = DataSto.ItemList [data_id].ToString ();
				item_name.text = DataSto.GetItemName (data_id);
				price.text = string.Empty;
				master.sprite = Resources.Load<Sprite> ("Others/NoneImage");
			}
		}
		// スクロールバーを一番上にする
		Scrollbar ItemListScrollbar = GameObject.Find("/Canvas/ItemList/Scroll View/Scrollbar Vertical").GetComponent<Scrollbar> ();
		// A value of 1 places the vertical scrollbar at its top end, so each rebuilt list starts
		// scrolled to the first row.
		ItemListScrollbar.value = 1f;
	}

	// メイド判定
	private void MaidJudgment() {
		// FirstFormFlg is a queue of three-character tokens, read as a letter followed by a
		// two-digit number. One token is handled per call, and BtnMaidClose calls this method
		// again for the next one. A token shorter than three characters or a non-numeric number
		// part makes Substring or int.Parse throw.
		if (DataSto.FirstFormFlg != string.Empty) {
			string tmpData = DataSto.FirstFormFlg.Substring (0, 3);
			int tmpDataNo = int.Parse(tmpData.Substring (1));
			// string.Replace removes every occurrence of the token, so a duplicated token produces
			// a single notice. The shortened queue is saved before anything is shown.
			DataSto.FirstFormFlg = DataSto.FirstFormFlg.Replace(tmpData, string.Empty);
			ES3.Save<string>("FirstFormFlg", DataSto.FirstFormFlg);
			MaidPanel.SetActive (true);
			// transform.Find also reaches the panel an earlier notice of this visit hid.
			GameObject QuestPanel = MaidPanel.transform.Find ("Window/QuestPanel").gameObject;
			GameObject FacilityPanel = MaidPanel.transform.Find ("Window/FacilityPanel").gameObject;
			// Tokens starting with "Q" take the reward panel. Every other letter takes the
			// facility panel, where only the numbers handled by the switch change the contents.
			if (tmpData.StartsWith ("Q")) {
				QuestPanel.SetActive (true);
				FacilityPanel.SetActive (false);
				Text QuestTitle = GameObject.Find ("/Canvas/MaidPanel/Window/QuestPanel/Title").GetComponent<Text> ();
				Image item3Q = GameObject.Find ("/Canvas/MaidPanel/Window/QuestPanel/item3").GetComponent<Image> ();
				Text name1Q = GameObject.Find ("/Canvas/MaidPanel/Window/QuestPanel/name1").GetComponent<Text> ();
				Text name2Q = GameObject.Find ("/Canvas/MaidPanel/Window/QuestPanel/name2").GetComponent<Text> ();
				Text name3Q = GameObject.Find ("/Canvas/MaidPanel/Window/QuestPanel/name3").GetComponent<Text> ();
				Text MsgTextQ = GameObject.Find ("/Canvas/MaidPanel/Window/QuestPanel/Text").GetComponent<Text> ();
				if (DataSto.language == "Japanese") {
					QuestTitle.text = "ボス討伐報酬をもらいました。";
					MsgTextQ.text = "を手に入れました。";
				} else {
					QuestTitle.text = "Get the boss punishing reward.";
					MsgTextQ.text = "You got the items.";
				}

				// クエストごとに新商品
				if (tmpDataNo == 5 || tmpDataNo == 10 || tmpDataNo == 18) {
					if (DataSto.language == "Japanese") {
						QuestTitle.text += "\n建築屋に新しい商品が追加されました。";
					} else {
						QuestTitle.text += "\nA new product was added to the\nbuilding shop.";
					}
				} else if (tmpDataNo == 3) {
					if (DataSto.language == "Japanese") {
						QuestTitle.text += "\n雑貨屋と交換屋に\n新しい商品が追加されました。";
					} else {
						QuestTitle.text += "\nA new product was added to the\ngeneral shop and exchange shop.";
					}
				} else if (tmpDataNo == 14) {
					if (DataSto.language == "Japanese") {
						QuestTitle.text += "\nショップに新しいお店が追加されました。\n交換屋に新しい商品が追加されました。";
					} else {
						QuestTitle.text += "\nA new shop was added. A new product\nwas added to the exchange shop.";
					}
				}

				// 報酬抽選
				int item_rand = 0;
				int mana_rand = 50;
				// The food reward is GetQuestFood for the token's number × member count × 10. For
				// example, 3 × 4 × 10 = 120.
				int food_rand = DataSto.GetQuestFood (tmpDataNo) * DataSto.Guild_Member_ID.Count * 10;
				// Item id: number 1 gives 13, other odd numbers give 14, and even numbers give 13.
				if (tmpDataNo == 1) {
					item_rand = 13;
				} else if (tmpDataNo % 2 == 1) {
					item_rand = 14;
				} else {
					item_rand = 13;
				}
				// Mana tiers: under 8 gives 50, 8 to 11 gives 100, 12 to 15 gives 150, 16 to 19
				// gives 200, 20 to 21 gives 300, and 22 to 23 gives 500. Numbers 24 and up keep
				// the initial 50.
				if (tmpDataNo < 8) {
					mana_rand = 50;
				} else if (tmpDataNo < 12) {
					mana_rand = 100;
				} else if (tmpDataNo < 16) {
					mana_rand = 150;
				} else if (tmpDataNo < 20) {
					mana_rand = 200;
				} else if (tmpDataNo < 22) {
					mana_rand = 300;
				} else if (tmpDataNo < 24) {
					mana_rand = 500;
				}

				// 表示
				item3Q.sprite = Resources.Load<Sprite> ("Item/" + item_rand.ToString("000"));
				name1Q.text = DataSto.GetItemName(201) + " × " + mana_rand.ToString();
				name2Q.text = DataSto.GetItemName(200) + " × " + food_rand.ToString();
				name3Q.text = DataSto.GetItemName(item_rand) + " × " + mana_rand.ToString();
				// Mana, food and the item list are each capped and saved right away, so the reward
				// survives even if the notice is never closed.
				DataSto.mana += mana_rand;
				if (DataSto.mana > 9999) {
					DataSto.mana = 9999;
				}
				ES3.Save<int>("mana", DataSto.mana);
				DataSto.food += food_rand;
				if (DataSto.food > 9999999) {
					DataSto.food = 9999999;
				}
				ES3.Save<int>("food", DataSto.food);
				DataSto.ItemList[item_rand] += mana_rand;
				if (DataSto.ItemList[item_rand] > 99999) {
					DataSto.ItemList[item_rand] = 99999;
				}
				ES3.Save<List<int>>("ItemList", DataSto.ItemList);
				RectTransform FoodPanel = GameObject.Find ("/Canvas/StatePanel/FoodPanel").GetComponent<RectTransform>();
				GameObject tmpAddText = Instantiate (PopAddText, transform.position, transform.rotation);
				tmpAddText.transform.SetParent(FoodPanel.transform, false);
				tmpAddText.GetComponent<AddTextCntroller> ().AddPoint = food_rand.ToString ();
				RectTransform ManaPanel = GameObject.Find ("/Canvas/StatePanel/ManaPanel").GetComponent<RectTransform>();
				tmpAddText = Instantiate (PopAddText, transform.position, transform.rotation);
				tmpAddText.transform.SetParent(ManaPanel.transform, false);
				tmpAddText.GetComponent<AddTextCntroller> ().AddPoint = mana_rand.ToString ();
				Text FoodText = GameObject.Find ("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text> ();
				Text ManaText = GameObject.Find ("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text> ();
				FoodText.text = DataSto.food.ToString ();
				ManaText.text = DataSto.mana.ToString ();
			} else {
				QuestPanel.SetActive (false);
				FacilityPanel.SetActive (true);
				Text FacTextF = GameObject.Find ("/Canvas/MaidPanel/Window/FacilityPanel/Text").GetComponent<Text> ();
				Image FacImageF = GameObject.Find ("/Canvas/MaidPanel/Window/FacilityPanel/Image").GetComponent<Image> ();
				// Facility notices are keyed by the token's number. A number not listed here
				// leaves the image and text from whatever the panel last showed.
				switch (tmpDataNo) {
				case 1:
					FacImageF.sprite = Resources.Load<Sprite> ("Guild/move_05");
					if (DataSto.language == "Japanese") {
						FacTextF.text = "ギルドホームに恵みの森が\n追加されました。";
					} else {
						FacTextF.text = "A forest of grace\nhas been added to the guild home.";
					}
					break;
				case 2:
					FacImageF.sprite = Resources.Load<Sprite> ("Guild/move_07");
					if (DataSto.language == "Japanese") {
						FacTextF.text = "ギルドホームにモエレ鉱山が\n追加されました。";
					} else {
						FacTextF.text = "A moere mine\nhas been added to the guild home.";
					}
					break;
				case 3:
					FacImageF.sprite = Resources.Load<Sprite> ("Guild/move_08");
					if (DataSto.language == "Japanese") {
						FacTextF.text = "ギルドホームにギルド商店が\n追加されました。";
					} else {
						FacTextF.text = "A guild shop\nhas been added to the guild home.";
					}
					break;
				case 4:
					FacImageF.sprite = Resources.Load<Sprite> ("Guild/guild_home_step");
					if (DataSto.language == "Japanese") {
						FacTextF.text = "ギルドホームに訓練部屋が\n追加されました。\n交換屋に新しい商品が追加されました。";
					} else {
						FacTextF.text = "A training room has been added to\nthe guild home. A new product was\nadded to the exchange shop.";
					}
					break;
				case 5:
					FacImageF.sprite = Resources.Load<Sprite> ("Guild/guild_lucky1");
					if (DataSto.language == "Japanese") {
						FacTextF.text = "ギルドホームに\n謎の像が追加されました。";
					} else {
						FacTextF.text = "A mysterious statue\nhas been added to the guild home.";
					}
					break;
				case 50:
					FacImageF.sprite = Resources.Load<Sprite> ("Quest/quest50");
					if (DataSto.language == "Japanese") {
						FacTextF.text = "クエストギルドに\nボーナスクエストが出ました。";
					} else {
						FacTextF.text = "A bonus quest has\nappeared in the quest guild.";
					}
					break;
				case 51:
					FacImageF.sprite = Resources.Load<Sprite> ("Quest/quest51");
					if (DataSto.language == "Japanese") {
						FacTextF.text = "クエストギルドに\nボーナスクエストが出ました。";
					} else {
						FacTextF.text = "A bonus quest has\nappeared in the quest guild.";
					}
					break;
				case 52:
					FacImageF.sprite = Resources.Load<Sprite> ("Quest/quest52");
					if (DataSto.language == "Japanese") {
						FacTextF.text = "クエストギルドに\nボーナスクエストが出ました。";
					} else {
						FacTextF.text = "A bonus quest has\nappeared in the quest guild.";
					}
					break;
				}
			}
			// 効果音再生
			SoundBGM [1].PlayOneShot (SoundBGM [1].clip);
		}
	}

	// メイド終わり制御
	public void BtnMaidClose() {
		// Closing the panel pulls the next queued token, if any, so notices appear one after
		// another until FirstFormFlg is empty.
		MaidPanel.SetActive (false);

		// 次あるかの判定
		MaidJudgment ();
	}

	// ヘルプ画面
	public void BtnHelpOpen() {
		// The help text is rebuilt on every opening, so the language in effect at that moment is
		// used.
		HelpPanel.SetActive (true);
		Text MsgTitle = GameObject.Find ("/Canvas/HelpPanel/Window/MsgTitle").GetComponent<Text> ();
		Text InfoText = GameObject.Find ("/Canvas/HelpPanel/Window/InfoText/Text").GetComponent<Text> ();
		if (DataSto.language == "Japanese") {
			MsgTitle.text = "- ヘルプ -";
			InfoText.text = "ギルドホーム画面では様々な施設を利用する事ができます。\n";
			InfoText.text += "[項目の説明]\n";
			InfoText.text += "所持金：現在の所持金です。\n";
			InfoText.text += "食料：現在の所持食料です。\n";
			InfoText.text += "魔石：現在の所持魔石です。\n";
			InfoText.text += "待機メンバー：クエストを受けていない人数 / ギルド人数です。\n";
			InfoText.text += "1日の消費食料：クエスト実行に必要な食料の数です。\n";
			InfoText.text += "一日の終わり：クエストを実行します。\n";
			InfoText.text += "ホーム：クエストの実行や様々な施設が利用できます。\n";
			InfoText.text += "クエスト：クエストを受ける事ができます。\n";
			InfoText.text += "酒場：ギルドメンバーを増やす事ができます。\n";
			InfoText.text += "ショップ：雑貨屋や鍛冶屋など様々なお店が利用できます。\n";
			InfoText.text += "システム：ゲームを終了する事ができます。";
		} else {
			MsgTitle.text = "- Help -";
			InfoText.text = "The guild home screen can use various facilities.\n";
			InfoText.text += "[Explanation of each name]\n";
			InfoText.text += "Money : It is possession money.\n";
			InfoText.text += "Food : It is possession food.\n";
			InfoText.text += "Manastone : It is a possession manastone.\n";
			InfoText.text += "Waiting members : Number of people not receiving quest / It is the number of guild people.\n";
			InfoText.text += "Consumed food per day : It is the number of foods necessary for executing the quest.\n";
			InfoText.text += "End of the day : Run the quest.\n";
			InfoText.text += "Home : Quest execution and various facilities can be used.\n";
			InfoText.text += "Quest : You can receive quests.\n";
			InfoText.text += "BAR : You can add guild members.\n";
			InfoText.text += "Shop : Various shops can be used.\n";
			InfoText.text += "System : You can quit the game.";
		}
	}
	// ヘルプ画面を閉じる
	public void BtnHelpClose() {
		HelpPanel.SetActive (false);
	}

	// 広告完了通知用ハンドラ
	private void HandleShowResult(ShowResult result)
	{
		// Only a full view is rewarded. Skipped and failed views just resume the music and hide
		// the loading panel that BtnWatch showed, and the treasure button stays available.
		switch (result) {
		case ShowResult.Finished:
			AdsFinished ();
			break;
		case ShowResult.Skipped:
		case ShowResult.Failed:
			SoundBGM [0].Play ();
			LoadingPanel.SetActive(false);
			break;
		}
	}
}
