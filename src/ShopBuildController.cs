/*
 * Runs the building-shop screen, where guild upgrades and new facilities are bought with money
 * held in the shared DataStorage object. Start fills the status bar and shows one list node per
 * building that can still be bought. It hides finished buildings and masks those whose
 * QuestListMax threshold is not yet met. A node's button calls BtnBuildSelect, which records the
 * chosen building and its price and opens the confirmation panel. BtnBuildAccept then applies the
 * purchase, saves it through ES3 and refreshes the list, while BtnBuildClose only dismisses the
 * dialog. Prices and dormitory capacity come from fixed tables keyed on the current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBuildController : MonoBehaviour
{
	/// <summary>
	/// List nodes in build-id order: element 0 is build 1 (dormitory) up to element 4, which is
	/// build 5 (statue), so the node for an id is always BuildNode[id - 1].
	/// </summary>
	public GameObject[] BuildNode;
	/// <summary>
	/// Confirmation dialog: hidden in Start, opened by BtnBuildSelect, and closed by a successful
	/// accept or by BtnBuildClose.
	/// </summary>
	public GameObject ConfPanel;
	/// <summary>
	/// Prefab spawned under the money panel after a purchase to show the amount spent.
	/// </summary>
	public GameObject PopAddText;

	private DataStorage DataSto;
	/// <summary>
	/// Taken from this same object in Awake; its volume follows the saved setting and its clip is
	/// also played as the purchase sound.
	/// </summary>
	private AudioSource SoundBGM;

	/// <summary>
	/// Building id chosen in BtnBuildSelect (1 to 5), or 0 while nothing is chosen. BtnBuildAccept
	/// acts on it, so select must come before accept.
	/// </summary>
	private int SelectBuild;
	/// <summary>
	/// Price captured when the dialog opened; accept charges this value rather than recomputing it.
	/// </summary>
	private int SelectPrice;

	//=====================================================================
	//初期化
	//=====================================================================
	void Awake()
	{
		// GameObject.Find returns null when no object matches, so this lookup and the path lookups
		// below expect the scene hierarchy to match these names exactly.
		DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
		SoundBGM = this.GetComponent<AudioSource>();

		// Viewportサイズ調整
		RectTransform viewport = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport").GetComponent<RectTransform>();
		// Anchors of 0 and 1 on both axes make the viewport fill its scroll view at any screen
		// size.
		viewport.anchorMin = new Vector2(0f, 0f);
		viewport.anchorMax = new Vector2(1f, 1f);
	}

	// Use this for initialization
	void Start()
	{
		// With ads cancelled, the button bar takes the bottom 11% of the canvas and the list's
		// lower edge is raised to 0.11 so it starts just above the bar.
		if (DataSto.AdsCancel > 0)
		{
			// ボタンエリアサイズ調整
			RectTransform btnArea = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
			btnArea.anchorMin = new Vector2(0f, 0f);
			btnArea.anchorMax = new Vector2(1f, 0.11f);
			// ショップサイズ調整
			RectTransform buildList = GameObject.Find("/Canvas/BuildList").GetComponent<RectTransform>();
			buildList.anchorMin = new Vector2(0f, 0.11f);
		}

		Text moneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
		Text foodText = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();
		Text manaText = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
		Text waitText = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
		Text costText = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();

		moneyText.text = DataSto.money.ToString("N0");
		foodText.text = DataSto.food.ToString();
		manaText.text = DataSto.mana.ToString();
		// Shows the GetWaitMember count against the total member count, e.g. "3 / 8".
		waitText.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
		costText.text = DataSto.GetQuestTotalFood().ToString();

		Text titleText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
		titleText.text = GetTextLanguage("建築屋", "Building shop");

		SoundBGM.volume = DataSto.sound_volume;

		// The dialog stays hidden until a building is selected.
		ConfPanel.SetActive(false);

		Text nameText, infoText, priceText;
		// Dormitory and blacksmith stop at level 10. Below that, the node names the next level but
		// is priced at the current one: at dormitory level 4 the name reads Lv5, the info reads
		// Max 9→12 and the price is 53,000.
		if (DataSto.DormitoryLevel < 10)
		{
			BuildNode[0].SetActive(true);
			nameText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode1/Name").GetComponent<Text>();
			infoText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode1/Info").GetComponent<Text>();
			priceText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode1/Price").GetComponent<Text>();

			nameText.text = GetTextLanguage("ギルド宿舎の増築 Lv" + (1 + DataSto.DormitoryLevel).ToString(), "Guild dormitory Lv" + (1 + DataSto.DormitoryLevel).ToString());
			infoText.text = GetTextLanguage("ギルド宿舎を増築します。最大" + GetDormitoryMax(DataSto.DormitoryLevel).ToString() + "名→" + GetDormitoryMax(DataSto.DormitoryLevel + 1).ToString() + "名", "Extension of guild dormitory. Max " + GetDormitoryMax(DataSto.DormitoryLevel).ToString() + "→" + GetDormitoryMax(DataSto.DormitoryLevel + 1).ToString());
			priceText.text = GetBuildPrice(1).ToString("N0");
		}
		else
		{
			BuildNode[0].SetActive(false);
		}
		if (DataSto.BlacksmithLevel < 10)
		{
			BuildNode[1].SetActive(true);
			nameText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode2/Name").GetComponent<Text>();
			infoText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode2/Info").GetComponent<Text>();
			priceText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode2/Price").GetComponent<Text>();

			nameText.text = GetTextLanguage("鍛冶屋の増築 Lv" + (1 + DataSto.BlacksmithLevel).ToString(), "Blacksmith Lv" + (1 + DataSto.BlacksmithLevel).ToString());
			infoText.text = GetTextLanguage("鍛冶屋を増築します。\n強化できる武器・防具のレベルがアップします。", "Extension of blacksmith. Weapons\nand armor can be further strengthened.");
			priceText.text = GetBuildPrice(2).ToString("N0");
		}
		else
		{
			BuildNode[1].SetActive(false);
		}
		// Training room, guild store and statue are one-time builds: a value of 0 shows the node,
		// and after purchase the value of 1 hides it.
		if (DataSto.TrainingRoom < 1)
		{
			BuildNode[2].SetActive(true);
			nameText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode3/Name").GetComponent<Text>();
			infoText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode3/Info").GetComponent<Text>();
			priceText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode3/Price").GetComponent<Text>();

			nameText.text = GetTextLanguage("訓練部屋の建設", "Training room");
			infoText.text = GetTextLanguage("ギルドメンバーの能力を向上させる施設です。", "Construction of a training room. It is a room\nthat improves the ability of guild members.");
			priceText.text = GetBuildPrice(3).ToString("N0");
			GameObject maskArea = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode3/Mask");
			// The mask covers the node until QuestListMax passes 5. BtnBuildSelect applies the
			// same thresholds (5, 10, 18), so pressing a masked node opens no dialog.
			if (DataSto.QuestListMax > 5)
			{
				maskArea.SetActive(false);
			}
			else
			{
				maskArea.SetActive(true);
			}
		}
		else
		{
			BuildNode[2].SetActive(false);
		}
		if (DataSto.GuildShopLevel < 1)
		{
			BuildNode[3].SetActive(true);
			nameText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode4/Name").GetComponent<Text>();
			infoText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode4/Info").GetComponent<Text>();
			priceText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode4/Price").GetComponent<Text>();

			nameText.text = GetTextLanguage("ギルド商店の建設", "Guild store");
			infoText.text = GetTextLanguage("収集品を高値で販売する事ができます。", "Construction of a guild store.\nCollect items can be sold at high price.");
			priceText.text = GetBuildPrice(4).ToString("N0");
			GameObject maskArea = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode4/Mask");
			if (DataSto.QuestListMax > 10)
			{
				maskArea.SetActive(false);
			}
			else
			{
				maskArea.SetActive(true);
			}
		}
		else
		{
			BuildNode[3].SetActive(false);
		}
		if (DataSto.LuckyStatue < 1)
		{
			BuildNode[4].SetActive(true);
			nameText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode5/Name").GetComponent<Text>();
			infoText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode5/Info").GetComponent<Text>();
			priceText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode5/Price").GetComponent<Text>();

			nameText.text = GetTextLanguage("謎の像の建設", "Mysterious statue");
			infoText.text = GetTextLanguage("なにか良い事があるかも・・・。", "There may be good things.....");
			priceText.text = GetBuildPrice(5).ToString("N0");
			GameObject maskArea = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode5/Mask");
			if (DataSto.QuestListMax > 18)
			{
				maskArea.SetActive(false);
			}
			else
			{
				maskArea.SetActive(true);
			}
		}
		else
		{
			BuildNode[4].SetActive(false);
		}
		// Cleared so that BtnBuildAccept does nothing before a selection has been made.
		SelectBuild = 0;
		SelectPrice = 0;
	}

	//=====================================================================
	//建造物選択
	//=====================================================================
	public void BtnBuildSelect(int ind)
	{
		bool bCheck = false;
		// Ids 1 and 2 have no quest requirement, and every id of 2 or less passes. Ids above 5
		// match no case, so bCheck stays false for them.
		if (ind > 2)
		{
			switch (ind)
			{
				case 3:
					if (DataSto.QuestListMax > 5)
					{
						bCheck = true;
					}
					break;
				case 4:
					if (DataSto.QuestListMax > 10)
					{
						bCheck = true;
					}
					break;
				case 5:
					if (DataSto.QuestListMax > 18)
					{
						bCheck = true;
					}
					break;
			}
		}
		else
		{
			bCheck = true;
		}

		if (bCheck == true)
		{
			ConfPanel.SetActive(true);
			Image icon = GameObject.Find("/Canvas/ConfPanel/Window/Icon").GetComponent<Image>();
			Text msgTitle = GameObject.Find("/Canvas/ConfPanel/Window/MsgTitle").GetComponent<Text>();
			Text msgText = GameObject.Find("/Canvas/ConfPanel/Window/InfoText").GetComponent<Text>();
			Text priceText = GameObject.Find("/Canvas/ConfPanel/Window/Price").GetComponent<Text>();
			Text yesBtnText = GameObject.Find("/Canvas/ConfPanel/Window/BtnYES/Text").GetComponent<Text>();
			Text noBtnText = GameObject.Find("/Canvas/ConfPanel/Window/BtnNo/Text").GetComponent<Text>();
			SelectBuild = ind;
			SelectPrice = GetBuildPrice(ind);
			priceText.text = SelectPrice.ToString("N0");
			yesBtnText.text = GetTextLanguage("購入する", "To purchase");
			noBtnText.text = GetTextLanguage("しない", "Close");
			// A red price marks a building the player cannot afford, but the dialog still opens;
			// the money check itself is done in BtnBuildAccept.
			if (SelectPrice > DataSto.money)
			{
				priceText.color = new Color(1f, 0f, 0f, 1f);
			}
			else
			{
				priceText.color = new Color(1f, 1f, 1f, 1f);
			}
			// Each id sets its own icon from Resources plus a title and description; the texts
			// match those in Start, with different line breaks.
			switch (ind)
			{
				case 1:
					icon.sprite = Resources.Load<Sprite>("Icon/shop_build");
					msgTitle.text = GetTextLanguage("- ギルド宿舎の増築 Lv" + (1 + DataSto.DormitoryLevel).ToString() + " -", "- Guild dormitory Lv" + (1 + DataSto.DormitoryLevel).ToString() + " -");
					msgText.text = GetTextLanguage("ギルド宿舎を増築します。\n最大" + GetDormitoryMax(DataSto.DormitoryLevel).ToString() + "名→" + GetDormitoryMax(DataSto.DormitoryLevel + 1).ToString() + "名", "Extension of guild dormitory.\nMax " + GetDormitoryMax(DataSto.DormitoryLevel).ToString() + "→" + GetDormitoryMax(DataSto.DormitoryLevel + 1).ToString());
					break;
				case 2:
					icon.sprite = Resources.Load<Sprite>("Icon/shop_build");
					msgTitle.text = GetTextLanguage("鍛冶屋の増築 Lv" + (1 + DataSto.BlacksmithLevel).ToString(), "Blacksmith Lv" + (1 + DataSto.BlacksmithLevel).ToString());
					msgText.text = GetTextLanguage("鍛冶屋を増築します。\n強化できる武器・防具のレベルが\nアップします。", "Extension of blacksmith.\nWeapons and armor can be\nfurther strengthened.");
					break;
				case 3:
					icon.sprite = Resources.Load<Sprite>("Guild/guild_home_step");
					msgTitle.text = GetTextLanguage("訓練部屋の建設", "Training room");
					msgText.text = GetTextLanguage("ギルドメンバーの能力を\n向上させる施設です。", "Construction of a training room.\nIt is a room that improves\nthe ability of guild members.");
					break;
				case 4:
					icon.sprite = Resources.Load<Sprite>("Guild/move_08");
					msgTitle.text = GetTextLanguage("ギルド商店の建設", "Guild store");
					msgText.text = GetTextLanguage("収集品を高値で販売する事が\nできます。", "Construction of a guild store.\nCollect items can be sold at\nhigh price.");
					break;
				case 5:
					icon.sprite = Resources.Load<Sprite>("Guild/guild_lucky1");
					msgTitle.text = GetTextLanguage("謎の像の建設", "Mysterious statue");
					msgText.text = GetTextLanguage("なにか良い事があるかも・・・。", "There may be good things.....");
					break;
			}
		}
	}
	//=====================================================================
	//建造物　購入
	//=====================================================================
	public void BtnBuildAccept()
	{
		// Requires a selection, a positive price and enough money; otherwise the press does
		// nothing and the dialog stays open.
		if (SelectBuild > 0 && SelectPrice > 0 && SelectPrice <= DataSto.money)
		{
			switch (SelectBuild)
			{
				case 1:
					// The level is raised first so that GetDormitoryMax and GetBuildPrice below
					// read the new level; e.g. going from 9 to 10 sets Max_Member to 32 and hides
					// the node.
					DataSto.DormitoryLevel += 1;
					DataSto.Max_Member = GetDormitoryMax(DataSto.DormitoryLevel);
					ES3.Save<int>("DormitoryLevel", DataSto.DormitoryLevel);
					ES3.Save<int>("Max_Member", DataSto.Max_Member);

					Text nameText, infoText, priceText;
					if (DataSto.DormitoryLevel < 10)
					{
						nameText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode1/Name").GetComponent<Text>();
						infoText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode1/Info").GetComponent<Text>();
						priceText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode1/Price").GetComponent<Text>();

						nameText.text = GetTextLanguage("ギルド宿舎の増築 Lv" + (1 + DataSto.DormitoryLevel).ToString(), "Guild dormitory Lv" + (1 + DataSto.DormitoryLevel).ToString());
						infoText.text = GetTextLanguage("ギルド宿舎を増築します。最大" + GetDormitoryMax(DataSto.DormitoryLevel).ToString() + "名→" + GetDormitoryMax(DataSto.DormitoryLevel + 1).ToString() + "名", "Extension of guild dormitory. Max " + GetDormitoryMax(DataSto.DormitoryLevel).ToString() + "→" + GetDormitoryMax(DataSto.DormitoryLevel + 1).ToString());
						// The level has already risen, so this shows the price of the following
						// upgrade, not the one just paid.
						priceText.text = GetBuildPrice(SelectBuild).ToString("N0");
					}
					else
					{
						BuildNode[0].SetActive(false);
					}
					break;
				case 2:
					DataSto.BlacksmithLevel += 1;
					ES3.Save<int>("BlacksmithLevel", DataSto.BlacksmithLevel);
					// Only the name and price change with the blacksmith level; the info text
					// written in Start stays the same.
					if (DataSto.BlacksmithLevel < 10)
					{
						nameText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode2/Name").GetComponent<Text>();
						priceText = GameObject.Find("/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode2/Price").GetComponent<Text>();

						nameText.text = GetTextLanguage("鍛冶屋の増築 Lv" + (1 + DataSto.BlacksmithLevel).ToString(), "Blacksmith Lv" + (1 + DataSto.BlacksmithLevel).ToString());
						priceText.text = GetBuildPrice(SelectBuild).ToString("N0");
					}
					else
					{
						BuildNode[1].SetActive(false);
					}
					break;
				case 3:
					DataSto.TrainingRoom = 1;
					ES3.Save<int>("TrainingRoom", DataSto.TrainingRoom);
					// Each one-time build appends its own code to FirstFormFlg and saves the whole
					// string again.
					DataSto.FirstFormFlg += "S04";
					ES3.Save<string>("FirstFormFlg", DataSto.FirstFormFlg);
					BuildNode[2].SetActive(false);
					break;
				case 4:
					DataSto.GuildShopLevel = 1;
					ES3.Save<int>("GuildShopLevel", DataSto.GuildShopLevel);
					DataSto.FirstFormFlg += "S03";
					ES3.Save<string>("FirstFormFlg", DataSto.FirstFormFlg);
					BuildNode[3].SetActive(false);
					break;
				case 5:
					DataSto.LuckyStatue = 1;
					ES3.Save<int>("LuckyStatue", DataSto.LuckyStatue);
					DataSto.FirstFormFlg += "S05";
					ES3.Save<string>("FirstFormFlg", DataSto.FirstFormFlg);
					BuildNode[4].SetActive(false);
					break;
			}

			// Deducts SelectPrice, which was captured before the level rose, so the refreshed list
			// price does not affect the charge.
			DataSto.money -= SelectPrice;
			ES3.Save<int>("money", DataSto.money);

			// 所持金
			RectTransform parentRect = GameObject.Find("/Canvas/StatePanel/MoneyPanel").GetComponent<RectTransform>();
			GameObject popObj = Instantiate(PopAddText, this.transform.position, this.transform.rotation);
			// Parented with worldPositionStays false, so its local transform values are kept
			// relative to the money panel.
			popObj.transform.SetParent(parentRect.transform, false);
			popObj.GetComponent<AddTextCntroller>().AddPoint = "-" + SelectPrice.ToString("N0");
			Text moneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
			moneyText.text = DataSto.money.ToString("N0");

			// 購入SE
			SoundBGM.PlayOneShot(SoundBGM.clip);

			// ダイアログを閉じる
			ConfPanel.SetActive(false);
		}
	}
	//=====================================================================
	//建造物　購入辞退
	//=====================================================================
	public void BtnBuildClose()
	{
		// Closing leaves SelectBuild and SelectPrice set; the next BtnBuildSelect overwrites them.
		ConfPanel.SetActive(false);
	}
	//=====================================================================
	//　建造物の値段の取得
	//=====================================================================
	private int GetBuildPrice(int ind)
	{
		// Fallback for any id or level not in the tables below, such as dormitory level 0 or id 6,
		// giving a price far above every listed one.
		int build_price = 999999999;
		switch (ind)
		{
			// Prices are looked up by the current level and pay for the next one: at dormitory
			// level 3, the Lv4 upgrade costs 24,000.
			case 1:
				switch (DataSto.DormitoryLevel)
				{
					case 1:
						build_price = 3000;
						break;
					case 2:
						build_price = 8000;
						break;
					case 3:
						build_price = 24000;
						break;
					case 4:
						build_price = 53000;
						break;
					case 5:
						build_price = 110000;
						break;
					case 6:
						build_price = 236000;
						break;
					case 7:
						build_price = 511000;
						break;
					case 8:
						build_price = 1130000;
						break;
					case 9:
						build_price = 2580000;
						break;
				}
				break;
			case 2:
				switch (DataSto.BlacksmithLevel)
				{
					case 1:
						build_price = 3000;
						break;
					case 2:
						build_price = 8000;
						break;
					case 3:
						build_price = 16000;
						break;
					case 4:
						build_price = 32000;
						break;
					case 5:
						build_price = 56000;
						break;
					case 6:
						build_price = 88000;
						break;
					case 7:
						build_price = 128000;
						break;
					case 8:
						build_price = 176000;
						break;
					case 9:
						build_price = 232000;
						break;
				}
				break;
			case 3:
				build_price = 150000;
				break;
			case 4:
				build_price = 500000;
				break;
			case 5:
				build_price = 1000000;
				break;
		}
		return build_price;
	}
	//=====================================================================
	//ギルドメンバーの上限
	//=====================================================================
	private int GetDormitoryMax(int ind)
	{
		// Member cap for a dormitory level: level 10, and any value outside 1–9, falls to 32.
		// Callers pass level and level + 1 to show the current and next caps.
		int ret;
		switch (ind)
		{
			case 1:
				ret = 2;
				break;
			case 2:
				ret = 4;
				break;
			case 3:
				ret = 6;
				break;
			case 4:
				ret = 9;
				break;
			case 5:
				ret = 12;
				break;
			case 6:
				ret = 15;
				break;
			case 7:
				ret = 19;
				break;
			case 8:
				ret = 23;
				break;
			case 9:
				ret = 27;
				break;
			default:
				ret = 32;
				break;
		}
		return ret;
	}
	//=====================================================================
	//言語文字列
	//=====================================================================
	private string GetTextLanguage(string text1, string text2, string color = "")
	{
		string retText1, retText2;

		retText1 = text1;
		retText2 = text2;

		// Wraps both strings in a rich-text color tag only when a color is passed; every call in
		// this class passes none.
		if (color != string.Empty)
		{
			retText1 = "<color=" + color + ">" + text1 + "</color>";
			retText2 = "<color=" + color + ">" + text2 + "</color>";
		}
		//日本語
		if (DataSto.language == "Japanese")
		{
			// Only the exact value "Japanese" selects the first text; any other language setting
			// gets the second.
			return retText1;
		}
		return retText2;
	}

}
