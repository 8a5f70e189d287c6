/*
 * Runs the training room screen, where a player picks one of four menus (level up, learn skill,
 * change skill level, rank up) and then a guild member. Awake and Start lay out the screen, fill
 * in the labels and hide every panel. BtnSelectMenu records the menu in SelectMenu and builds one
 * card per member; a card's button calls BtnSelectConf, which opens the panel for that menu. The
 * accept buttons load the member saved under "MemberData" plus its ID, change and save it, then
 * redraw both the open panel and that member's card. SelectMenu, SelectNode, LevelUpPrice and
 * SelectSkillNo carry each choice from one button handler to the next.
 */
using UnityEngine;
using UnityEngine.UI;

public class TraningController : MonoBehaviour
{
	/// <summary>
	/// Menu cards that sit under the same scroll Content as the character cards; they are all shown
	/// or all hidden together.
	/// </summary>
	public GameObject[] KunrenNode ;
	/// <summary>
	/// Template cloned once per listed member by CreateMemberList; each clone must have the child
	/// paths that method and SelectNodeUpdate look up by name.
	/// </summary>
	public RectTransform CharaNode ;
	public GameObject BtnBack ;
	public GameObject LevelUpPanel ;
	public GameObject SkillPanel ;
	public GameObject SkillConfPanel ;
	public GameObject RankConfPanel ;
	public GameObject ResultPanel ;
	/// <summary>
	/// Template for the floating money text; BtnLevelUpAccept clones it under MoneyPanel and sets
	/// the amount spent on its AddTextCntroller.
	/// </summary>
	public GameObject PopAddText;

	/// <summary>
	/// Shared game state looked up by object name in Awake; every handler reads language, money,
	/// the ItemList counts and Guild_Member_ID from it.
	/// </summary>
	private DataStorage DataSto ;
	/// <summary>
	/// All AudioSources on this object, in component order. Start sets the volume of the first
	/// four, so at least four must be attached; index 0 plays after a level up or skill change, 1
	/// after a rank-up success, 2 after a failure.
	/// </summary>
	private AudioSource[] SoundBGM ;
	/// <summary>
	/// 0 means no menu is chosen; 1 to 4 match the menu branches in BtnSelectConf. The accept
	/// handlers check it to decide which item and which rule apply.
	/// </summary>
	private int SelectMenu ;
	/// <summary>
	/// Index into DataSto.Guild_Member_ID, not into the visible card list, because skipped members
	/// leave gaps. It is also the two-digit suffix of the card name.
	/// </summary>
	private int SelectNode ;
	/// <summary>
	/// Money the next level costs for the selected member. BtnLevelUpAccept does nothing while it
	/// is 0, so it is reset whenever a member is picked.
	/// </summary>
	private int LevelUpPrice ;
	/// <summary>
	/// Skill slot 1, 2 or 3 picked in the skill panel; it selects the skill and sLv field pair to
	/// read or overwrite.
	/// </summary>
	private int SelectSkillNo ;

	/// <summary>
	/// Runs before Start, so DataSto and SoundBGM are set before Start reads them.
	/// </summary>
	void Awake ()
	{
		// Needs an object named "DataStorage" in the scene with a DataStorage component.
		DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
		SoundBGM = GetComponents<AudioSource> ();

		// フッダーの分を空ける
		RectTransform viewport = GameObject.Find("/Canvas/KunrenList/Scroll View/Viewport").GetComponent<RectTransform>();
		// Stretches the viewport to fill its whole parent list area on both axes.
		viewport.anchorMin = new Vector2(0.0f, 0.00f);
		viewport.anchorMax = new Vector2(1.0f, 1.00f);
	}

	/// <summary>
	/// Fills the status bar and the menu labels, then returns the screen to its first state: menu
	/// cards visible, back button and all five panels hidden, selections cleared.
	/// </summary>
	void Start ()
	{
		// When AdsCancel is above zero, the button bar takes the bottom 11% of the canvas and the
		// list starts right above it at 0.11.
		if (DataSto.AdsCancel > 0) {
			RectTransform rectTransform = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
			rectTransform.anchorMin = new Vector2(0.0f, 0.00f);
			rectTransform.anchorMax = new Vector2(1.0f, 0.11f);

			RectTransform rectTransform1 = GameObject.Find("/Canvas/KunrenList").GetComponent<RectTransform>();
			rectTransform1.anchorMin = new Vector2(0.0f, 0.11f);
		}

		// テキスト取得
		Text moneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
		Text foodText = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();
		Text manaText = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
		Text waitText = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
		Text costText = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();

		// N0 adds group separators and no decimals, so 12345 shows as "12,345" under a culture
		// that groups with commas.
		moneyText.text = DataSto.money.ToString ("N0");
		foodText.text = DataSto.food.ToString ();
		manaText.text = DataSto.mana.ToString ();
		// Shown as members waiting over all members, for example "3 / 8".
		waitText.text = DataSto.GetWaitMember ().ToString () + " / " + DataSto.Guild_Member_ID.Count.ToString ();
		costText.text = DataSto.GetQuestTotalFood ().ToString () ;

		// Every menu card is switched on here; BtnSelectMenu hides them and BtnBackMenu shows them
		// again.
		for (int i = 0; i < KunrenNode.Length; i++) {
			KunrenNode[i].SetActive(true) ;
		}

		Text kunrenText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
		Text menuTitle = GameObject.Find("/Canvas/KunrenList/ListTitle").GetComponent<Text>();

		Text menu1Name = GameObject.Find("/Canvas/KunrenList/Scroll View/Viewport/Content/KunrenNode1/Name").GetComponent<Text>();
		Text menu1Info = GameObject.Find("/Canvas/KunrenList/Scroll View/Viewport/Content/KunrenNode1/Info").GetComponent<Text>();
		Text menu2Name = GameObject.Find("/Canvas/KunrenList/Scroll View/Viewport/Content/KunrenNode2/Name").GetComponent<Text>();
		Text menu2Info = GameObject.Find("/Canvas/KunrenList/Scroll View/Viewport/Content/KunrenNode2/Info").GetComponent<Text>();
		Text menu3Name = GameObject.Find("/Canvas/KunrenList/Scroll View/Viewport/Content/KunrenNode3/Name").GetComponent<Text>();
		Text menu3Info = GameObject.Find("/Canvas/KunrenList/Scroll View/Viewport/Content/KunrenNode3/Info").GetComponent<Text>();
		Text menu4Name = GameObject.Find("/Canvas/KunrenList/Scroll View/Viewport/Content/KunrenNode4/Name").GetComponent<Text>();
		Text menu4Info = GameObject.Find("/Canvas/KunrenList/Scroll View/Viewport/Content/KunrenNode4/Info").GetComponent<Text>();

		// Any language value other than "Japanese" gets the English text; the same two-way test is
		// used on every screen below.
		if (DataSto.language == "Japanese") {
			kunrenText.text = "訓練部屋";
			menuTitle.text = "訓練メニューを選択してください。";

			menu1Name.text = "レベルアップ";
			menu1Info.text = "お金を使ってレベルアップします。";

			menu2Name.text = "スキル覚醒";
			menu2Info.text = "アイテムを消費して新たなスキルをランダムで覚えます。";

			menu3Name.text = "スキル効果変更";
			menu3Info.text = "アイテムを消費してスキル効果をランダムで変更します。";

			menu4Name.text = "ランクアップ";
			menu4Info.text = "アイテムを消費してキャラランクを低確率でアップします。";
		} else {
			kunrenText.text = "Training room";
			menuTitle.text = "Please select the training menu.";
			
			menu1Name.text = "Level up";
			menu1Info.text = "Level up using money.";
			
			menu2Name.text = "Skill arousal";
			menu2Info.text = "Consume items and learn new skills randomly.";
			
			menu3Name.text = "Skill effect change";
			menu3Info.text = "Consuming items, randomly change the skill effect.";
			
			menu4Name.text = "Rank up";
			menu4Info.text = "Consuming items and rank up with low probability.";
		}

		// Only the first four sources are set, so a fifth would keep the volume set in the scene.
		SoundBGM[0].volume = DataSto.sound_volume ;
		SoundBGM[1].volume = DataSto.sound_volume ;
		SoundBGM[2].volume = DataSto.sound_volume ;
		SoundBGM[3].volume = DataSto.sound_volume ;
		
		// Hidden at start so only the menu list shows; each panel is later opened by its own
		// handler and closed by its own close button.
		BtnBack.SetActive (false);
		LevelUpPanel.SetActive (false) ;
		SkillPanel.SetActive (false) ;
		SkillConfPanel.SetActive (false) ;
		RankConfPanel.SetActive (false) ;
		ResultPanel.SetActive (false) ;

		// 0 means nothing is chosen; because LevelUpPrice is 0, BtnLevelUpAccept does nothing
		// until a member is picked in menu 1.
		SelectMenu = 0 ;
		SelectNode = 0 ;
		LevelUpPrice = 0 ;
		SelectSkillNo = 0 ;
	}


	/// <summary>
	/// Button handler for one of the four menu cards, with menu 1 to 4. It swaps the menu cards for
	/// a list of member cards, so it should run once per visit to the menu list; calling it twice
	/// before BtnBackMenu would add a second set of cards with the same names.
	/// </summary>
	public void BtnSelectMenu(int menu)
	{
		// Stored for BtnSelectConf and the accept handlers, which branch on it.
		SelectMenu = menu ;
		BtnBack.SetActive (true);

		// メニュー画面の非表示
		for (int i = 0; i < KunrenNode.Length; i++) {
			KunrenNode[i].SetActive(false) ;
		}

		Text menuTitle = GameObject.Find("/Canvas/KunrenList/ListTitle").GetComponent<Text>();
		
		if (DataSto.language == "Japanese") {
			menuTitle.text = "キャラクターを選択してください。";
		} else {
			menuTitle.text = "Please select a character.";
		}

		// キャラリスト作成
		CreateMemberList () ;
	}


	/// <summary>
	/// Undoes BtnSelectMenu: clears the menu choice, shows the menu cards again and removes the
	/// member cards, so the next BtnSelectMenu starts from an empty list.
	/// </summary>
	public void BtnBackMenu()
	{
		// With SelectMenu at 0, BtnSelectConf opens no panel.
		SelectMenu = 0 ;
		BtnBack.SetActive (false);
		
		// 訓練メニューの表示
		for (int i = 0; i < KunrenNode.Length; i++) {
			KunrenNode[i].SetActive(true) ;
		}

		Text menuTitle = GameObject.Find("/Canvas/KunrenList/ListTitle").GetComponent<Text>();
		
		if (DataSto.language == "Japanese") {
			menuTitle.text = "訓練メニューを選択してください。";
		} else {
			menuTitle.text = "Please select the training menu.";
		}

		// キャラ表示の削除
		Transform parentObject = GameObject.Find ("/Canvas/KunrenList/Scroll View/Viewport/Content").transform;
		// Goes from the last child to the first and removes only children whose name starts with
		// "CharaNode", so the KunrenNode menu cards under the same Content stay.
		for (int i = parentObject.childCount - 1; i >= 0; i--) {
			if (parentObject.GetChild (i).gameObject.name.StartsWith ("CharaNode")) {
				Destroy (parentObject.GetChild (i).gameObject);
			}
		}
	}


	// キャラクターリストを作成
	void CreateMemberList()
	{
		// Builds one card per guild member whose data is saved and whose level is above 0, in
		// Guild_Member_ID order. Each card shows the member's portrait, level, rebirth count, rank
		// icon, name, job, four stats with skill bonuses, and equipment icons and levels.
		StrongestGuildClass.MemberData md;
		
		RectTransform scrollContent = GameObject.Find("/Canvas/KunrenList/Scroll View/Viewport/Content").GetComponent<RectTransform>();

		// i is the position in Guild_Member_ID. Skipped members leave gaps in the card names, such
		// as CharaNode00 followed by CharaNode02.
		for (int i = 0; i < DataSto.Guild_Member_ID.Count; i++) {
			// Members with no save entry under this key get no card.
			if (ES3.KeyExists ("MemberData" + DataSto.Guild_Member_ID[i].ToString ())) {
				string json = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[i].ToString ());
				md = JsonUtility.FromJson<StrongestGuildClass.MemberData>(json);
				// Level 0 or less counts as not a real member, and no card is made.
				if (md.level > 0) {
					// SetParent with worldPositionStays false keeps the prefab's local layout
					// under the scroll Content.
					RectTransform RT = Instantiate (CharaNode);
					RT.SetParent (scrollContent, false);
					// The suffix is the index in Guild_Member_ID with two digits, for example
					// index 7 gives "CharaNode07". SelectNodeUpdate finds the card by this exact
					// name, and BtnBackMenu matches on the prefix.
					RT.name = "CharaNode" + i.ToString ("00");

					// ボタンイベント作成
					int n = i;
					// The copy n, not the loop variable i, is captured, so each button passes its
					// own index. A captured i would hold its value when the loop ended.
					Button loadButton = RT.GetComponentInChildren<Button>();
					loadButton.onClick.AddListener(() => BtnSelectConf(n));

					// 画像と文字取得
					Image charaImg = RT.transform.Find("CharaMask/CharaImage").gameObject.GetComponent<Image>();
					Text levelText = RT.transform.Find("CharaMask/Level").gameObject.GetComponent<Text>();
					Text tenseiText = RT.transform.Find("CharaMask/Tensei").gameObject.GetComponent<Text>();
					Image rankImg = RT.transform.Find("Rank").gameObject.GetComponent<Image>();
					Text nameText = RT.transform.Find("Name").gameObject.GetComponent<Text>();
					Text jobText = RT.transform.Find("Job").gameObject.GetComponent<Text>();
					Text hpText = RT.transform.Find("Hp").gameObject.GetComponent<Text>();
					Text spdText = RT.transform.Find("Spd").gameObject.GetComponent<Text>();
					Text atkText = RT.transform.Find("Atk").gameObject.GetComponent<Text>();
					Text defText = RT.transform.Find("Def").gameObject.GetComponent<Text>();
					Image equip1 = RT.transform.Find("Equip1").gameObject.GetComponent<Image>();
					Text equip1Text = RT.transform.Find("Equip1/Text").gameObject.GetComponent<Text>();

					Image equip2 = RT.transform.Find("Equip2").gameObject.GetComponent<Image>();
					Text equip2Text = RT.transform.Find("Equip2/Text").gameObject.GetComponent<Text>();

					// The portrait path uses a two-digit charaNo, for example 5 gives
					// "Member/chara05".
					charaImg.sprite = Resources.Load<Sprite> ("Member/chara" + md.charaNo.ToString ("00"));
					levelText.text = "Lv" + md.level.ToString ();

					// A rebirth count shows as "+2"; zero leaves the label empty.
					if (md.tensei > 0) {
						tenseiText.text = "+" + md.tensei.ToString ();
					} else {
						tenseiText.text = string.Empty;
					}

					// Ranks 1 and up load "Icon/rank" plus the number; 0 or below shows the empty
					// image.
					if (md.rank > 0) {
						rankImg.sprite = Resources.Load<Sprite> ("Icon/rank" + md.rank.ToString ());
					} else {
						rankImg.sprite = Resources.Load<Sprite> ("Others/NoneImage");
					}

					if (DataSto.language == "Japanese") {
						nameText.text = "名前：" + md.name ;
						jobText.text = "職業：" + DataSto.GetJobName(md.job);
						hpText.text = "HP：";
						atkText.text = "攻撃力：";
						defText.text = "防御力：";
						spdText.text = "速度：";
					} else {
						nameText.text = "Name : " + md.name ;
						jobText.text = "Job : " + DataSto.GetJobName(md.job);
						hpText.text = "HP : ";
						atkText.text = "ATK : ";
						defText.text = "DEF : ";
						spdText.text = "SPD : ";
					}

					// Bonus ratio per stat, in order HP, ATK, DEF, SPD, filled from skill numbers
					// 1 to 4. Skill number k maps to index k-1, and its level divided by 100 is
					// the ratio, so sLv 25 gives 0.25. If two slots hold the same skill, the later
					// slot wins.
					float[] SkillRate = {0f,0f,0f,0f} ;
					for (int j = 0; j < 4; j++) {
						if (md.skill1 == j + 1) {
							SkillRate [j] = (float)md.sLv1 / 100 ;
						}
						if (md.skill2 == j + 1) {
							SkillRate[j] = (float)md.sLv2 / 100 ;
						}
						if (md.skill3 == j + 1) {
							SkillRate[j] = (float)md.sLv3 / 100 ;
						}
					}
					// The shown stat adds the truncated bonus: hp 203 with ratio 0.25 shows 203 +
					// (int)50.75 = 253. Boosted values are drawn in cyan; other values keep the
					// prefab color because the card is new.
					if (SkillRate [0] > 0) {
						hpText.text += (md.hp + (int)(md.hp * SkillRate [0])).ToString ();
						hpText.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
					} else {
						hpText.text += md.hp.ToString ();
					}
					if (SkillRate [1] > 0) {
						atkText.text += (md.atk + (int)(md.atk * SkillRate [1])).ToString ();
						atkText.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
					} else {
						atkText.text += md.atk.ToString ();
					}
					if (SkillRate [2] > 0) {
						defText.text += (md.def + (int)(md.def * SkillRate [2])).ToString ();
						defText.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
					} else {
						defText.text += md.def.ToString ();
					}
					if (SkillRate [3] > 0) {
						spdText.text += (md.spd + (int)(md.spd * SkillRate [3])).ToString ();
						spdText.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
					} else {
						spdText.text += md.spd.ToString ();
					}
					// Jobs 0 to 6 pick weapon and armor icons. Any other job leaves the prefab's
					// sprites as they are.
					switch (md.job) {
					case 0://格闘家
						equip1.sprite = Resources.Load<Sprite> ("Icon/weapon1");
						equip2.sprite = Resources.Load<Sprite> ("Icon/armor1");
						break;
					case 1://剣士
						equip1.sprite = Resources.Load<Sprite> ("Icon/weapon1");
						equip2.sprite = Resources.Load<Sprite> ("Icon/armor1");
						break;
					case 2://盗賊
						equip1.sprite = Resources.Load<Sprite> ("Icon/weapon2");
						equip2.sprite = Resources.Load<Sprite> ("Icon/armor1");
						break;
					case 3://狩人
						equip1.sprite = Resources.Load<Sprite> ("Icon/weapon3");
						equip2.sprite = Resources.Load<Sprite> ("Icon/armor2");
						break;
					case 4://槍士
						equip1.sprite = Resources.Load<Sprite> ("Icon/weapon4");
						equip2.sprite = Resources.Load<Sprite> ("Icon/armor2");
						break;
					case 5://魔術師
						equip1.sprite = Resources.Load<Sprite> ("Icon/weapon5");
						equip2.sprite = Resources.Load<Sprite> ("Icon/armor3");
						break;
					case 6://魔法使い
						equip1.sprite = Resources.Load<Sprite> ("Icon/weapon6");
						equip2.sprite = Resources.Load<Sprite> ("Icon/armor3");
						break;
					}

					// Equipment levels come from md.weapon and md.armor whatever the job.
					equip1Text.text = "Lv" + md.weapon.ToString();
					equip2Text.text = "Lv" + md.armor.ToString();
				} /* end of if (md.level > 0) */
			} /* end of if (ES3.KeyExists ("MemberData" + Guild_Member_ID[i].ToString ())) */
		}
	}


	// キャラ選択
	public void BtnSelectConf(int ind)
	{
		// Remembers which member the panel is about; the accept handlers reload this member from
		// storage rather than keeping md.
		SelectNode = ind ;
		// Cleared first so that, outside menu 1, a level-up price left from an earlier member
		// cannot be spent.
		LevelUpPrice = 0 ;

		// キャラ情報取得
		if (ES3.KeyExists ("MemberData" + DataSto.Guild_Member_ID [SelectNode].ToString ())) {
			string json = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString ());
			// Everything below uses this fresh copy from storage. If the key is missing, no panel
			// opens.
			StrongestGuildClass.MemberData md = JsonUtility.FromJson<StrongestGuildClass.MemberData>(json);

			// メニュー分岐
			if (SelectMenu == 1) {
				// レベルアップ
				LevelUpPanel.SetActive(true) ;

				// オブジェクト取得
				Text LugTitle = GameObject.Find("/Canvas/LevelUpPanel/Window/MsgTitle").GetComponent<Text>();
				Text LugLevel = GameObject.Find("/Canvas/LevelUpPanel/Window/Level").GetComponent<Text>();
				Text LugTensei = GameObject.Find("/Canvas/LevelUpPanel/Window/Tensei").GetComponent<Text>();
				Image LugRank = GameObject.Find("/Canvas/LevelUpPanel/Window/Rank").GetComponent<Image>();
				Text LugName = GameObject.Find("/Canvas/LevelUpPanel/Window/Name").GetComponent<Text>();
				Text LugJob = GameObject.Find("/Canvas/LevelUpPanel/Window/Job").GetComponent<Text>();
				Text LugHp = GameObject.Find("/Canvas/LevelUpPanel/Window/Hp").GetComponent<Text>();
				Text LugSpd = GameObject.Find("/Canvas/LevelUpPanel/Window/Spd").GetComponent<Text>();
				Text LugAtk = GameObject.Find("/Canvas/LevelUpPanel/Window/Atk").GetComponent<Text>();
				Text LugDef = GameObject.Find("/Canvas/LevelUpPanel/Window/Def").GetComponent<Text>();
				Image LugEquip1 = GameObject.Find("/Canvas/LevelUpPanel/Window/Equip1").GetComponent<Image>();
				Text LugEquip1Text = GameObject.Find("/Canvas/LevelUpPanel/Window/Equip1/Text").GetComponent<Text>();
				Image LugEquip2 = GameObject.Find("/Canvas/LevelUpPanel/Window/Equip2").GetComponent<Image>();
				Text LugEquip2Text = GameObject.Find("/Canvas/LevelUpPanel/Window/Equip2/Text").GetComponent<Text>();
				Text LugExpText = GameObject.Find("/Canvas/LevelUpPanel/Window/Exp").GetComponent<Text>();
				Text LugPriceText = GameObject.Find("/Canvas/LevelUpPanel/Window/PriceText").GetComponent<Text>();
				Text LugPrice = GameObject.Find("/Canvas/LevelUpPanel/Window/Price").GetComponent<Text>();
				Text LugModeY = GameObject.Find("/Canvas/LevelUpPanel/Window/BtnYES/Text").GetComponent<Text>();
				Text LugModeN = GameObject.Find("/Canvas/LevelUpPanel/Window/BtnNo/Text").GetComponent<Text>();

				// The level-up cost in money is the member's exp value, which BtnLevelUpAccept
				// later sets from GetNextLevelEXP.
				LevelUpPrice = md.exp ;	// 必要金額

				// Red price text marks a level up the player cannot afford; BtnLevelUpAccept does
				// the real check.
				if (LevelUpPrice <= DataSto.money) {
					LugPriceText.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
					LugPrice.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				} else {
					LugPriceText.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
					LugPrice.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
				}

				// ランク
				if (md.rank > 0) {
					// Same rank-icon rule as the list cards: 0 or below shows the empty image.
					LugRank.sprite = Resources.Load<Sprite> ("Icon/rank" + md.rank.ToString ());
				} else {
					LugRank.sprite = Resources.Load<Sprite> ("Others/NoneImage");
				}

				// Same job-to-icon table as CreateMemberList. An unknown job keeps whatever
				// sprites the panel last showed.
				switch (md.job) {
				case 0://格闘家
					LugEquip1.sprite = Resources.Load<Sprite> ("Icon/weapon1");
					LugEquip2.sprite = Resources.Load<Sprite> ("Icon/armor1");
					break;
				case 1://剣士
					LugEquip1.sprite = Resources.Load<Sprite> ("Icon/weapon1");
					LugEquip2.sprite = Resources.Load<Sprite> ("Icon/armor1");
					break;
				case 2://盗賊
					LugEquip1.sprite = Resources.Load<Sprite> ("Icon/weapon2");
					LugEquip2.sprite = Resources.Load<Sprite> ("Icon/armor1");
					break;
				case 3://狩人
					LugEquip1.sprite = Resources.Load<Sprite> ("Icon/weapon3");
					LugEquip2.sprite = Resources.Load<Sprite> ("Icon/armor2");
					break;
				case 4://槍士
					LugEquip1.sprite = Resources.Load<Sprite> ("Icon/weapon4");
					LugEquip2.sprite = Resources.Load<Sprite> ("Icon/armor2");
					break;
				case 5://魔術師
					LugEquip1.sprite = Resources.Load<Sprite> ("Icon/weapon5");
					LugEquip2.sprite = Resources.Load<Sprite> ("Icon/armor3");
					break;
				case 6://魔法使い
					LugEquip1.sprite = Resources.Load<Sprite> ("Icon/weapon6");
					LugEquip2.sprite = Resources.Load<Sprite> ("Icon/armor3");
					break;
				}
				LugEquip1Text.text = "Lv" + md.weapon.ToString();
				LugEquip2Text.text = "Lv" + md.armor.ToString();

				// The English rebirth label has no unit suffix, while the Japanese one appends a
				// counter word.
				if (DataSto.language == "Japanese") {
					LugTitle.text = "- ステータス -";
					LugLevel.text = "Lv：" + md.level.ToString ();
					LugTensei.text = "転生回数：" + md.tensei.ToString () + "回";
					LugName.text = "名前：" + md.name;
					LugJob.text = "職業：" + DataSto.GetJobName (md.job);
					LugHp.text = "HP：";
					LugAtk.text = "攻撃力：";
					LugDef.text = "守備力：";
					LugSpd.text = "速度：";
					LugExpText.text = "次のLvまで：" + md.exp.ToString ()+ " Exp";
					LugPriceText.text = "必要な金額：";
					LugPrice.text = LevelUpPrice.ToString ("N0");
					LugModeY.text = "レベルアップする";
					LugModeN.text = "しない";
				} else {
					LugTitle.text = "- Status -";
					LugLevel.text = "Lv:" + md.level.ToString ();
					LugTensei.text = "Reincarnation:" + md.tensei.ToString ();
					LugName.text = "Name : " + md.name;
					LugJob.text = "Job : " + DataSto.GetJobName (md.job);
					LugHp.text = "HP : ";
					LugAtk.text = "ATK : ";
					LugDef.text = "DEF : ";
					LugSpd.text = "SPD : ";
					LugExpText.text = "Next Lv : " + md.exp.ToString ()+ " Exp";
					LugPriceText.text = "Required : ";
					LugPrice.text = LevelUpPrice.ToString ("N0");
					LugModeY.text = "Level up";
					LugModeN.text = "Close";
				}

				// Same HP, ATK, DEF, SPD bonus rule as the list cards: skill numbers 1 to 4, ratio
				// = sLv / 100, bonus truncated to int.
				float[] SkillRate = {0f,0f,0f,0f} ;
				for (int j = 0; j < 4; j++) {
					if (md.skill1 == j + 1) {
						SkillRate [j] = (float)md.sLv1 / 100 ;
					}
					if (md.skill2 == j + 1) {
						SkillRate[j] = (float)md.sLv2 / 100 ;
					}
					if (md.skill3 == j + 1) {
						SkillRate[j] = (float)md.sLv3 / 100 ;
					}
				}
				if (SkillRate [0] > 0) {
					LugHp.text += (md.hp + (int)(md.hp * SkillRate [0])).ToString ();
					LugHp.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
				} else {
					LugHp.text += md.hp.ToString ();
					// This panel is reused between members, so a stat without a bonus is set back
					// to white rather than left cyan from the last member.
					LugHp.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				}
				if (SkillRate [1] > 0) {
					LugAtk.text += (md.atk + (int)(md.atk * SkillRate [1])).ToString ();
					LugAtk.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
				} else {
					LugAtk.text += md.atk.ToString ();
					LugAtk.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				}
				if (SkillRate [2] > 0) {
					LugDef.text += (md.def + (int)(md.def * SkillRate [2])).ToString ();
					LugDef.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
				} else {
					LugDef.text += md.def.ToString ();
					LugDef.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				}
				if (SkillRate [3] > 0) {
					LugSpd.text += (md.spd + (int)(md.spd * SkillRate [3])).ToString ();
					LugSpd.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
				} else {
					LugSpd.text += md.spd.ToString ();
					LugSpd.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				}
			} else if (SelectMenu == 2 || SelectMenu == 3) {
				// スキル
				SkillPanel.SetActive(true) ;

				// オブジェクト取得
				Text skTitle = GameObject.Find("/Canvas/SkillPanel/Window/MsgTitle").GetComponent<Text>();
				Text skName = GameObject.Find("/Canvas/SkillPanel/Window/Name").GetComponent<Text>();
				Text itemName = GameObject.Find("/Canvas/SkillPanel/Window/ItemName").GetComponent<Text>();
				Image itemImg = GameObject.Find("/Canvas/SkillPanel/Window/Image").GetComponent<Image>();
				Text itemCnt = GameObject.Find("/Canvas/SkillPanel/Window/ItemCnt").GetComponent<Text>();

				Text btnSk1 = GameObject.Find("/Canvas/SkillPanel/Window/BtnSkill1/Title").GetComponent<Text>();
				Text sk1Name = GameObject.Find("/Canvas/SkillPanel/Window/BtnSkill1/SkillName").GetComponent<Text>();
				Text sk1Text = GameObject.Find("/Canvas/SkillPanel/Window/BtnSkill1/SkillText").GetComponent<Text>();

				Text btnSk2 = GameObject.Find("/Canvas/SkillPanel/Window/BtnSkill2/Title").GetComponent<Text>();
				Text sk2Name = GameObject.Find("/Canvas/SkillPanel/Window/BtnSkill2/SkillName").GetComponent<Text>();
				Text sk2Text = GameObject.Find("/Canvas/SkillPanel/Window/BtnSkill2/SkillText").GetComponent<Text>();

				Text btnSk3 = GameObject.Find("/Canvas/SkillPanel/Window/BtnSkill3/Title").GetComponent<Text>();
				Text sk3Name = GameObject.Find("/Canvas/SkillPanel/Window/BtnSkill3/SkillName").GetComponent<Text>();
				Text sk3Text = GameObject.Find("/Canvas/SkillPanel/Window/BtnSkill3/SkillText").GetComponent<Text>();

				if (SelectMenu == 2) {
					// 覚醒
					itemName.text = DataSto.GetItemName(10);	// 知惠のスクロール
					itemImg.sprite = Resources.Load<Sprite>("Item/010") ;
					// Shows the count the player holds; the cost of one per use is shown later in
					// SkillConfPanel.
					itemCnt.text = DataSto.ItemList [10].ToString();
					if (DataSto.language == "Japanese") {
						skTitle.text = "- スキル覚醒 -";
					} else {
						skTitle.text = "- Skill arousal -";
					}
				} else {
					itemName.text = DataSto.GetItemName(11);	// 魔王のスクロール
					itemImg.sprite = Resources.Load<Sprite>("Item/011") ;
					itemCnt.text = DataSto.ItemList [11].ToString();
					if (DataSto.language == "Japanese") {
						skTitle.text = "- スキル効果変更 -";
					} else {
						skTitle.text = "- Skill effect change -";
					}
				}

				// The item name was set just above, so this only appends the separator after it.
				if (DataSto.language == "Japanese") {
					skName.text = "名前：" + md.name;
					itemName.text += "：" ;
					btnSk1.text = "スキル[1]";
					btnSk2.text = "スキル[2]";
					btnSk3.text = "スキル[3]";
				} else {
					skName.text = "Name : " + md.name;
					itemName.text += " : " ;
					btnSk1.text = "Skill[1]";
					btnSk2.text = "Skill[2]";
					btnSk3.text = "Skill[3]";
				}

				// テキスト設定
				sk1Name.text = DataSto.GetSkillName(md.skill1, md.sLv1);
				// All three slots are filled even when empty; what GetSkillName and GetSkillText
				// return for skill 0 is up to DataStorage.
				sk1Text.text = DataSto.GetSkillText(md.skill1);

				sk2Name.text = DataSto.GetSkillName(md.skill2, md.sLv2);
				sk2Text.text = DataSto.GetSkillText(md.skill2);

				sk3Name.text = DataSto.GetSkillName(md.skill3, md.sLv3);
				sk3Text.text = DataSto.GetSkillText(md.skill3);
			} else if (SelectMenu == 4 && md.rank > 0) {
				// ランクアップ
				RankConfPanel.SetActive(true) ;

				// オブジェクト取得
				Text rkTitle = GameObject.Find("/Canvas/RankConfPanel/Window/MsgTitle").GetComponent<Text>();
				// Reached only for rank above 0; a member with rank 0 or below opens no panel in
				// menu 4.
				Image rkImg = GameObject.Find("/Canvas/RankConfPanel/Window/Rank").GetComponent<Image>();
				Text rkName = GameObject.Find("/Canvas/RankConfPanel/Window/Name").GetComponent<Text>();
				Text rkRate = GameObject.Find("/Canvas/RankConfPanel/Window/RateText").GetComponent<Text>();
				Text rkItemName = GameObject.Find("/Canvas/RankConfPanel/Window/PriceText").GetComponent<Text>();
				Text rkItemCnt = GameObject.Find("/Canvas/RankConfPanel/Window/Price").GetComponent<Text>();
				Text btnRk1 = GameObject.Find("/Canvas/RankConfPanel/Window/BtnYES/Text").GetComponent<Text>();
				Text btnRk2 = GameObject.Find("/Canvas/RankConfPanel/Window/BtnNo/Text").GetComponent<Text>();

				// The shown success rate matches the odds in BtnRankUpAccept: rank 1 gives 50%, 2
				// gives 30%, 3 gives 10%. Any other rank, such as 4, shows "---" and cannot be
				// raised.
				string parRank = "---";
				switch (md.rank) {
				case 1:
					parRank = "50%";
					break;
				case 2:
					parRank = "30%";
					break;
				case 3:
					parRank = "10%";
					break;
				}
				rkImg.sprite = Resources.Load<Sprite> ("Icon/rank" + md.rank.ToString ());

				if (DataSto.language == "Japanese") {
					rkTitle.text = "- ランクアップ -";
					rkName.text = "名前：" + md.name;
					rkRate.text = "成功率：" + parRank;
					rkItemName.text = "必要なアイテム：";
					btnRk1.text = "ランクアップする";
					btnRk2.text = "しない";
				} else {
					rkTitle.text = "- Rank up -";
					rkName.text = "Name : " + md.name;
					rkRate.text = "Success rate : " + parRank;
					rkItemName.text = "Required : ";
					btnRk1.text = "Rank up";
					btnRk2.text = "Close";
				}
				// Shown as cost over owned, for example "1 / 3". The text turns red when none of
				// item 12 is held.
				rkItemCnt.text = "1 / " + DataSto.ItemList [12].ToString ();
				if (DataSto.ItemList [12] > 0) {
					rkItemName.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
					rkItemCnt.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				} else {
					rkItemName.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
					rkItemCnt.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
				}
			}
		}
	}
	

	// レベルアップ
	public static void LevelUp(StrongestGuildClass.MemberData md)
	{
			// Adds 1 to level and a random gain to each of hp, atk, def and spd, chosen by job. It
			// returns nothing, so callers read the results from md's fields.
			int totalRate = 0 ;
			// Extra stat gain from rank: rank 1 gives 0, 2 gives 1, 3 gives 2, 4 gives 3. Any
			// other rank keeps 0.
			switch (md.rank) {
			case 1:
				totalRate = 0 ;
				break;
			case 2:
				totalRate = 1 ;
				break;
			case 3:
				totalRate = 2 ;
				break;
			case 4:
				totalRate = 3 ;
				break;
			}

			// The level goes up even for a job not listed below; such a member gains no stats.
			md.level++;
			// Random.Range with ints never returns the upper bound. For job 1 at rank 3 (totalRate
			// 2), hp gains Range(12, 17), a value from 12 to 16.
			switch (md.job) {
			case 0://格闘家
				// Job 0 has fixed ranges and ignores totalRate, so rank does not change its gains.
				md.hp += Random.Range (12, 20);
				md.atk += Random.Range (6, 14);
				md.def += Random.Range (4, 12);
				md.spd += Random.Range (4, 12);
				break;
			case 1://剣士
				md.hp += Random.Range (10 + totalRate, 15 + totalRate);
				md.atk += Random.Range (5 + totalRate, 11 + totalRate);
				md.def += Random.Range (4 + totalRate, 10 + totalRate);
				md.spd += Random.Range (4 + totalRate, 10 + totalRate);
				break;
			case 2://盗賊
				md.hp += Random.Range (16 + totalRate, 21 + totalRate);
				md.atk += Random.Range (6 + totalRate, 11 + totalRate);
				md.def += Random.Range (7 + totalRate, 12 + totalRate);
				md.spd += Random.Range (1 + totalRate, 6 + totalRate);
				break;
			case 3://狩人
				md.hp += Random.Range (10 + totalRate, 15 + totalRate);
				md.atk += Random.Range (4 + totalRate, 9 + totalRate);
				md.def += Random.Range (3 + totalRate, 8 + totalRate);
				md.spd += Random.Range (7 + totalRate, 12 + totalRate);
				break;
			case 4://槍士
				md.hp += Random.Range (10 + totalRate, 15 + totalRate);
				md.atk += Random.Range (6 + totalRate, 11 + totalRate);
				md.def += Random.Range (4 + totalRate, 9 + totalRate);
				md.spd += Random.Range (4 + totalRate, 9 + totalRate);
				break;
			case 5://魔術師
				md.hp += Random.Range (6 + totalRate, 11 + totalRate);
				md.atk += Random.Range (8 + totalRate, 13 + totalRate);
				md.def += Random.Range (2 + totalRate, 7 + totalRate);
				md.spd += Random.Range (4 + totalRate, 9 + totalRate);
				break;
			case 6://魔法使い
				md.hp += Random.Range (8 + totalRate, 13 + totalRate);
				md.atk += Random.Range (6 + totalRate, 11 + totalRate);
				md.def += Random.Range (3 + totalRate, 8 + totalRate);
				md.spd += Random.Range (5 + totalRate, 10 + totalRate);
				break;
			}
	}
	/// <summary>
	/// Spends LevelUpPrice money to level up the member at SelectNode, then shows the new stats and
	/// the price of the next level in the open panel and refreshes that member's card. It needs
	/// BtnSelectConf to have run in menu 1, because only that sets a nonzero LevelUpPrice.
	/// </summary>
	public void BtnLevelUpAccept()
	{
		// お金が足りているか確認
		if (LevelUpPrice <= DataSto.money && LevelUpPrice > 0) {
			// The money is taken and saved before the member is loaded, so the payment is stored
			// even though the member is saved later.
			DataSto.money -= LevelUpPrice ;
			ES3.Save<int> ("money", DataSto.money);
			
			// Loads without checking the key; BtnSelectConf only opened LevelUpPanel after finding
			// this key.
			string json = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString ());
			StrongestGuildClass.MemberData md = JsonUtility.FromJson<StrongestGuildClass.MemberData>(json);

			RectTransform mRt = GameObject.Find("/Canvas/StatePanel/MoneyPanel").GetComponent<RectTransform> () ;
			// The popup is placed under MoneyPanel and shows the cost with a leading minus, such
			// as "-1,177".
			GameObject obj = Instantiate(PopAddText, this.transform.position, this.transform.rotation);
			obj.transform.SetParent (mRt.transform, false);
			obj.GetComponent<AddTextCntroller> ().AddPoint = "-" + LevelUpPrice.ToString ("N0");

			Text moneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
			moneyText.text = DataSto.money.ToString ("N0");

			// LevelUp changes md, and then md.exp is replaced with the price of the level just
			// reached, such as level 18 costing 1177.
			LevelUp(md);
			// Past level 98, GetNextLevelEXP returns 0. The price becomes 0, so the LevelUpPrice >
			// 0 check blocks any further level ups.
			md.exp = GetNextLevelEXP(md.level);
			
			// Only the member record is saved here; the money was saved above.
			json = JsonUtility.ToJson(md);
			ES3.Save<string> ("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString (), json);

			// ステータス表示
			Text LugLevel = GameObject.Find("/Canvas/LevelUpPanel/Window/Level").GetComponent<Text>();
			Text LugHp = GameObject.Find("/Canvas/LevelUpPanel/Window/Hp").GetComponent<Text>();
			Text LugSpd = GameObject.Find("/Canvas/LevelUpPanel/Window/Spd").GetComponent<Text>();
			Text LugAtk = GameObject.Find("/Canvas/LevelUpPanel/Window/Atk").GetComponent<Text>();
			Text LugDef = GameObject.Find("/Canvas/LevelUpPanel/Window/Def").GetComponent<Text>();
			Text LugExp = GameObject.Find("/Canvas/LevelUpPanel/Window/Exp").GetComponent<Text>();
			Text LugPrice = GameObject.Find("/Canvas/LevelUpPanel/Window/Price").GetComponent<Text>();
			Text LugPriceText = GameObject.Find("/Canvas/LevelUpPanel/Window/PriceText").GetComponent<Text>();

			// This becomes the price of the next press, so pressing again right away levels the
			// member once more if the money allows.
			LevelUpPrice = md.exp ;	// 必要金額
			if (LevelUpPrice <= DataSto.money) {
				LugPriceText.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				LugPrice.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			} else {
				LugPriceText.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
				LugPrice.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
			}

			if (DataSto.language == "Japanese") {
				LugLevel.text = "Lv：" + md.level.ToString ();
				LugHp.text = "HP：";
				LugAtk.text = "攻撃力：";
				LugDef.text = "守備力：";
				LugSpd.text = "速度：";
				LugExp.text = "次のLvまで：" + md.exp.ToString ()+ " Exp";
				LugPrice.text = LevelUpPrice.ToString ("N0");
			} else {
				LugLevel.text = "Lv:" + md.level.ToString ();
				LugHp.text = "HP : ";
				LugAtk.text = "ATK : ";
				LugDef.text = "DEF : ";
				LugSpd.text = "SPD : ";
				LugExp.text = "Next Lv : " + md.exp.ToString ()+ " Exp";
				LugPrice.text = LevelUpPrice.ToString ("N0");
			}

			// Same HP, ATK, DEF, SPD bonus rule as the other views, worked out again after the
			// level-up stat gains.
			float[] ratio = {0f,0f,0f,0f} ;
			for (int j = 0; j < 4; j++) {
				if (md.skill1 == j + 1) {
					ratio [j] = (float)md.sLv1 / 100 ;
				}
				if (md.skill2 == j + 1) {
					ratio[j] = (float)md.sLv2 / 100 ;
				}
				if (md.skill3 == j + 1) {
					ratio[j] = (float)md.sLv3 / 100 ;
				}
			}
			if (ratio [0] > 0) {
				LugHp.text += (md.hp + (int)(md.hp * ratio [0])).ToString ();
				LugHp.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
			} else {
				LugHp.text += md.hp.ToString ();
				LugHp.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (ratio [1] > 0) {
				LugAtk.text += (md.atk + (int)(md.atk * ratio [1])).ToString ();
				LugAtk.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
			} else {
				LugAtk.text += md.atk.ToString ();
				LugAtk.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (ratio [2] > 0) {
				LugDef.text += (md.def + (int)(md.def * ratio [2])).ToString ();
				LugDef.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
			} else {
				LugDef.text += md.def.ToString ();
				LugDef.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (ratio [3] > 0) {
				LugSpd.text += (md.spd + (int)(md.spd * ratio [3])).ToString ();
				LugSpd.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
			} else {
				LugSpd.text += md.spd.ToString ();
				LugSpd.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}

			// 選択ノードアップデート
			SelectNodeUpdate (SelectNode);

			// サウンド再生
			SoundBGM[0].PlayOneShot(SoundBGM[0].clip) ;
		}
	}


	// レベルアップ閉じる
	public void BtnLevelUpClose()
	{
		// Only hides the panel. The member list and the selections stay, so the player can pick
		// another member.
		LevelUpPanel.SetActive(false) ;
	}

	// スキル選択閉じる
	public void BtnSkillClose()
	{
		// Hides the skill slot panel. SelectMenu stays as it was, so the next member picked opens
		// the same skill menu.
		SkillPanel.SetActive(false) ;
	}

	// スキル操作選択
	public void BtnSkillConf(int ind)
	{
		// Slot 1 to 3. BtnSkillConfAccept reads this to know which skill field pair to replace or
		// reroll.
		SelectSkillNo = ind;

		// キャラ情報取得
		string json = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString ());
		// Read fresh from storage so the confirm panel shows the slot as it is saved now.
		StrongestGuildClass.MemberData md = JsonUtility.FromJson<StrongestGuildClass.MemberData>(json);
		
		// スキル確認表示
		SkillConfPanel.SetActive(true) ;
		
		// オブジェクト取得
		Text sfTitle = GameObject.Find("/Canvas/SkillConfPanel/Window/MsgTitle").GetComponent<Text>();
		Text sfSkTitle = GameObject.Find("/Canvas/SkillConfPanel/Window/Title").GetComponent<Text>();
		Text skName = GameObject.Find("/Canvas/SkillConfPanel/Window/SkillName").GetComponent<Text>();
		Text skInfo = GameObject.Find("/Canvas/SkillConfPanel/Window/SkillInfo").GetComponent<Text>();
		Text skEfc = GameObject.Find("/Canvas/SkillConfPanel/Window/SkillEffect").GetComponent<Text>();
		Image itemImg = GameObject.Find("/Canvas/SkillConfPanel/Window/Image").GetComponent<Image>();
		Text itemName = GameObject.Find("/Canvas/SkillConfPanel/Window/PriceText").GetComponent<Text>();
		Text itemCnt = GameObject.Find("/Canvas/SkillConfPanel/Window/Price").GetComponent<Text>();
		Text btnSk1 = GameObject.Find("/Canvas/SkillConfPanel/Window/BtnYES/Text").GetComponent<Text>();
		Text btnSk2 = GameObject.Find("/Canvas/SkillConfPanel/Window/BtnNo/Text").GetComponent<Text>();
		
		// Any other value leaves the name and info text from the last time the panel was shown.
		if (SelectSkillNo == 1) {
			skName.text = DataSto.GetSkillName (md.skill1, md.sLv1);
			skInfo.text = DataSto.GetSkillText (md.skill1);
		} else if (SelectSkillNo == 2) {
			skName.text = DataSto.GetSkillName (md.skill2, md.sLv2);
			skInfo.text = DataSto.GetSkillText (md.skill2);
		} else if (SelectSkillNo == 3) {
			skName.text = DataSto.GetSkillName (md.skill3, md.sLv3);
			skInfo.text = DataSto.GetSkillText (md.skill3);
		}
		
		// When learning, the effect-range line is blank because the new skill is not known yet;
		// the required item is number 10.
		if (SelectMenu == 2) {	// スキル覚醒
			skEfc.text = string.Empty;
			itemImg.sprite = Resources.Load<Sprite> ("Item/010");
			if (DataSto.language == "Japanese") {
				sfTitle.text = "- 新たなスキルを覚える -";
				sfSkTitle.text = "現在のスキル[" + SelectSkillNo.ToString () + "]";
				itemName.text = "必要なアイテム：";
				btnSk1.text = "覚える";
				btnSk2.text = "しない";
			} else {
				sfTitle.text = "- Learn new skill -";
				sfSkTitle.text = "Current skill[" + SelectSkillNo.ToString () + "]";
				itemName.text = "Required item : ";
				btnSk1.text = "Learn";
				btnSk2.text = "Close";
			}
			// Displays cost over owned; when none is owned, both texts turn red.
			// BtnSkillConfAccept checks the count again.
			itemCnt.text = "1 / " + DataSto.ItemList [10].ToString ();
			if (DataSto.ItemList [10] > 0) {
				itemName.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				itemCnt.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			} else {
				itemName.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
				itemCnt.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
			}
		} else if (SelectMenu == 3) {	// スキル変更
			itemImg.sprite = Resources.Load<Sprite> ("Item/011");
			if (DataSto.language == "Japanese") {
				sfTitle.text = "- スキル効果を変更する -";
				sfSkTitle.text = "現在のスキル[" + SelectSkillNo.ToString () + "]";
				skEfc.text = "スキル効果範囲：";
				itemName.text = "必要なアイテム：";
				btnSk1.text = "変更する";
				btnSk2.text = "しない";
			} else {
				sfTitle.text = "- Change skill effect -";
				sfSkTitle.text = "Current skill[" + SelectSkillNo.ToString () + "]";
				skEfc.text = "Skill effect range : ";
				itemName.text = "Required item : ";
				btnSk1.text = "Change";
				btnSk2.text = "Close";
			}
			
			// Shows the range GetSkillLevel can roll for the slot's current skill, such as "1~50"
			// for skill 1; an empty slot adds nothing.
			if (SelectSkillNo == 1) {
				skEfc.text += GetSkillRange (md.skill1);
			} else if (SelectSkillNo == 2) {
				skEfc.text += GetSkillRange (md.skill2);
			} else if (SelectSkillNo == 3) {
				skEfc.text += GetSkillRange (md.skill3);
			}
			
			// Changing costs item 11, counted and colored the same way as item 10 above.
			itemCnt.text = "1 / " + DataSto.ItemList [11].ToString ();
			if (DataSto.ItemList [11] > 0) {
				itemName.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				itemCnt.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			} else {
				itemName.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
				itemCnt.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
			}
		}
	}
	
	
	//スキル確定
	public void BtnSkillConfAccept()
	{
		// Becomes true only if the needed scroll is owned. In menu 3 it is cleared again when the
		// chosen slot is empty, so nothing is spent or saved.
		bool ToFlag = false ;
		
		// Menu 2 needs item 10 and menu 3 needs item 11. Any other menu leaves the flag false and
		// the method does nothing.
		if (SelectMenu == 2) {
			// 知惠のスクロール
			if (DataSto.ItemList [10] > 0) {
				ToFlag = true ;
			}
		} else if (SelectMenu == 3) {
			// 魔王のスクロール
			if (DataSto.ItemList [11] > 0) {
				ToFlag = true ;
			}
		}
		
		if (ToFlag) {
			// キャラ情報読み込み
			string json = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString ());
			// The member is loaded again here, so changes made elsewhere since the confirm panel
			// opened are not lost.
			StrongestGuildClass.MemberData md = JsonUtility.FromJson<StrongestGuildClass.MemberData>(json);
			
			if (SelectMenu == 2) {
				// 覚醒
				if (SelectSkillNo == 1) {
					// GetSkill leaves out all three current skills, including the one in this
					// slot, so the new skill always differs from every skill the member has. Its
					// level is then rolled for the new number.
					md.skill1 = GetSkill (md.skill1, md.skill2, md.skill3, md.job);
					md.sLv1 = GetSkillLevel (md.skill1);
				} else if (SelectSkillNo == 2) {
					md.skill2 = GetSkill (md.skill1, md.skill2, md.skill3, md.job);
					md.sLv2 = GetSkillLevel (md.skill2);
				} else if (SelectSkillNo == 3) {
					md.skill3 = GetSkill (md.skill1, md.skill2, md.skill3, md.job);
					md.sLv3 = GetSkillLevel (md.skill3);
				}
				// One item 10 is used for a learn even if the slot was empty before.
				DataSto.ItemList [10]--;
			} else {
				// 変更
				if (SelectSkillNo == 1) {
					// Changing only rerolls the level of an existing skill; the skill number stays
					// the same.
					if (md.skill1 > 0) {
						md.sLv1 = GetSkillLevel (md.skill1); 
					} else {
						ToFlag = false;
					}
				} else if (SelectSkillNo == 2) {
					if (md.skill2 > 0) {
						md.sLv2 = GetSkillLevel (md.skill2);
					} else {
						ToFlag = false;
					}
				} else if (SelectSkillNo == 3) {
					if (md.skill3 > 0) {
						md.sLv3 = GetSkillLevel (md.skill3);
					} else {
						ToFlag = false;
					}
				}
				// The item is used only when a level was rerolled.
				if (ToFlag) {
					DataSto.ItemList [11]--;
				}
			}
			
			// Saves the member and the whole item list together, then updates the slot in both the
			// skill panel and the confirm panel.
			if (ToFlag) {
				// スキル定義へ保存
				json = JsonUtility.ToJson (md);
				ES3.Save ("MemberData" + DataSto.Guild_Member_ID [SelectNode].ToString (), json);
				ES3.Save ("ItemList", DataSto.ItemList);  
				
				// Builds the path from SelectSkillNo, so only the slot button that changed,
				// BtnSkill1 to BtnSkill3, is redrawn.
				Text sk1Name = GameObject.Find("/Canvas/SkillPanel/Window/BtnSkill" + SelectSkillNo.ToString () + "/SkillName").GetComponent<Text>();
				Text sk1Text = GameObject.Find("/Canvas/SkillPanel/Window/BtnSkill" + SelectSkillNo.ToString () + "/SkillText").GetComponent<Text>();
				Text sfSkName = GameObject.Find("/Canvas/SkillConfPanel/Window/SkillName").GetComponent<Text>();
				Text sfSkInfo = GameObject.Find("/Canvas/SkillConfPanel/Window/SkillInfo").GetComponent<Text>();
				
				Text itemName = GameObject.Find("/Canvas/SkillConfPanel/Window/PriceText").GetComponent<Text>();
				Text itemCnt = GameObject.Find("/Canvas/SkillConfPanel/Window/Price").GetComponent<Text>();
				Text skItemCnt = GameObject.Find("/Canvas/SkillPanel/Window/ItemCnt").GetComponent<Text>();
				
				if (SelectSkillNo == 1) {
					sk1Name.text = DataSto.GetSkillName (md.skill1, md.sLv1);
					sk1Text.text = DataSto.GetSkillText (md.skill1);
					sfSkName.text = DataSto.GetSkillName (md.skill1, md.sLv1);
					sfSkInfo.text = DataSto.GetSkillText (md.skill1);
				} else if (SelectSkillNo == 2) {
					sk1Name.text = DataSto.GetSkillName (md.skill2, md.sLv2);
					sk1Text.text = DataSto.GetSkillText (md.skill2);
					sfSkName.text = DataSto.GetSkillName (md.skill2, md.sLv2);
					sfSkInfo.text = DataSto.GetSkillText (md.skill2);
				} else if (SelectSkillNo == 3) {
					sk1Name.text = DataSto.GetSkillName (md.skill3, md.sLv3);
					sk1Text.text = DataSto.GetSkillText (md.skill3);
					sfSkName.text = DataSto.GetSkillName (md.skill3, md.sLv3);
					sfSkInfo.text = DataSto.GetSkillText (md.skill3);
				}
				
				// Both the confirm panel's "1 / n" text and the skill panel's count are updated,
				// so the two panels show the same number after the item is used.
				if (SelectMenu == 2) {
					itemCnt.text = "1 / " + DataSto.ItemList [10].ToString ();
					skItemCnt.text = DataSto.ItemList [10].ToString ();
					if (DataSto.ItemList [10] > 0) {
						itemName.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
						itemCnt.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
					} else {
						itemName.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
						itemCnt.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
					}
				} else if (SelectMenu == 3) {
					itemCnt.text = "1 / " + DataSto.ItemList [11].ToString ();
					skItemCnt.text = DataSto.ItemList [11].ToString ();
					if (DataSto.ItemList [11] > 0) {
						itemName.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
						itemCnt.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
					} else {
						itemName.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
						itemCnt.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
					}
				}
				
				// 選択ノードアップデート
				SelectNodeUpdate (SelectNode);
				
				// サウンド再生
				SoundBGM[0].PlayOneShot(SoundBGM[0].clip) ;
			} /* end of if (bToFlag) */
			
		}
	}
	

	// スキルキャンセル
	public void BtnSkillConfClose()
	{
		// Closes only the confirm window; the skill panel behind it stays open with the updated
		// slot.
		SkillConfPanel.SetActive(false) ;
	}


	// ランクアップ
	public void BtnRankUpAccept()
	{
		// キャラ情報読み込み
		string json = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString ());
		// Loaded without checking the key, like the other accept handlers.
		StrongestGuildClass.MemberData md = JsonUtility.FromJson<StrongestGuildClass.MemberData>(json);
		
		// Only ranks 1 to 3 can be raised. Once a member reaches rank 4, or has rank 0, pressing
		// the button does nothing and uses no item.
		if (md.rank > 0 && md.rank < 4) { // ランクが存在、且つレア以下
			// Item 12 is needed; with none left, the press is ignored.
			if (DataSto.ItemList [12] > 0) { // 魂のルビー所持済
				int par = 0;
				// Success chance in percent by current rank, matching the rate text in
				// BtnSelectConf.
				switch (md.rank) {
				case 1:
					par = 50;
					break;
				case 2:
					par = 30;
					break;
				case 3:
					par = 10;
					break;
				default:
					par = 0;
					break;
				}
				
				// Gives 0 to 99, so ParData < par holds for exactly par of the 100 values: 50% at
				// rank 1.
				int ParData = Random.Range (0, 100);
				
				if (ParData < par) {
					// ランクアップします
					md.rank++;
					// The member is saved only when the rank goes up; a failed roll leaves the
					// stored member as it was.
					json = JsonUtility.ToJson (md);
					ES3.Save ("MemberData" + DataSto.Guild_Member_ID [SelectNode].ToString (), json);
				}
				// The item is used on success and on failure alike.
				DataSto.ItemList [12]--;
				
				ES3.Save ("ItemList", DataSto.ItemList);
				
				// 条件文字の表示更新
				Image rkimg = GameObject.Find("/Canvas/RankConfPanel/Window/Rank").GetComponent<Image>();
				Text rkRate = GameObject.Find("/Canvas/RankConfPanel/Window/RateText").GetComponent<Text>();
				Text rkItemName = GameObject.Find("/Canvas/RankConfPanel/Window/PriceText").GetComponent<Text>();
				Text rkItemCnt = GameObject.Find("/Canvas/RankConfPanel/Window/Price").GetComponent<Text>();
				
				// Uses the rank after the roll, so after a rise to rank 4 the rate shows "---".
				string parRank = "---";
				switch (md.rank) {
				case 1:
					parRank = "50%";
					break;
				case 2:
					parRank = "30%";
					break;
				case 3:
					parRank = "10%";
					break;
				}
				// Updates the rank icon in the confirm panel to the rank after the roll.
				rkimg.sprite = Resources.Load<Sprite> ("Icon/rank" + md.rank.ToString ());
				
				if (DataSto.language == "Japanese") {
					rkRate.text = "成功率：" + parRank;
				} else {
					rkRate.text = "Success rate : " + parRank;
				}
				
				rkItemCnt.text = "1 / " + DataSto.ItemList [12].ToString ();
				if (DataSto.ItemList [12] > 0) {
					rkItemName.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
					rkItemCnt.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				} else {
					rkItemName.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
					rkItemCnt.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
				}
				
				// 演出　////////////////////////////////
				ResultPanel.SetActive(true) ;
				
				// オブジェクト取得
				Text msTitle = GameObject.Find("/Canvas/ResultPanel/Window/MsgTitle").GetComponent<Text>();
				// The result window appears over the confirm panel and is closed by
				// BtnResultClose.
				Image msImg = GameObject.Find("/Canvas/ResultPanel/Window/Rank").GetComponent<Image>();
				Text msName = GameObject.Find("/Canvas/ResultPanel/Window/Name").GetComponent<Text>();
				
				msImg.sprite = Resources.Load<Sprite> ("Icon/rank" + md.rank.ToString ());
				// The same roll decides the outcome here as above. Only success refreshes the
				// card, since the stored member changed only then.
				if (ParData < par) {
					// 選択ノードアップデート
					SelectNodeUpdate (SelectNode);
					
					if (DataSto.language == "Japanese") {
						msTitle.text = "成功！";
						msName.text = "名前：" + md.name ;
					} else {
						msTitle.text = "Success!!";
						msName.text = "Name : " + md.name ;
					}
					
					// サウンド再生
					SoundBGM[1].PlayOneShot(SoundBGM[1].clip) ;
				} else {
					if (DataSto.language == "Japanese") {
						msTitle.text = "失敗！";
						msName.text = "名前：" + md.name ;
					} else {
						msTitle.text = "Failure!!";
						msName.text = "Name : " + md.name ;
					}
					
					// サウンド再生
					SoundBGM[2].PlayOneShot(SoundBGM[2].clip) ;
				}
			}
		}
	}
	
	// ランクアップキャンセル
	public void BtnRankUpClose()
	{
		// Closes only the rank-up confirm panel; the member list stays as it is.
		RankConfPanel.SetActive(false) ;
	}
	
	// 結果ウィンドウ閉じる
	public void BtnResultClose()
	{
		// Closes the result window on top; the rank-up confirm panel under it stays open for
		// another try.
		ResultPanel.SetActive(false) ;
	}

	/// 選択ノードのみ変更
	private void SelectNodeUpdate(int sel)
	{
		// Redraws the level, rank icon and four stats on one member's card from storage; name,
		// job, rebirth and equipment are not updated. It finds the card by the name
		// CreateMemberList gave it, so sel must be an index that has a card.
		if (ES3.KeyExists ("MemberData" + DataSto.Guild_Member_ID[sel].ToString ())) {
			string json = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[sel].ToString ());
			StrongestGuildClass.MemberData md = JsonUtility.FromJson<StrongestGuildClass.MemberData>(json);

			// 再取得
			Image rkimg = GameObject.Find ("/Canvas/KunrenList/Scroll View/Viewport/Content/CharaNode" + sel.ToString ("00") + "/Rank").GetComponent<Image> ();
			// The suffix uses the same two-digit format as the card name, so sel 7 finds
			// CharaNode07.
			Text charaLevel = GameObject.Find ("/Canvas/KunrenList/Scroll View/Viewport/Content/CharaNode" + sel.ToString ("00") + "/CharaMask/Level").GetComponent<Text> ();
			Text charaHp = GameObject.Find ("/Canvas/KunrenList/Scroll View/Viewport/Content/CharaNode" + sel.ToString ("00") + "/Hp").GetComponent<Text> ();
			Text charaSpd = GameObject.Find ("/Canvas/KunrenList/Scroll View/Viewport/Content/CharaNode" + sel.ToString ("00") + "/Spd").GetComponent<Text> ();
			Text charaAtk = GameObject.Find ("/Canvas/KunrenList/Scroll View/Viewport/Content/CharaNode" + sel.ToString ("00") + "/Atk").GetComponent<Text> ();
			Text charaDef = GameObject.Find ("/Canvas/KunrenList/Scroll View/Viewport/Content/CharaNode" + sel.ToString ("00") + "/Def").GetComponent<Text> ();
			
			// 文字列
			charaLevel.text = "Lv" + md.level.ToString ();
			// Same rank-icon rule as the list cards, so a changed rank shows at once.
			if (md.rank > 0) {
				rkimg.sprite = Resources.Load<Sprite> ("Icon/rank" + md.rank.ToString ());
			} else {
				rkimg.sprite = Resources.Load<Sprite> ("Others/NoneImage");
			}
			
			if (DataSto.language == "Japanese") {
				charaHp.text = "HP：";
				charaAtk.text = "攻撃力：";
				charaDef.text = "防御力：";
				charaSpd.text = "速度：";
			} else {
				charaHp.text = "HP : ";
				charaAtk.text = "ATK : ";
				charaDef.text = "DEF : ";
				charaSpd.text = "SPD : ";
			}
			
			// Same HP, ATK, DEF, SPD bonus rule as CreateMemberList. Each stat's color is also
			// reset to white, in case a skill that boosted it was replaced.
			float[] ratio = {0f,0f,0f,0f} ;
			for (int j = 0; j < 4; j++) {
				if (md.skill1 == j + 1) {
					ratio [j] = (float)md.sLv1 / 100 ;
				}
				if (md.skill2 == j + 1) {
					ratio[j] = (float)md.sLv2 / 100 ;
				}
				if (md.skill3 == j + 1) {
					ratio[j] = (float)md.sLv3 / 100 ;
				}
			}
			if (ratio [0] > 0) {
				charaHp.text += (md.hp + (int)(md.hp * ratio [0])).ToString ();
				charaHp.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
			} else {
				charaHp.text += md.hp.ToString ();
				charaHp.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (ratio [1] > 0) {
				charaAtk.text += (md.atk + (int)(md.atk * ratio [1])).ToString ();
				charaAtk.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
			} else {
				charaAtk.text += md.atk.ToString ();
				charaAtk.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (ratio [2] > 0) {
				charaDef.text += (md.def + (int)(md.def * ratio [2])).ToString ();
				charaDef.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
			} else {
				charaDef.text += md.def.ToString ();
				charaDef.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (ratio [3] > 0) {
				charaSpd.text += (md.spd + (int)(md.spd * ratio [3])).ToString ();
				charaSpd.color = new Color (0.0f, 1.0f, 1.0f, 1.0f);
			} else {
				charaSpd.text += md.spd.ToString ();
				charaSpd.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}
	
	/// スキル取得
	private int GetSkill(int sk1, int sk2, int sk3, int job)
	{
		// Rolls skill numbers until one is not 0 and differs from sk1, sk2 and sk3, then returns
		// it. Every range below starts at 1, so only the duplicate check forces another roll.
		int ret = 0;
		int par = 0;

		// The pools hold at least 27 numbers and only three are excluded, so the loop always finds
		// one.
		while (ret == 0) {
			// Roll 0 to 99 that picks the pool. For job 0: 0 to 9 (10%) gives 41 to 45, 10 to 39
			// (30%) gives 31 to 38, and the other 60% gives 1 to 19.
			par = Random.Range (0, 100);
			
			if (job == 0) {	// 格闘家
				if (par < 10) {
					ret = Random.Range (41, 46);	// (レア)有利なスキル
				} else if (par < 40) {
					ret = Random.Range (31, 39);	// (らしい)有利なスキル
				} else {
					ret = Random.Range (1, 20);	// 通常スキル
				}
			} else {	// それ以外
				// For any other job: 15% from 31 to 38 and 85% from 1 to 19. Numbers 41 to 45
				// never come up.
				if (par < 15) {
					ret = Random.Range (31, 39);	// (らしい)有利なスキル
				} else {
					ret = Random.Range (1, 20);	// 通常スキル
				}
			}
			
			// An exact match with any current slot cancels this result and rolls again.
			if (ret == sk1 || ret == sk2 || ret == sk3) {
				ret = 0;
			}
		}
		// Always from 1 to 19, 31 to 38 or 41 to 45.
		return ret;
	}
	
	/// スキルレベル取得
	private int GetSkillLevel(int skill)
	{
		// Rolls a level for one skill number. The number picks a range, and one roll from 0 to 999
		// picks a band within it. Skill 0 or below, or a number in no group, returns 0.
		int ret = 0 ;
		// Bands for most groups: 0 to 319 (32%), 320 to 569 (25%), 570 to 769 (20%), 770 to 919
		// (15%), 920 to 999 (8%).
		int par = Random.Range(0, 1000);

		if (skill > 0) {
			if (skill < 5 || skill == 42) { // 攻撃アップ」「防御アップ」「速度アップ」「HPアップ」 ※「魔法１」入れたら１
				// In this group, par 650 lands in the third band and gives Range(20, 31), a level
				// from 20 to 30. The bands touch at 10, 20, 30 and 40, since each band's start
				// equals the last band's excluded end.
				if (par < 320) {
					ret = Random.Range (1, 11);
				} else if (par < 570) {
					ret = Random.Range (10, 21);
				} else if (par < 770) {
					ret = Random.Range (20, 31);
				} else if (par < 920) {
					ret = Random.Range (30, 41);
				} else {
					ret = Random.Range (40, 51);
				}
			}else if (skill == 5) { // 敵の攻撃力低下
				if (par < 320) {
					ret = Random.Range (1, 5);
				} else if (par < 570) {
					ret = Random.Range (5, 9);
				} else if (par < 770) {
					ret = Random.Range (9, 13);
				} else if (par < 920) {
					ret = Random.Range (13, 17);
				} else {
					ret = Random.Range (17, 21);
				}
			}else if (skill == 6 || skill == 7 || skill == 11 || skill == 12 || skill == 13 || skill == 36 || skill == 41 || skill == 45) { // 「刻印」「治癒」「庇護」「２」「４」「６」「７」「８」「魔法２」「魔法６」
				if (par < 320) {
					ret = Random.Range (1, 3);
				} else if (par < 570) {
					ret = Random.Range (3, 5);
				} else if (par < 770) {
					ret = Random.Range (5, 7);
				} else if (par < 920) {
					ret = Random.Range (7, 9);
				} else {
					ret = Random.Range (9, 11);
				}
			}else if (skill == 14 || skill == 15 || skill == 16 || skill == 17 || skill == 18 || skill == 19 || skill == 37 || skill == 38) { // 「高潮」「腹下し」「魔法３」「魔法４」「魔法５」「魔法７」「魔法８」
				// This group gets a fixed level of 1 to 5 from the band alone, with no second
				// roll.
				if (par < 320) {
					ret = 1;
				} else if (par < 570) {
					ret = 2;
				} else if (par < 770) {
					ret = 3;
				} else if (par < 920) {
					ret = 4;
				} else {
					ret = 5;
				}
			}else if (skill == 8 || skill == 31 || skill == 34 || skill == 35 || skill == 43) { // 出血」「テレポート」「除去」「透明化」「魔法３」
				if (par < 320) {
					ret = Random.Range (1, 7);
				} else if (par < 570) {
					ret = Random.Range (7, 13);
				} else if (par < 770) {
					ret = Random.Range (13, 19);
				} else if (par < 920) {
					ret = Random.Range (19, 25);
				} else {
					ret = Random.Range (25, 31);
				}
			}else if (skill == 9 || skill == 10) { // 「犠牲」「吸取」
				if (par < 320) {
					ret = Random.Range (1, 31);
				} else if (par < 570) {
					ret = Random.Range (31, 61);
				} else if (par < 770) {
					ret = Random.Range (61, 91);
				} else if (par < 920) {
					ret = Random.Range (91, 121);
				} else {
					ret = Random.Range (121, 151);
				}
			}else if (skill == 32 || skill == 33) { // 「治療」「浄化」
				if (par < 320) {
					ret = Random.Range (1, 21);
				} else if (par < 570) {
					ret = Random.Range (21, 41);
				} else if (par < 770) {
					ret = Random.Range (41, 61);
				} else if (par < 920) {
					ret = Random.Range (61, 81);
				} else {
					ret = Random.Range (81, 101);
				}
			}else if (skill == 44) { // 「一掃」
				// Skill 44 has its own split: 60% gives 1, 35% gives 2 and 5% gives 3.
				if (par < 600) {
					ret = 1;
				} else if (par < 950) {
					ret = 2;
				} else {
					ret = 3;
				}
			}
		}
		
		
		// 0 here means the skill has no level; the same groups decide the text in GetSkillRange.
		return ret;
	}
	
	/// スキル変更可能範囲の表示
	private string GetSkillRange(int skill)
	{
		// Returns the text for the lowest and highest level GetSkillLevel can roll for a skill.
		// The groups are the same sets of numbers, checked in a different order, which gives the
		// same result because no number is in two groups.
		string ret = string.Empty;
		
		// Skill 0 or below, or a number in no group, returns the empty string, so the confirm
		// panel shows only its label.
		if (skill > 0) {
			if (skill < 5 || skill == 42) { // 攻撃アップ」「防御アップ」「速度アップ」「HPアップ」 ※「魔法１」入れたら１
				// Each upper bound is the largest value of the top band, such as Range(40, 51)
				// giving up to 50.
				ret = "1~50";
			}else if (skill == 5) { // 敵の攻撃力低下
				ret = "1~20";
			}else if (skill == 6 || skill == 7 || skill == 11 || skill == 12 || skill == 13 || skill == 36 || skill == 41 || skill == 45) { // 「刻印」「治癒」「庇護」「２」「４」「６」「７」「８」「魔法２」「魔法６」
				ret = "1~10";
			}else if (skill == 8 || skill == 31 || skill == 34 || skill == 35 || skill == 43) { // 出血」「テレポート」「除去」「透明化」「魔法３」
				ret = "1~30";
			}else if (skill == 9 || skill == 10) { // 「犠牲」「吸取」
				ret = "1~150";
			}else if (skill == 32 || skill == 33) { // 「治療」「浄化」
				ret = "1~100";
			}else if (skill == 14 || skill == 15 || skill == 16 || skill == 17 || skill == 18 || skill == 19 || skill == 37 || skill == 38) { // 「高潮」「腹下し」「魔法３」「魔法４」「魔法５」「魔法７」「魔法８」
				ret = "1~5";
			}else if (skill == 44) { // 「一掃」
				ret = "1~3";
			}
		}
		return ret;
	}
	
	/// 経験値のアップ計算
	public static int GetNextLevelEXP(int level)
	{
		// Looks up the money needed to leave the given level: level 1 costs 8 and level 18 costs
		// 1177. Any level outside 1 to 98 returns 0.
		int ret = 0;
		
		switch (level) {
		case 1:
			ret = 8;
			break;
		case 2:
			ret = 17;
			break;
		case 3:
			ret = 32;
			break;
		case 4:
			ret = 50;
			break;
		case 5:
			ret = 74;
			break;
		case 6:
			ret = 98;
			break;
		case 7:
			ret = 136;
			break;
		case 8:
			ret = 185;
			break;
		case 9:
			ret = 246;
			break;
		case 10:
			ret = 292;
			break;
		case 11:
			ret = 348;
			break;
		case 12:
			ret = 414;
			break;
		case 13:
			ret = 493;
			break;
		case 14:
			ret = 587;
			break;
		case 15:
			ret = 699;
			break;
		case 16:
			ret = 831;
			break;
		case 17:
			ret = 989;
			break;
		case 18:
			ret = 1177;
			break;
		case 19:
			ret = 1401;
			break;
		case 20:
			ret = 1639;
			break;
		case 21:
			ret = 1918;
			break;
		case 22:
			ret = 2244;
			break;
		case 23:
			ret = 2625;
			break;
		case 24:
			ret = 3071;
			break;
		case 25:
			ret = 3594;
			break;
		case 26:
			ret = 4204;
			break;
		case 27:
			ret = 4919;
			break;
		case 28:
			ret = 5755;
			break;
		case 29:
			ret = 6734;
			break;
		case 30:
			ret = 7744;
			break;
		case 31:
			ret = 8906;
			break;
		case 32:
			ret = 10241;
			break;
		case 33:
			ret = 11778;
			break;
		case 34:
			ret = 13544;
			break;
		case 35:
			ret = 15576;
			break;
		case 36:
			ret = 17912;
			break;
		case 37:
			ret = 20599;
			break;
		case 38:
			ret = 23689;
			break;
		case 39:
			ret = 27242;
			break;
		case 40:
			ret = 30784;
			break;
		case 41:
			ret = 34786;
			break;
		case 42:
			ret = 39308;
			break;
		case 43:
			ret = 44418;
			break;
		case 44:
			ret = 50192;
			break;
		case 45:
			ret = 56717;
			break;
		case 46:
			ret = 64090;
			break;
		case 47:
			ret = 72422;
			break;
		case 48:
			ret = 81837;
			break;
		case 49:
			ret = 92475;
			break;
		case 50:
			ret = 102648;
			break;
		case 51:
			ret = 113939;
			break;
		case 52:
			ret = 126472;
			break;
		case 53:
			ret = 140384;
			break;
		case 54:
			ret = 155826;
			break;
		case 55:
			ret = 172967;
			break;
		case 56:
			ret = 191994;
			break;
		case 57:
			ret = 213113;
			break;
		case 58:
			ret = 236555;
			break;
		case 59:
			ret = 262577;
			break;
		case 60:
			ret = 288834;
			break;
		case 61:
			ret = 317718;
			break;
		case 62:
			ret = 349489;
			break;
		case 63:
			ret = 384438;
			break;
		case 64:
			ret = 422882;
			break;
		case 65:
			ret = 465170;
			break;
		case 66:
			ret = 511687;
			break;
		case 67:
			ret = 562856;
			break;
		case 68:
			ret = 619142;
			break;
		case 69:
			ret = 681056;
			break;
		case 70:
			ret = 749162;
			break;
		case 71:
			ret = 824078;
			break;
		case 72:
			ret = 906486;
			break;
		case 73:
			ret = 997134;
			break;
		case 74:
			ret = 1096847;
			break;
		case 75:
			ret = 1206532;
			break;
		case 76:
			ret = 1327185;
			break;
		case 77:
			ret = 1459904;
			break;
		case 78:
			ret = 1605894;
			break;
		case 79:
			ret = 1766484;
			break;
		case 80:
			ret = 1925467;
			break;
		case 81:
			ret = 2098759;
			break;
		case 82:
			ret = 2287648;
			break;
		case 83:
			ret = 2493536;
			break;
		case 84:
			ret = 2717954;
			break;
		case 85:
			ret = 2962570;
			break;
		case 86:
			ret = 3229202;
			break;
		case 87:
			ret = 3519830;
			break;
		case 88:
			ret = 3836614;
			break;
		case 89:
			ret = 4181910;
			break;
		case 90:
			ret = 4558282;
			break;
		case 91:
			ret = 4968527;
			break;
		case 92:
			ret = 5415694;
			break;
		case 93:
			ret = 5903107;
			break;
		case 94:
			ret = 6434386;
			break;
		case 95:
			ret = 7013481;
			break;
		case 96:
			ret = 7644694;
			break;
		case 97:
			ret = 8332717;
			break;
		case 98:
			// Level 98 is the last priced level. After the member levels up to 99, this method
			// gives 0 and BtnLevelUpAccept no longer accepts the level up.
			ret = 9999999; // カンスト
			break;
		}
		
		// 0 for any level not listed, including 0, negative numbers and 99 or above.
		return ret;
	}
}
