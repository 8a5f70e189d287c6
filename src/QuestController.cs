/*
 * Runs the quest screen. Awake finds the shared DataStorage object and stretches two scroll
 * viewports. Start fills the status bar, may raise a boss event and builds one row per quest. Each
 * quest row opens either an information panel or a confirmation panel, and the confirmation panel
 * lists guild members in rows of four. Tapping a member toggles that member's entry in
 * DataStorage.Guild_Member_State and saves the list with ES3. In that list, 0 means free, 1 to 99
 * is a quest number and 100 or more is the boss. Closing the confirmation panel destroys the
 * member rows and refreshes the participant counts and totals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestController : MonoBehaviour 
{
	/// <summary>
	/// Prefab cloned once per regular quest in CreateQuestList and parented under Content.
	/// </summary>
	public RectTransform QuestNode;
	public RectTransform Content;
	/// <summary>
	/// Prefab for one row of four member panels, cloned in BtnSelectQuest under ConfContent and
	/// destroyed again in BtnQuestClose.
	/// </summary>
	public RectTransform SelectNode;
	public RectTransform ConfContent;

	/// <summary>
	/// Shown only while DataSto.QuestBoss is above 0.
	/// </summary>
	public GameObject ButtonBoss;

	public GameObject ConfPanel;
	public GameObject QuestInfoPanel;
	public GameObject EventPanel;
	public GameObject HelpPanel;

	private DataStorage		DataSto;
	/// <summary>
	/// Start indexes three entries: 0 is played as music, 2 is used for the boss event sound, and
	/// BtnSelectQuestMember uses 1 for its selection sound. The object therefore needs at least
	/// three AudioSource components.
	/// </summary>
	private AudioSource[]	SoundBGM;


	private void Awake()
	{
		SoundBGM = GetComponents<AudioSource>();

		// Everything on this screen reads and writes game state through this one shared component,
		// so a scene without an object named DataStorage fails here.
		DataSto = GameObject.Find("DataStorage").GetComponent <DataStorage>();

		RectTransform rect = GameObject.Find("/Canvas/QuestList/Scroll View/Viewport").GetComponent <RectTransform>();
		rect.anchorMin = new Vector2(0, 0);
		rect.anchorMax = new Vector2(1, 1);

		// GameObject.Find skips inactive objects, so the confirmation panel is switched on long
		// enough for its viewport to be found below; Start hides it again.
		ConfPanel.SetActive(true);

		rect = GameObject.Find("/Canvas/ConfPanel/Window/Scroll View/Viewport").GetComponent <RectTransform>();
		rect.anchorMin = new Vector2(0, 0);
		rect.anchorMax = new Vector2(1, 1);
	}

	private void Start () 
	{
		SoundBGM[0].Play();

		// With AdsCancel above 0, the button panel is pinned to the bottom 11% of the canvas and
		// the quest list starts right above it.
		if(DataSto.AdsCancel > 0)
		{
			RectTransform rect = GameObject.Find("/Canvas/BtnPanel").GetComponent <RectTransform>();
			rect.anchorMin = new Vector2(0, 0);
			rect.anchorMax = new Vector2(1, 0.11f);

			RectTransform rect1 = GameObject.Find("/Canvas/QuestList").GetComponent <RectTransform>();
			rect1.anchorMin = new Vector2(0, 0.11f);
		}

		Text MoneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent <Text>();
		Text FoodText = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent <Text>();
		Text ManaText = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent <Text>();
		Text WaitText = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent <Text>();
		Text CostText = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent <Text>();

		MoneyText.text = DataSto.money.ToString("N0");
		FoodText.text = DataSto.food.ToString();
		ManaText.text = DataSto.mana.ToString();
		// Shows free members over all members, e.g. "3 / 8".
		WaitText.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
		CostText.text = DataSto.GetQuestTotalFood().ToString();

		Text TitleText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent <Text>();

		if(DataSto.language == "Japanese")
		{
			TitleText.text = "クエスト";
		}
		else
		{
			TitleText.text = "Quest";
		}

		// All three sources take the same stored volume; Start indexes entries 0 to 2, so fewer
		// than three AudioSources throws here.
		SoundBGM[0].volume = DataSto.sound_volume;
		SoundBGM[1].volume = DataSto.sound_volume;
		SoundBGM[2].volume = DataSto.sound_volume;

		// These are hidden only after every Find above has run, because Find cannot reach children
		// of an inactive panel.
		ButtonBoss.SetActive(false);
		ConfPanel.SetActive(false);
		QuestInfoPanel.SetActive(false);
		EventPanel.SetActive(false);
		HelpPanel.SetActive(false);

		// The "[Quest]" token in HelpFlg is removed and saved before help opens, so help opens by
		// itself only the first time this screen is entered.
		if(DataSto.HelpFlg.IndexOf("[Quest]") >= 0)
		{
			DataSto.HelpFlg = DataSto.HelpFlg.Replace("[Quest]", string.Empty);
			ES3.Save<string>("HelpFlg", DataSto.HelpFlg);

			BtnHelpOpen();
		}

		// A boss is raised only when none is active, the highest quest on the list is fully
		// cleared (rate 1) and QuestBossMax is still below QuestListMax. The boss takes the number
		// of that highest quest and is saved under "QuestBossID".
		if(DataSto.QuestBoss == 0 && DataSto.GetQuestClearRate(DataSto.QuestListMax) >= 1)
		{
			if(DataSto.QuestBossMax < DataSto.QuestListMax)
			{
				DataSto.QuestBoss = DataSto.QuestListMax;
				ES3.Save<int>("QuestBossID", DataSto.QuestBoss);

				EventPanel.SetActive(true);

				Text BossText = GameObject.Find("/Canvas/EventPanel/Window/Text").GetComponent <Text>();

				if(DataSto.language == "Japanese")
				{
					BossText.text = DataSto.GetQuestName(DataSto.QuestBoss) + "に\nボスが出現しました。\n討伐をお願いします。";
				}
				else
				{
					BossText.text = "A boss appeared in\n" + DataSto.GetQuestName(DataSto.QuestBoss) + ".\nPlease to subdue the boss.";
				}

				SoundBGM[2].PlayOneShot(SoundBGM[2].clip);
			}
		}

		// This also covers a boss raised in an earlier session, not only one raised just above.
		if(DataSto.QuestBoss > 0)
		{
			ButtonBoss.SetActive(true);
		}

		CreateQuestList();
	}

	//======================================================================================
	// アプリ一時停止時、アプリ終了時にデータを保存
	//======================================================================================
	void OnApplicationPause(bool pauseStatus)
	{
		// Saves only on the way into a pause, not on resume.
		if (pauseStatus)
		{
			PlayerPrefs.Save();
		}
	}
	
	void OnDestroy()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The three bonus nodes already sit in the scene under Content, while regular rows are cloned.
	/// All bonus nodes are found while still active, then hidden, and at most one is shown again.
	/// </summary>
	private void CreateQuestList()
	{
		GameObject QuestNode50 = GameObject.Find("/Canvas/QuestList/Scroll View/Viewport/Content/QuestNode50");
		GameObject QuestNode51 = GameObject.Find("/Canvas/QuestList/Scroll View/Viewport/Content/QuestNode51");
		GameObject QuestNode52 = GameObject.Find("/Canvas/QuestList/Scroll View/Viewport/Content/QuestNode52");

		QuestNode50.SetActive(false);
		QuestNode51.SetActive(false);
		QuestNode52.SetActive(false);
		// A bonus row appears only when QuestBonusCnt is 0 or less.
		if(DataSto.QuestBonusCnt <= 0)
		{
			string qnd = DataSto.QuestBonusNo.ToString();
			// Any bonus number other than 50, 51 or 52 falls back to 52, so exactly one node is
			// shown. For example, QuestBonusNo 7 shows QuestNode52.
			if(qnd != "50" && qnd != "51" && qnd != "52")
			{
				qnd = "52";
			}
			switch (qnd)
			{
				case "50":
					QuestNode50.SetActive(true);
					break;
				case "51":
					QuestNode51.SetActive(true);
					break;
				case "52":
					QuestNode52.SetActive(true);
					break;
			}
			// These lookups run after the chosen node is activated, because Find would not reach
			// children of a hidden node.
			Text Name = GameObject.Find("/Canvas/QuestList/Scroll View/Viewport/Content/QuestNode" + qnd + "/Name").GetComponent <Text>();
			Text Reward = GameObject.Find("/Canvas/QuestList/Scroll View/Viewport/Content/QuestNode" + qnd + "/Reward").GetComponent <Text>();
			Text Join = GameObject.Find("/Canvas/QuestList/Scroll View/Viewport/Content/QuestNode" + qnd + "/Join").GetComponent <Text>();
			Name.text = "??." + DataSto.GetQuestName(int.Parse(qnd));

			if(DataSto.language == "Japanese")
			{
				Reward.text = "ボーナスクエスト";
				Join.text = "クエスト受付人数：" + DataSto.GetQuestJoin(int.Parse(qnd)).ToString() + "人";
			}
			else
			{
				Reward.text = "Bonus quest";
				Join.text = DataSto.GetQuestJoin(int.Parse(qnd)).ToString() + " participants";
			}
		}

		// Counting down appends the rows after the existing bonus nodes with the highest quest
		// first. For example, QuestListMax 4 gives siblings QuestNode04, 03, 02, 01.
		for(int i = DataSto.QuestListMax; i >= 1; i--)
		{
			RectTransform wNode = Instantiate(QuestNode);
			wNode.SetParent(Content, false);
			// BtnQuestClose finds rows by this two-digit name, e.g. "QuestNode07", so changing the
			// format breaks the participant refresh.
			wNode.name = "QuestNode" + i.ToString("00");

			// The for-loop variable is shared by every closure created in the loop. Without this
			// per-iteration copy, every button would see i after the loop ended, which is 0.
			int questNo = i;
			// Returns the first Button in the node's hierarchy, checking the node itself before
			// its children. This is the select button, which is separate from the BtnInfo button
			// looked up next.
			Button	wSelBtn = wNode.GetComponentInChildren<Button>();
			wSelBtn.onClick.AddListener( () => BtnSelectQuest(questNo) );

			Button	wInfoBtn = wNode.transform.Find("BtnInfo").gameObject.GetComponent<Button>();
			wInfoBtn.onClick.AddListener( () => BtnQuestInfo(questNo));

			Image	wImage = wNode.transform.Find("BtnInfo").gameObject.GetComponent<Image>();
			Text	wName = wNode.transform.Find("Name").gameObject.GetComponent <Text>();
			Text	wReward = wNode.transform.Find("Reward").gameObject.GetComponent <Text>();
			Text	wFoodCnt = wNode.transform.Find("FoodCnt").gameObject.GetComponent <Text>();
			Text	wQuestState = wNode.transform.Find("Join").gameObject.GetComponent <Text>();
			RectTransform wBar = wNode.transform.Find("ProgressBar/Bar/Image").gameObject.GetComponent <RectTransform>();
			Text	wBarText = wNode.transform.Find("ProgressBar/Text").gameObject.GetComponent <Text>();

			wImage.sprite = Resources.Load<Sprite>("Quest/quest" + i.ToString("00") );
			wName.text = i.ToString("00") + "." + DataSto.GetQuestName(i);

			wFoodCnt.text = DataSto.GetQuestFood(i).ToString();
			
			// The clear rate is a fraction from 0 to 1 and stretches the bar's right anchor
			// directly.
			float	wRate = DataSto.GetQuestClearRate(i);
			wBar.anchorMax = new Vector2(wRate, 1);
			// Truncates to one decimal of a percent. For example, 0.12345 becomes 123, which is
			// shown as 12.3%.
			wRate = Mathf.Floor(wRate * 1000.0f);

			if(DataSto.language == "Japanese")
			{
				wReward.text = "クエスト報酬：" + DataSto.GetQuestReward(i).ToString("N0") + "G";
				wQuestState.text = "クエスト受付人数：" + DataSto.GetQuestJoin(i).ToString() + "人";
				wBarText.text = "進行度：" + (wRate / 10).ToString() + "%";
			}
			else
			{
				wReward.text = "Reward : " + DataSto.GetQuestReward(i).ToString("N0") + "G";
				wQuestState.text = DataSto.GetQuestJoin(i).ToString() + " participants";
				wBarText.text = "Progress : " + (wRate / 10).ToString() + "%";
			}
		}
	}

	/// <summary>
	/// Fills the information window for quest ind. The panel is activated first so the
	/// GameObject.Find calls below can reach its children. The window is reused, so every text is
	/// rewritten on each call.
	/// </summary>
	public void BtnQuestInfo(int ind)
	{
		QuestInfoPanel.SetActive(true);

		Text TitleText = GameObject.Find("/Canvas/QuestInfoPanel/Window/MsgTitle").GetComponent <Text>();
		Image QuestImage = GameObject.Find("/Canvas/QuestInfoPanel/Window/Quest").GetComponent <Image>();
		Text NameText = GameObject.Find("/Canvas/QuestInfoPanel/Window/Name").GetComponent <Text>();
		Text RewardText = GameObject.Find("/Canvas/QuestInfoPanel/Window/Reward").GetComponent <Text>();
		Text FoodCntText = GameObject.Find("/Canvas/QuestInfoPanel/Window/FoodCnt").GetComponent <Text>();
		// These two sit under ProgressBar, which an earlier bonus-quest view may have left
		// inactive, so they are reached through the panel's transform.
		RectTransform BarImage = QuestInfoPanel.transform.Find("Window/ProgressBar/Bar/Image").gameObject.GetComponent <RectTransform>();
		Text BarText = QuestInfoPanel.transform.Find("Window/ProgressBar/Text").gameObject.GetComponent <Text>();

		Text MonsterListText = GameObject.Find("/Canvas/QuestInfoPanel/Window/MonsterList").GetComponent <Text>();
		Text MonsterText1 = GameObject.Find("/Canvas/QuestInfoPanel/Window/MonsterPanel/Text1").GetComponent <Text>();
		Text MonsterText2 = GameObject.Find("/Canvas/QuestInfoPanel/Window/MonsterPanel/Text2").GetComponent <Text>();
		Text MonsterText3 = GameObject.Find("/Canvas/QuestInfoPanel/Window/MonsterPanel/Text3").GetComponent <Text>();
		Text MonsterText4 = GameObject.Find("/Canvas/QuestInfoPanel/Window/MonsterPanel/Text4").GetComponent <Text>();

		Text DropListText = GameObject.Find("/Canvas/QuestInfoPanel/Window/DropList").GetComponent <Text>();
		Text DropText1 = GameObject.Find("/Canvas/QuestInfoPanel/Window/DropPanel/Text1").GetComponent <Text>();
		Text DropText2 = GameObject.Find("/Canvas/QuestInfoPanel/Window/DropPanel/Text2").GetComponent <Text>();
		Text DropText3 = GameObject.Find("/Canvas/QuestInfoPanel/Window/DropPanel/Text3").GetComponent <Text>();
		Text DropText4 = GameObject.Find("/Canvas/QuestInfoPanel/Window/DropPanel/Text4").GetComponent <Text>();
		Text DropText5 = GameObject.Find("/Canvas/QuestInfoPanel/Window/DropPanel/Text5").GetComponent <Text>();
		Text DropText6 = GameObject.Find("/Canvas/QuestInfoPanel/Window/DropPanel/Text6").GetComponent <Text>();

		// Reached through the panel's transform: a bonus quest's information hides the bar, and
		// Find skips it then.
		GameObject Bar = QuestInfoPanel.transform.Find("Window/ProgressBar").gameObject;

		QuestImage.sprite = Resources.Load<Sprite>("Quest/quest" + ind.ToString("00") );
		FoodCntText.text = DataSto.GetQuestFood(ind).ToString();

		// Regular quests list four monsters and six drops with ids ind*10+1 and up; bonus quests
		// (50 and above) have one monster and one drop in the group ind*10, and no progress bar.
		if(ind < 50)
		{
			NameText.text = ind.ToString("00") + "." + DataSto.GetQuestName(ind);
			Bar.SetActive(true);
			float wRate = DataSto.GetQuestClearRate(ind);
			BarImage.anchorMax = new Vector2(wRate, 1);
			wRate = Mathf.Floor(wRate * 1000.0f);

			// For ind 3 this asks for monsters 31 to 34, and the drops below are 31 to 36.
			MonsterText1.text = DataSto.GetMonsterName(ind * 10 + 1);
			MonsterText2.text = DataSto.GetMonsterName(ind * 10 + 2);
			MonsterText3.text = DataSto.GetMonsterName(ind * 10 + 3);
			MonsterText4.text = DataSto.GetMonsterName(ind * 10 + 4);

			DropText1.text = DataSto.GetDropItemName(ind * 10 + 1);
			DropText2.text = DataSto.GetDropItemName(ind * 10 + 2);
			DropText3.text = DataSto.GetDropItemName(ind * 10 + 3);
			DropText4.text = DataSto.GetDropItemName(ind * 10 + 4);
			DropText5.text = DataSto.GetDropItemName(ind * 10 + 5);
			DropText6.text = DataSto.GetDropItemName(ind * 10 + 6);

			if(DataSto.language == "Japanese")
			{
				RewardText.text = "クエスト報酬：" + DataSto.GetQuestReward(ind).ToString("N0") + "G";
				BarText.text = "進行度：" + (wRate / 10).ToString() + "%";
			}
			else
			{
				RewardText.text = "Reward : " + DataSto.GetQuestReward(ind).ToString("N0") + "G";
				BarText.text = "Progress : " + (wRate / 10).ToString() + "%";
			}
		}
		else
		{
			NameText.text = "??." + DataSto.GetQuestName(ind);
			Bar.SetActive(false);

			// For bonus quest 51 the single monster and drop both use id 510.
			MonsterText1.text = DataSto.GetMonsterName(ind * 10);
			// The other slots are blanked so names left from a regular quest shown earlier don't
			// remain.
			MonsterText2.text = "";
			MonsterText3.text = "";
			MonsterText4.text = "";

			DropText1.text = DataSto.GetDropItemName(ind * 10);
			DropText2.text = "";
			DropText3.text = "";
			DropText4.text = "";
			DropText5.text = "";
			DropText6.text = "";

			if(DataSto.language == "Japanese")
			{
				RewardText.text = "ボーナスクエスト";
			}
			else
			{
				RewardText.text = "Bonus quest";
			}
		}

		if(DataSto.language == "Japanese")
		{
			TitleText.text = "- クエスト情報 -";
			MonsterListText.text = "出現モンスター：";
			DropListText.text = "ドロップアイテム：";
		}
		else
		{
			TitleText.text = "- Quest information -";
			MonsterListText.text = "Monster : ";
			DropListText.text = "Drop items : ";
		}
	}

	public void BtnQuestInfoClose()
	{
		QuestInfoPanel.SetActive(false);
	}

	/// <summary>
	/// Opens the confirmation panel for Sel. Values below 50 are regular quests, 50 to 99 are bonus
	/// quests and 100 or more means the boss. It then builds one member row for every four guild
	/// members, and each shown member's panel calls BtnSelectQuestMember with Sel and that member's
	/// index.
	/// </summary>
	public void BtnSelectQuest(int Sel)
	{
		ConfPanel.SetActive(true);

		Image QuestImage = GameObject.Find("/Canvas/ConfPanel/Window/Quest").GetComponent <Image>();
		Text NameText = GameObject.Find("/Canvas/ConfPanel/Window/Name").GetComponent <Text>();
		Text RewardText = GameObject.Find("/Canvas/ConfPanel/Window/Reward").GetComponent <Text>();
		Text FoodCntText = GameObject.Find("/Canvas/ConfPanel/Window/FoodCnt").GetComponent <Text>();
		Text TitleText = GameObject.Find("/Canvas/ConfPanel/Window/TitleText").GetComponent <Text>();
		Text CloseBtnText = GameObject.Find("/Canvas/ConfPanel/Window/BtnClose/Text").GetComponent <Text>();

		// Runs for every Sel, including boss values.
		FoodCntText.text = DataSto.GetQuestFood(Sel).ToString();

		if(Sel < 100)
		{
			QuestImage.sprite = Resources.Load<Sprite>("Quest/quest" + Sel.ToString("00") );
			FoodCntText.text = DataSto.GetQuestFood(Sel).ToString();
			if(DataSto.language == "Japanese")
			{
				TitleText.text = "クエストを受けるメンバーを選んでください。";
				CloseBtnText.text = "とじる";
			}
			else
			{
				TitleText.text = "Please choose a member to receive the quest.";
				CloseBtnText.text = "Close";
			}

			if(Sel < 50)
			{
				NameText.text = Sel.ToString("00") + "." + DataSto.GetQuestName(Sel);

				if(DataSto.language == "Japanese")
				{
					RewardText.text = "クエスト報酬：" + DataSto.GetQuestReward(Sel).ToString("N0") + "G";
				}
				else
				{
					RewardText.text = "Reward : " + DataSto.GetQuestReward(Sel).ToString("N0") + "G";
				}
			}
			else
			{
				NameText.text = "??." + DataSto.GetQuestName(Sel);

				if(DataSto.language == "Japanese")
				{
					RewardText.text = "ボーナスクエスト";
				}
				else
				{
					RewardText.text = "Bonus quest";
				}
			}
		}
		else
		{
			QuestImage.sprite = Resources.Load<Sprite>("Icon/btn_boss");
			// The boss name comes from the stored QuestBoss, not from Sel.
			NameText.text = DataSto.GetBossName(DataSto.QuestBoss);

			if(DataSto.language == "Japanese")
			{
				TitleText.text = "クエストを受けるメンバーを５名まで選んでください。";
				CloseBtnText.text = "とじる";
				RewardText.text = "ボス討伐クエスト";
			}
			else
			{
				TitleText.text = "Please choose up to 5 members to receive the quest.";
				CloseBtnText.text = "Close";
				RewardText.text = "Boss Battle";
			}
		}

		// Rounds up to whole rows of four. For example, 9 members give 2 rows plus 1 for the
		// remainder, so 3 rows; 0 members give no rows.
		int wCnt = DataSto.Guild_Member_ID.Count / 4;
		if(DataSto.Guild_Member_ID.Count % 4 > 0)
		{
			wCnt++;
		}

		// The member index continues across rows and goes up once per panel, so panel k of row r
		// shows member 4*r + k - 1. BtnSelectQuestMember reverses this mapping.
		int wInd = 0;
		for(int i = 0; i < wCnt; i++)
		{
			RectTransform wNode = Instantiate(SelectNode);
			wNode.SetParent(ConfContent, false);
			// BtnSelectQuestMember finds the row by this two-digit name to update one icon.
			wNode.name = "SelectNode" + i.ToString("00");

			GameObject wPanel1 = wNode.transform.Find("Panel1").gameObject;
			Image wImage1 = wNode.transform.Find("Panel1/CharaMask/CharaImage").gameObject.GetComponent<Image>();
			Text wLevel1 = wNode.transform.Find("Panel1/Level").gameObject.GetComponent <Text>();
			Text wTensei1 = wNode.transform.Find("Panel1/Tensei").gameObject.GetComponent <Text>();
			Image wRank1 = wNode.transform.Find("Panel1/Rank").gameObject.GetComponent<Image>();
			Image wQuest1 = wNode.transform.Find("Panel1/Quest").gameObject.GetComponent<Image>();

			GameObject wPanel2 = wNode.transform.Find("Panel2").gameObject;
			Image wImage2 = wNode.transform.Find("Panel2/CharaMask/CharaImage").gameObject.GetComponent<Image>();
			Text wLevel2 = wNode.transform.Find("Panel2/Level").gameObject.GetComponent <Text>();
			Text wTensei2 = wNode.transform.Find("Panel2/Tensei").gameObject.GetComponent <Text>();
			Image wRank2 = wNode.transform.Find("Panel2/Rank").gameObject.GetComponent<Image>();
			Image wQuest2 = wNode.transform.Find("Panel2/Quest").gameObject.GetComponent<Image>();

			GameObject wPanel3 = wNode.transform.Find("Panel3").gameObject;
			Image wImage3 = wNode.transform.Find("Panel3/CharaMask/CharaImage").gameObject.GetComponent<Image>();
			Text wLevel3 = wNode.transform.Find("Panel3/Level").gameObject.GetComponent <Text>();
			Text wTensei3 = wNode.transform.Find("Panel3/Tensei").gameObject.GetComponent <Text>();
			Image wRank3 = wNode.transform.Find("Panel3/Rank").gameObject.GetComponent<Image>();
			Image wQuest3 = wNode.transform.Find("Panel3/Quest").gameObject.GetComponent<Image>();

			GameObject wPanel4 = wNode.transform.Find("Panel4").gameObject;
			Image wImage4 = wNode.transform.Find("Panel4/CharaMask/CharaImage").gameObject.GetComponent<Image>();
			Text wLevel4 = wNode.transform.Find("Panel4/Level").gameObject.GetComponent <Text>();
			Text wTensei4 = wNode.transform.Find("Panel4/Tensei").gameObject.GetComponent <Text>();
			Image wRank4 = wNode.transform.Find("Panel4/Rank").gameObject.GetComponent<Image>();
			Image wQuest4 = wNode.transform.Find("Panel4/Quest").gameObject.GetComponent<Image>();

			// Slots past the end of the member list are hidden, so the last row can be partly
			// empty.
			if(DataSto.Guild_Member_ID.Count > wInd)
			{
				//居る
				wPanel1.SetActive(true);

				StrongestGuildClass.MemberData wData;
				// A member's details are stored as JSON under "MemberData" plus the member id. If
				// the key is missing, a new MemberData is used instead, and that member is shown
				// only if its level is above 0.
				if(ES3.KeyExists ("MemberData" + DataSto.Guild_Member_ID[wInd].ToString()) == true)
				{
					string wJson = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[wInd].ToString());
					wData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(wJson);
				}
				else
				{
					wData = new StrongestGuildClass.MemberData();
				}

				// Members with a level of 0 or less stay hidden and get no click listener, so they
				// cannot be assigned here.
				if(wData.level > 0)
				{
					//生存
					wImage1.sprite = Resources.Load<Sprite>("Member/chara" + wData.charaNo.ToString("00") );
					wLevel1.text = "Lv" + wData.level.ToString();
					if(wData.tensei > 0)
					{
						wTensei1.text = "+" + wData.tensei.ToString();
					}
					else
					{
						wTensei1.text = "";
					}
					if(wData.rank > 0)
					{
						//ランク
						wRank1.sprite = Resources.Load<Sprite>("Icon/rank" + wData.rank.ToString());
					}
					else
					{
						wRank1.sprite = Resources.Load<Sprite>("Others/NoneImage");
					}
					// The badge follows the state value: 1 to 99 shows that quest's image, 100 or
					// more shows the boss icon, and anything else shows the empty image.
					if(DataSto.Guild_Member_State[wInd] > 0)
					{
						if(DataSto.Guild_Member_State[wInd] < 100)
						{
							//クエスト
							wQuest1.sprite = Resources.Load<Sprite>("Quest/quest" + DataSto.Guild_Member_State[wInd].ToString("00") );
						}
						else
						{
							wQuest1.sprite = Resources.Load<Sprite>("Icon/btn_boss");
						}
					}
					else
					{
						wQuest1.sprite = Resources.Load<Sprite>("Others/NoneImage");
					}
					// Copied because wInd keeps rising through the loop. A closure over wInd
					// itself would pass the final count for every panel.
					int id = wInd;

					Button	wSelBtn = wNode.transform.Find("Panel1").gameObject.GetComponent<Button>();
					// Each opening clones fresh rows with fresh listeners; BtnQuestClose destroys
					// them, so listeners don't pile up across openings.
					wSelBtn.onClick.AddListener( () => BtnSelectQuestMember(Sel, id));
				}
				else
				{
					//未雇用（主に獣等）
					wPanel1.SetActive(false);
				}
			}
			else
			{
				//未雇用
				wPanel1.SetActive(false);
			}

			wInd++;

			// Panels 2 to 4 repeat the panel 1 steps for the next member index.
			if(DataSto.Guild_Member_ID.Count > wInd)
			{
				//居る
				wPanel2.SetActive(true);

				StrongestGuildClass.MemberData wData;
				if(ES3.KeyExists ("MemberData" + DataSto.Guild_Member_ID[wInd].ToString()) == true)
				{
					string wJson = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[wInd].ToString());
					wData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(wJson);
				}
				else
				{
					wData = new StrongestGuildClass.MemberData();
				}

				if(wData.level > 0)
				{
					//生存
					wImage2.sprite = Resources.Load<Sprite>("Member/chara" + wData.charaNo.ToString("00") );
					wLevel2.text = "Lv" + wData.level.ToString();
					if(wData.tensei > 0)
					{
						wTensei2.text = "+" + wData.tensei.ToString();
					}
					else
					{
						wTensei2.text = "";
					}
					if(wData.rank > 0)
					{
						//ランク
						wRank2.sprite = Resources.Load<Sprite>("Icon/rank" + wData.rank.ToString());
					}
					else
					{
						wRank2.sprite = Resources.Load<Sprite>("Others/NoneImage");
					}
					if(DataSto.Guild_Member_State[wInd] > 0)
					{
						if(DataSto.Guild_Member_State[wInd] < 100)
						{
							//クエスト
							wQuest2.sprite = Resources.Load<Sprite>("Quest/quest" + DataSto.Guild_Member_State[wInd].ToString("00") );
						}
						else
						{
							wQuest2.sprite = Resources.Load<Sprite>("Icon/btn_boss");
						}
					}
					else
					{
						wQuest2.sprite = Resources.Load<Sprite>("Others/NoneImage");
					}
					int id = wInd;

					Button	wSelBtn = wNode.transform.Find("Panel2").gameObject.GetComponent<Button>();
					wSelBtn.onClick.AddListener( () => BtnSelectQuestMember(Sel, id));
				}
				else
				{
					//未雇用（主に獣等）
					wPanel2.SetActive(false);
				}
			}
			else
			{
				//未雇用
				wPanel2.SetActive(false);
			}

			// Moves to the third slot of this row.
			wInd++;

			if(DataSto.Guild_Member_ID.Count > wInd)
			{
				//居る
				wPanel3.SetActive(true);

				StrongestGuildClass.MemberData wData;
				if(ES3.KeyExists ("MemberData" + DataSto.Guild_Member_ID[wInd].ToString()) == true)
				{
					string wJson = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[wInd].ToString());
					wData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(wJson);
				}
				else
				{
					wData = new StrongestGuildClass.MemberData();
				}

				if(wData.level > 0)
				{
					//生存
					wImage3.sprite = Resources.Load<Sprite>("Member/chara" + wData.charaNo.ToString("00") );
					wLevel3.text = "Lv" + wData.level.ToString();
					if(wData.tensei > 0)
					{
						wTensei3.text = "+" + wData.tensei.ToString();
					}
					else
					{
						wTensei3.text = "";
					}
					if(wData.rank > 0)
					{
						//ランク
						wRank3.sprite = Resources.Load<Sprite>("Icon/rank" + wData.rank.ToString());
					}
					else
					{
						wRank3.sprite = Resources.Load<Sprite>("Others/NoneImage");
					}
					if(DataSto.Guild_Member_State[wInd] > 0)
					{
						if(DataSto.Guild_Member_State[wInd] < 100)
						{
							//クエスト
							wQuest3.sprite = Resources.Load<Sprite>("Quest/quest" + DataSto.Guild_Member_State[wInd].ToString("00") );
						}
						else
						{
							wQuest3.sprite = Resources.Load<Sprite>("Icon/btn_boss");
						}
					}
					else
					{
						wQuest3.sprite = Resources.Load<Sprite>("Others/NoneImage");
					}
					int id = wInd;

					Button	wSelBtn = wNode.transform.Find("Panel3").gameObject.GetComponent<Button>();
					wSelBtn.onClick.AddListener( () => BtnSelectQuestMember(Sel, id));
				}
				else
				{
					//未雇用（主に獣等）
					wPanel3.SetActive(false);
				}
			}
			else
			{
				//未雇用
				wPanel3.SetActive(false);
			}

			// Moves to the fourth slot of this row.
			wInd++;

			if(DataSto.Guild_Member_ID.Count > wInd)
			{
				//居る
				wPanel4.SetActive(true);

				StrongestGuildClass.MemberData wData;
				if(ES3.KeyExists ("MemberData" + DataSto.Guild_Member_ID[wInd].ToString()) == true)
				{
					string wJson = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[wInd].ToString());
					wData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(wJson);
				}
				else
				{
					wData = new StrongestGuildClass.MemberData();
				}

				if(wData.level > 0)
				{
					//生存
					wImage4.sprite = Resources.Load<Sprite>("Member/chara" + wData.charaNo.ToString("00") );
					wLevel4.text = "Lv" + wData.level.ToString();
					if(wData.tensei > 0)
					{
						wTensei4.text = "+" + wData.tensei.ToString();
					}
					else
					{
						wTensei4.text = "";
					}
					if(wData.rank > 0)
					{
						//ランク
						wRank4.sprite = Resources.Load<Sprite>("Icon/rank" + wData.rank.ToString());
					}
					else
					{
						wRank4.sprite = Resources.Load<Sprite>("Others/NoneImage");
					}
					if(DataSto.Guild_Member_State[wInd] > 0)
					{
						if(DataSto.Guild_Member_State[wInd] < 100)
						{
							//クエスト
							wQuest4.sprite = Resources.Load<Sprite>("Quest/quest" + DataSto.Guild_Member_State[wInd].ToString("00") );
						}
						else
						{
							wQuest4.sprite = Resources.Load<Sprite>("Icon/btn_boss");
						}
					}
					else
					{
						wQuest4.sprite = Resources.Load<Sprite>("Others/NoneImage");
					}
					int id = wInd;

					Button	wSelBtn = wNode.transform.Find("Panel4").gameObject.GetComponent<Button>();
					wSelBtn.onClick.AddListener( () => BtnSelectQuestMember(Sel, id));
				}
				else
				{
					//未雇用（主に獣等）
					wPanel4.SetActive(false);
				}
			}
			else
			{
				//未雇用
				wPanel4.SetActive(false);
			}

			// Leaves wInd at the first member of the next row.
			wInd++;
		}
	}

	/// <summary>
	/// Closes the confirmation panel. It destroys the member rows that BtnSelectQuest cloned, then
	/// refreshes participant counts and totals, which member assignments may have changed.
	/// </summary>
	public void BtnQuestClose()
	{
		//メンバーノード削除
		Transform MemberNodeLists = GameObject.Find("/Canvas/ConfPanel/Window/Scroll View/Viewport/Content").transform;
		// DestroyImmediate removes each child at once, so childCount shrinks during the loop.
		// Walking from the last index keeps every remaining index valid, and the old SelectNode
		// names are gone before the panel can be rebuilt.
		for(int i = MemberNodeLists.childCount - 1; i >= 0; --i)
		{
			UnityEngine.Object.DestroyImmediate(MemberNodeLists.GetChild(i).gameObject);
		}

		// Hidden only after the Find above, which needs the panel active.
		ConfPanel.SetActive(false);

		//参加人数更新（ボーナスクエスト50～52を含む）
		for(int i = 1; i <= 52; i++)
		{
			if(i > DataSto.QuestListMax && i < 50)
			{
				continue;
			}
			// Through Content's transform, which also reaches the hidden bonus nodes.
			Text Join = Content.Find("QuestNode" + i.ToString("00") + "/Join").gameObject.GetComponent <Text>();
			if(DataSto.language == "Japanese")
			{
				Join.text = "クエスト受付人数：" + DataSto.GetQuestJoin(i).ToString() + "人";
			}
			else
			{
				Join.text = DataSto.GetQuestJoin(i).ToString() + " participants";
			}
		}

		Text WaitText = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent <Text>();
		Text CostText = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent <Text>();
		
		// Assignments change both the free-member count and the food total, so both are recomputed
		// here.
		WaitText.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
		CostText.text = DataSto.GetQuestTotalFood().ToString();
	}

	public void BtnEventClose()
	{
		EventPanel.SetActive(false);
	}

	/// <summary>
	/// Opens the help window with a localized title and a message built one line at a time. Start
	/// also calls it on the first visit.
	/// </summary>
	public void BtnHelpOpen()
	{
		HelpPanel.SetActive(true);

		Text TitleText = GameObject.Find("/Canvas/HelpPanel/Window/MsgTitle").GetComponent <Text>();
		Text MessageText = GameObject.Find("/Canvas/HelpPanel/Window/InfoText/Text").GetComponent <Text>();

		if(DataSto.language == "Japanese")
		{
			TitleText.text = "- ヘルプ -";
			MessageText.text = "クエスト画面ではクエストを受ける事ができます。\n";
			MessageText.text += "クエストを実行する為にはクエストに応じた数の食料が必要です。\n";
			MessageText.text += "クエストを成功させるたびに進行度が上昇し、100％になるとボスモンスターが出現します。\n";
			MessageText.text += "クエストが失敗するとクエスト中に拾ったアイテムはすべて失います。\n";
			MessageText.text += "ボス討伐クエストは最大5人まで参加する事ができます。\n";
			MessageText.text += "クエストはギルドホーム画面から一日の終わりボタンを押すことで実行されます。";
		}
		else
		{
			TitleText.text = "- Help -";
			MessageText.text = "On the quest screen you can receive quests.\n";
			MessageText.text += "In order to execute the quest, food corresponding to the quest is necessary.\n";
			MessageText.text += "Each time you make a quest successfully, the degree of progress rises, and when it reaches 100%, the boss monster appears.\n";
			MessageText.text += "If the quest fails, all items picked up are lost.\n";
			MessageText.text += "Boss quest can participate up to 5 people.\n";
			MessageText.text += "Quests are executed by pushing the end of the day button from the guild home.";
		}
	}

	public void BtnHelpClose()
	{
		HelpPanel.SetActive(false);
	}

	/// <summary>
	/// Toggles member ind between quest que and no quest. For boss selections it enforces a cap of
	/// five members on the boss. It saves the state list and then redraws only that member's badge.
	/// </summary>
	private void BtnSelectQuestMember(int que, int ind)
	{
		bool wOk = true;
		if(que >= 100)
		{
			//ボスなら
			int wCnt = 0;
			// Counts every member whose state is 100 or more, across the whole guild.
			for(int i = 0; i < DataSto.Guild_Member_State.Count; i++)
			{
				if(DataSto.Guild_Member_State[i] >= 100)
				{
					wCnt++;
				}
			}
			// For example, with five members already on the boss, a sixth tap does nothing.
			if(wCnt >= 5)
			{
				//5人以上なら
				wOk = false;
			}
			// A member already on this boss can always be tapped, so it can be taken off even when
			// the cap is full.
			if(DataSto.Guild_Member_State[ind] == que)
			{
				wOk = true;
			}
		}
		if(wOk)
		{
			// Tapping the same quest again clears it to 0. Any other value, including a different
			// quest, is replaced outright.
			if(DataSto.Guild_Member_State[ind] == que)
			{
				DataSto.Guild_Member_State[ind] = 0;
			}
			else
			{
				DataSto.Guild_Member_State[ind] = que;
			}
			// The whole list is saved after every single change.
			ES3.Save<List<int>>("Guild_Member_State", DataSto.Guild_Member_State);

			// For example, ind 6 gives row 1 and panel 3, which finds "SelectNode01/Panel3/Quest".
			int wRow = ind / 4;
			int wInd = (ind % 4) + 1;
			Image wQuest1 = GameObject.Find("/Canvas/ConfPanel/Window/Scroll View/Viewport/Content/SelectNode" + wRow.ToString("00") + "/Panel" + wInd.ToString() + "/Quest").GetComponent<Image>();
			if(DataSto.Guild_Member_State[ind] > 0)
			{
				if(DataSto.Guild_Member_State[ind] < 100)
				{
					//クエスト
					wQuest1.sprite = Resources.Load<Sprite>("Quest/quest" + DataSto.Guild_Member_State[ind].ToString("00") );
				}
				else
				{
					wQuest1.sprite = Resources.Load<Sprite>("Icon/btn_boss");
				}
			}
			else
			{
				wQuest1.sprite = Resources.Load<Sprite>("Others/NoneImage");
			}

			// Plays only when a change was applied, so a tap blocked by the boss cap is silent.
			SoundBGM[1].PlayOneShot(SoundBGM[1].clip);
		}
	}
}
