/*
 * Runs an exchange shop screen where six items, with indices 10 to 15, are bought with mana held
 * in the shared DataStorage. Awake and Start fill the status bar and item rows, and mask rows
 * whose unlock rule is not met. BtnItemSelect opens the confirmation panel and sets SelectItem,
 * SelectCnt and SelectPrice. The quantity buttons and the numeric input panel then adjust those
 * fields. BtnItemAccept commits the purchase by adding to ItemList and deducting mana, saving both
 * with ES3. Start zeroes the selection, so a purchase cannot go through until BtnItemSelect has
 * run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.Advertisements;

using UnityEngine.UI;

public class ShopExchangeController : MonoBehaviour {

	/// <summary>
	/// Confirmation window. Start hides it, BtnItemSelect shows it, and a purchase or BtnItemClose
	/// hides it again.
	/// </summary>
	public GameObject ConfPanel;
	/// <summary>
	/// Prefab created under the mana panel after each purchase to show the amount of mana spent.
	/// </summary>
	public GameObject PopAddText;

    /// <summary>
    /// Awake runs before Start, so DataSto and SoundBGM are ready when Start fills the screen. The
    /// scroll viewport is stretched to fill its parent.
    /// </summary>
    void Awake () {
		// The scene must contain an object named DataStorage carrying a DataStorage component, or
		// every later access to DataSto fails.
		DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
		// Component order matters. Index 0 is the click sound used by the count buttons, and index
		// 1 is the purchase sound. Start sets both volumes, so at least two sources are required.
		SoundBGM = this.GetComponents<AudioSource>();

		var viewport = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport").GetComponent<RectTransform>();
		viewport.anchorMin = new Vector2(0, 0);
		viewport.anchorMax = new Vector2(1, 1);
	}

    // Start is called before the first frame update
    void Start () {
		// 広告
		if (DataSto.AdsCancel <= 0)
		{

		}
		else 
		{
			// Only when AdsCancel is above zero, the button panel is pinned to the bottom 11% and
			// the item list is raised to start above it. Otherwise the scene layout is left as it
			// is.
			var titleText = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
			titleText.anchorMin = new Vector2(0, 0);
			titleText.anchorMax = new Vector2(1, 0.11f);

			var scrollText = GameObject.Find("/Canvas/ItemList").GetComponent<RectTransform>();
			scrollText.anchorMin = new Vector2(0, 0.11f);
		}

		Text moneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
		Text foodText = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();
		Text manaText = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
		Text waitText = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
		Text costText = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();

		// 文字更新
		moneyText.text = DataSto.money.ToString("N0");
		foodText.text = DataSto.food.ToString();
		manaText.text = DataSto.mana.ToString();
		// Shows members waiting against the total guild members, for example "3 / 8".
		waitText.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
		costText.text = DataSto.GetQuestTotalFood().ToString();

		Text placeText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
			placeText.text = GetTextLanguage("交換屋","Exchange shop");

		// 音量
		SoundBGM[0].volume = DataSto.sound_volume;
		SoundBGM[1].volume = DataSto.sound_volume;

		ConfPanel.SetActive(false);

		{
			// Row node numbers do not follow item indices: ItemNode1 holds 13, ItemNode2 holds 14,
			// ItemNode3 to ItemNode5 hold 10 to 12, and ItemNode6 holds 15. The switch in
			// BtnItemAccept must match this mapping.
			var listName = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode1/Name").GetComponent<Text>();
			var listInfo = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode1/Info").GetComponent<Text>();
			var listPrice = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode1/Price").GetComponent<Text>();
			var listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode1/Icon/Text").GetComponent<Text>();

			listName.text = DataSto.GetItemName(13);
			listInfo.text = GetTextLanguage("恵みの森の拡張に必要なアイテムです。","The item required for the extension of the forest of grace.");
			// Shows the price of one item. The count label below it shows the amount already
			// owned.
			listPrice.text = GetItemPrice(13).ToString("N0");
			listCnt.text = DataSto.ItemList[13].ToString();
		}
		{
			var listName = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode2/Name").GetComponent<Text>();
			var listInfo = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode2/Info").GetComponent<Text>();
			var listPrice = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode2/Price").GetComponent<Text>();
			var listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode2/Icon/Text").GetComponent<Text>();

			listName.text = DataSto.GetItemName(14);
			listInfo.text = GetTextLanguage("鉱山の拡張に必要なアイテムです。","The item required for the expansion of the mine.");
			listPrice.text = GetItemPrice(14).ToString("N0");
			listCnt.text = DataSto.ItemList[14].ToString();
			GameObject listMask2 = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode2/Mask");

			// Item 14 is unlocked only when QuestListMax is above 3. BtnItemSelect applies the
			// same test, so the two must be changed together.
			if (DataSto.QuestListMax > 3) { listMask2.SetActive(false);}
			else { listMask2.SetActive(true); }
		}
		{
			var listName = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode3/Name").GetComponent<Text>();
			var listInfo = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode3/Info").GetComponent<Text>();
			var listPrice = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode3/Price").GetComponent<Text>();
			var listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode3/Icon/Text").GetComponent<Text>();

			listName.text = DataSto.GetItemName(10);
			listInfo.text = GetTextLanguage("新たなスキルをランダムで覚えます。","Randomly learn new skills.");
			listPrice.text = GetItemPrice(10).ToString("N0");
			listCnt.text = DataSto.ItemList[10].ToString();
		}
		{
			var listName = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode4/Name").GetComponent<Text>();
			var listInfo = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode4/Info").GetComponent<Text>();
			var listPrice = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode4/Price").GetComponent<Text>();
			var listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode4/Icon/Text").GetComponent<Text>();

			listName.text = DataSto.GetItemName(11);
			listInfo.text = GetTextLanguage("スキル効果をランダムで変更します。","Change the skill effect randomly.");
			listPrice.text = GetItemPrice(11).ToString("N0");
			listCnt.text = DataSto.ItemList[11].ToString();
		}
		{
			var listName = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode5/Name").GetComponent<Text>();
			var listInfo = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode5/Info").GetComponent<Text>();
			var listPrice = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode5/Price").GetComponent<Text>();
			var listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode5/Icon/Text").GetComponent<Text>();

			listName.text = DataSto.GetItemName(12);
			listInfo.text = GetTextLanguage("キャラランクを低確率でアップします。","Raise the rank with low probability.");
			listPrice.text = GetItemPrice(12).ToString("N0");
			listCnt.text = DataSto.ItemList[12].ToString();
		}

		GameObject listMask3 = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode3/Mask");
		GameObject listMask4 = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode4/Mask");
		GameObject listMask5 = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode5/Mask");

		// Items 10, 11 and 12 share one unlock rule, TrainingRoom above zero, mirrored by the
		// final else branch in BtnItemSelect.
		if (DataSto.TrainingRoom > 0) 
		{ 
			listMask3.SetActive(false);
			listMask4.SetActive(false);
			listMask5.SetActive(false);
		}
		else 
		{ 
			listMask3.SetActive(true);
			listMask4.SetActive(true);
			listMask5.SetActive(true);
		}

		{
			var listName = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode6/Name").GetComponent<Text>();
			var listInfo = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode6/Info").GetComponent<Text>();
			var listPrice = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode6/Price").GetComponent<Text>();
			var listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode6/Icon/Text").GetComponent<Text>();

			listName.text = DataSto.GetItemName(15);
			listInfo.text = GetTextLanguage("キャラの転生に必要なアイテムです。","The item required for the reincarnation.");
			listPrice.text = GetItemPrice(15).ToString("N0");
			listCnt.text = DataSto.ItemList[15].ToString();
			
			GameObject listMask1 = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode6/Mask");
			// Item 15 is unlocked only when QuestListMax is above 14, matching BtnItemSelect.
			if (DataSto.QuestListMax > 14) { listMask1.SetActive(false);}
			else { listMask1.SetActive(true); }
		}







		// SelectItem and SelectPrice of 0 make BtnItemAccept refuse, until a row is selected.
		SelectItem = 0;
		SelectCnt = 0;
		SelectPrice = 0;
    }


	/// <summary>
	/// ind is the item index wired to each row button. A locked item returns without opening the
	/// panel or touching the selection. Any index other than 13, 14 or 15 falls through to the
	/// TrainingRoom test.
	/// </summary>
	public void BtnItemSelect(int ind)
    {
		bool sw = false;
		if (ind == 13) { sw = true;} // アイテム
		else if (ind == 14) { if (DataSto.QuestListMax > 3) { sw = true;} } // 鉱山
		else if (ind == 15) { if (DataSto.QuestListMax > 14) { sw = true;} } // 冒険者生贄
		else { if (DataSto.TrainingRoom > 0) { sw = true;} } // 訓練所

		// アイテム
		if (sw)
		{
			ConfPanel.SetActive(true);

			Text panelTitle = GameObject.Find("/Canvas/ConfPanel/Window/MsgTitle").GetComponent<Text>();
			Image panelImg = GameObject.Find("/Canvas/ConfPanel/Window/Icon").GetComponent<Image>();
			Text panelInfo = GameObject.Find("/Canvas/ConfPanel/Window/InfoText").GetComponent<Text>();
			Text panelText = GameObject.Find("/Canvas/ConfPanel/Window/BuyText").GetComponent<Text>();
			Text panelCnt = GameObject.Find("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text>();
			Text panelPrice = GameObject.Find("/Canvas/ConfPanel/Window/Price").GetComponent<Text>();
			Text panelBtn1 = GameObject.Find("/Canvas/ConfPanel/Window/BtnYES/Text").GetComponent<Text>();
			Text panelBtn2 = GameObject.Find("/Canvas/ConfPanel/Window/BtnNo/Text").GetComponent<Text>();

			SelectItem = ind;
			// The count starts at 1 even when one item is not affordable. In that case the price
			// is drawn red further down.
			SelectCnt = 1;
			SelectPrice = GetItemPrice(ind);

			panelTitle.text = "- " + DataSto.GetItemName(ind) + " -";
			// The sprite is loaded by zero-padded index, so item 10 loads "Item/010".
			panelImg.sprite = Resources.Load<Sprite>("Item/" + SelectItem.ToString("000"));
			panelText.text = GetTextLanguage("いくつ購入しますか？","How many items\nwould you like to purchase?");
			panelCnt.text = "1";
			panelPrice.text = SelectPrice.ToString("N0");
			panelBtn1.text = GetTextLanguage("購入する","To purchase");
			panelBtn2.text = GetTextLanguage("しない","Close");

			// Red means the total exceeds current mana, white means it fits. Every count handler
			// repeats this rule after changing SelectCnt.
			if (SelectPrice > DataSto.mana) { panelPrice.color = new Color(1f, 0f, 0f, 1f); }
			else { panelPrice.color = new Color(1f, 1f, 1f, 1f); }

			// The panel description is kept separately from the row text set in Start, so editing
			// one does not update the other.
			switch (SelectItem)
			{
				case 10: panelInfo.text = GetTextLanguage("新たなスキルをランダムで覚醒します。","Learn new skills randomly."); break;
				case 11: panelInfo.text = GetTextLanguage("スキル効果をランダムで変更させます。","Change the skill effect randomly."); break;
				case 12: panelInfo.text = GetTextLanguage("キャラランクを低確率でアップします。","Rank up with low probability."); break;
				case 13: panelInfo.text = GetTextLanguage("恵みの森の拡張に必要なアイテムです。","The item required for the extension of the forest of grace."); break;
				case 14: panelInfo.text = GetTextLanguage("鉱山の拡張に必要なアイテムです。","The item required for the expansion of the mine."); break;
				case 15: panelInfo.text = GetTextLanguage("キャラの転生に必要なアイテムです。","The item required for the reincarnation."); break;
			}
		}
    }


    // 個数変更
    public void BtnMinus()
    {
        // The count never drops below 1. The click sound plays even when the count does not
        // change.
        if (SelectCnt > 1)
        {
            SelectCnt--;
            var Button2Text = GameObject.Find("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text>();
            var Panel2Text = GameObject.Find("/Canvas/ConfPanel/Window/Price").GetComponent<Text>();

            Button2Text.text = SelectCnt.ToString();
            Panel2Text.text = (SelectPrice * SelectCnt).ToString("N0");
            if ((SelectPrice * SelectCnt) > DataSto.mana) { Panel2Text.color = new Color(1f, 0f, 0f, 1f); }
            else { Panel2Text.color = new Color(1f, 1f, 1f, 1f); }
        }
		SoundBGM[0].PlayOneShot(SoundBGM[0].clip);
	}

    public void BtnPlus()
    {
        // The count grows by one only if the new total fits in mana and owned stock plus the
        // current count stays below 99999. For example, with price 5, mana 12 and count 2, the new
        // total of 15 exceeds 12, so nothing changes.
        if ((SelectPrice * (SelectCnt + 1)) <= DataSto.mana && (DataSto.ItemList[SelectItem] + SelectCnt) < 99999)
        {
            SelectCnt++;
            var Button2Text = GameObject.Find("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text>();
            var Panel2Text = GameObject.Find("/Canvas/ConfPanel/Window/Price").GetComponent<Text>();

            Button2Text.text = SelectCnt.ToString();
            Panel2Text.text = (SelectPrice * SelectCnt).ToString("N0");
            if ((SelectPrice * SelectCnt) > DataSto.mana) { Panel2Text.color = new Color(1f, 0f, 0f, 1f); }
            else { Panel2Text.color = new Color(1f, 1f, 1f, 1f); }
        }
		SoundBGM[0].PlayOneShot(SoundBGM[0].clip);
	}
    public void BtnPlus10()
    {
            // If even one more item is not affordable, nothing is redrawn and only the sound
            // plays. For example, with price 3, mana 20 and count 1, the steps reach 6, because
            // 3×6 is 18 and 3×7 is 21.
            if ((SelectPrice * (SelectCnt + 1)) <= DataSto.mana)
        {
	        for(int i=1; i<=10; i++)
            {
                // Each of the ten steps is checked on its own, so a press adds fewer than ten when
                // mana or the 99999 stock limit runs out first. SelectCnt already counts the steps
                // taken, so each step tests one more. The stock check runs before SelectCnt is raised.
                if ((SelectPrice * (SelectCnt + 1)) <= DataSto.mana && (DataSto.ItemList[SelectItem] + SelectCnt) < 99999)
                { SelectCnt++; }
            }

			var Button2Text = GameObject.Find("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text>();
			var Panel2Text = GameObject.Find("/Canvas/ConfPanel/Window/Price").GetComponent<Text>();

			Button2Text.text = SelectCnt.ToString();
			Panel2Text.text = (SelectPrice * SelectCnt).ToString("N0");
			if ((SelectPrice * SelectCnt) > DataSto.mana) { Panel2Text.color = new Color(1f, 0f, 0f, 1f); }
			else { Panel2Text.color = new Color(1f, 1f, 1f, 1f); }
        }
		SoundBGM[0].PlayOneShot(SoundBGM[0].clip);
    }
    public void BtnPlusMax()
    {
        // Counts up from zero to the largest affordable count, which is mana divided by price
        // rounded down. It then cuts the count so stock does not exceed 99999. With price 5 and
        // mana 23 the count becomes 4, and with stock at 99998 it becomes 1. If mana is below the
        // price, the count ends at 0.
        SelectCnt = 0;
        while ((SelectPrice * (SelectCnt + 1)) <= DataSto.mana)
        { SelectCnt++; }

        if ((DataSto.ItemList[SelectItem] + SelectCnt) > 99999)
        { SelectCnt = 99999 - DataSto.ItemList[SelectItem]; }

        var Button2Text = GameObject.Find("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text>();
        var Panel2Text = GameObject.Find("/Canvas/ConfPanel/Window/Price").GetComponent<Text>();

        Button2Text.text = SelectCnt.ToString();
        Panel2Text.text = (SelectPrice * SelectCnt).ToString("N0");
        if ((SelectPrice * SelectCnt) > DataSto.mana) { Panel2Text.color = new Color(1f, 0f, 0f, 1f); }
        else { Panel2Text.color = new Color(1f, 1f, 1f, 1f); }

		SoundBGM[0].PlayOneShot(SoundBGM[0].clip);
	}

    // アイテム購入
    public void BtnItemAccept()
    {
        // A purchase needs a selected item with a nonzero price and a total that fits in mana.
        // Otherwise the button does nothing and the panel stays open.
        if (SelectItem > 0 && SelectPrice > 0 && (SelectPrice * SelectCnt) <= DataSto.mana)
        {
			Text listCnt;

            DataSto.ItemList[SelectItem] += SelectCnt;
            // The updated inventory is saved under the key "ItemList" before mana is deducted.
            // Mana is saved separately below.
            ES3.Save("ItemList", DataSto.ItemList);

            // Maps the item index back to its row count label, using the reverse of the node
            // layout set in Start.
            switch (SelectItem)
            {
                case 10 : listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode3/Icon/Text").GetComponent<Text>(); break;
                case 11 : listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode4/Icon/Text").GetComponent<Text>(); break;
                case 12 : listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode5/Icon/Text").GetComponent<Text>(); break;
                case 13 : listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode1/Icon/Text").GetComponent<Text>(); break;
                case 14 : listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode2/Icon/Text").GetComponent<Text>(); break;
                case 15 : listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode6/Icon/Text").GetComponent<Text>(); break;
                default : listCnt = GameObject.Find("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode1/Icon/Text").GetComponent<Text>(); break;
            }

            listCnt.text = DataSto.ItemList[SelectItem].ToString();

            //マナの減算
            DataSto.mana -= SelectPrice * SelectCnt;
            ES3.Save("mana", DataSto.mana);

            // 文字の表示
            RectTransform manaPanel = GameObject.Find("/Canvas/StatePanel/ManaPanel").GetComponent<RectTransform>();
            // The popup is created at this object's position. SetParent with false then keeps its
            // local transform values relative to ManaPanel instead of its world placement.
            GameObject AddPoint = Instantiate(PopAddText, transform.position, transform.rotation);
            // アイテム表示親を変更
            AddPoint.transform.SetParent(manaPanel.transform, false);
            // Shows the mana spent, for example "-15" for price 5 and count 3.
            AddPoint.GetComponent<AddTextCntroller>().AddPoint = "-" + (SelectPrice * SelectCnt).ToString("N0");

            //　マナの文字更新
            Text manaText = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
            manaText.text = DataSto.mana.ToString("");

		    // The purchase uses the second audio source, unlike the count buttons, which use the
		    // first.
		    SoundBGM[1].PlayOneShot(SoundBGM[1].clip);
			ConfPanel.SetActive(false);
        }
    }
    /// <summary>
    /// Hides the panel but leaves SelectItem, SelectCnt and SelectPrice as they were.
    /// </summary>
    public void BtnItemClose()
    {
        ConfPanel.SetActive(false);
    }


	// アイテムの値段
	private int GetItemPrice(int ind)
	{
		int ans = 0;

		switch(ind)
		{
			case 10: ans = 3; break;
			case 11: ans = 2; break;
			case 12: ans = 10; break;
			case 13: ans = 5; break;
			case 14: ans = 5; break;
			case 15: ans = 50; break;
		}

		return ans;
	}



	// 数値入力パネル
	public GameObject InputPanel;

	/// <summary>
	/// Sets the title in the chosen language and prefills the field with the count currently shown,
	/// read back from the confirmation panel's label rather than from SelectCnt.
	/// </summary>
	public void BtnInputCnt()
	{
		InputPanel.SetActive(true);

		Text titleText = GameObject.Find("/Canvas/InputPanel/Window/TitleText").GetComponent<Text>();
		Text okText = GameObject.Find("/Canvas/InputPanel/Window/BtnOK/Text").GetComponent<Text>();

		if (DataSto.language == "Japanese") { titleText.text = "数値を入力してください。"; okText.text = "決定"; }
		else { titleText.text = "Please enter a numeric value."; okText.text = "OK"; }

		Text cnt = GameObject.Find("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text>();
		InputField inputText = GameObject.Find("/Canvas/InputPanel/Window/InputField").GetComponent<InputField>();
		inputText.text = cnt.text;
	}

	/// <summary>
	/// Text that is not a number, or a number of zero or less, becomes 1. A total above mana is
	/// replaced by the largest affordable count, then the stock limit of 99999 is applied. For
	/// example, with price 2, mana 9 and input 10, the total 20 exceeds 9, so the count becomes 4.
	/// </summary>
	public void BtnInputCntAccept()
	{
		InputField inputText = GameObject.Find("/Canvas/InputPanel/Window/InputField").GetComponent<InputField>();
		// TryParse writes straight into SelectCnt, so the field holds the raw value until the
		// checks below adjust it.
		if (!int.TryParse(inputText.text, out SelectCnt)) { SelectCnt = 0; }

		if (SelectCnt > 0)
		{
	        if ((SelectPrice * SelectCnt) > DataSto.mana) 
			{ 
				SelectCnt = 0; 
				while ((SelectPrice * (SelectCnt + 1)) <= DataSto.mana)
				{ SelectCnt++; }
			}

	        if ((DataSto.ItemList[SelectItem] + SelectCnt) > 99999)
	        { SelectCnt = 99999 - DataSto.ItemList[SelectItem]; }
		}
		else
		{ SelectCnt = 1; }

        var ButtonText = GameObject.Find("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text>();
        var Btn2Text = GameObject.Find("/Canvas/ConfPanel/Window/Price").GetComponent<Text>();

        ButtonText.text = SelectCnt.ToString();
        Btn2Text.text = (SelectPrice * SelectCnt).ToString("N0");
        if ((SelectPrice * SelectCnt) > DataSto.mana) { Btn2Text.color = new Color(1f, 0f, 0f, 1f); }
        else { Btn2Text.color = new Color(1f, 1f, 1f, 1f); }

		SoundBGM[0].PlayOneShot(SoundBGM[0].clip);
		// The input panel closes only after the count and price labels have been redrawn.
		InputPanel.SetActive(false);
	}

	/// <summary>
	/// Closes the input panel without changing SelectCnt or the labels.
	/// </summary>
	public void BtnInputCntClose()
	{
		InputPanel.SetActive(false);
	}






	// 言語チェック
	string GetTextLanguage(string text1, string text2, string color = "")
	{
		string ans1 = text1;
		string ans2 = text2;

		if (color != string.Empty)
        {
            ans1 = "<color="+color+">" + text1 + "</color>";
            ans2 = "<color="+color+">" + text2 + "</color>";
        }

		if (DataSto.language == "Japanese") { return ans1; }
		else { return ans2; }
	}

    /// <summary>
    /// Shared game state: mana, item counts, unlock values and language are all read from here, and
    /// purchases write back to it.
    /// </summary>
    DataStorage DataSto;

	AudioSource[] SoundBGM;	// 音楽

    /// <summary>
    /// Index of the selected item, from 10 to 15, or 0 before any selection.
    /// </summary>
    int SelectItem;
    /// <summary>
    /// Quantity in the confirmation panel. Each handler recomputes the total as SelectPrice ×
    /// SelectCnt.
    /// </summary>
    int SelectCnt;
    /// <summary>
    /// Price of one item, copied from GetItemPrice when an item is selected.
    /// </summary>
    int SelectPrice;
}
