/*
 * Sets up the shop menu screen. Awake stretches the list viewport and finds DataStorage. Start
 * then moves the button bar and list when ads are cancelled, fills the status bar, and writes the
 * title and six shop entries in Japanese or English. The sixth entry stays masked until
 * QuestListMax passes 14.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{
	/// <summary>
	/// Found by name in Awake and read in Start, so Awake must run first.
	/// </summary>
	private DataStorage DataSto;

	//=====================================================================
	//初期化
	//=====================================================================
	void Awake()
	{
		// GameObject.Find returns null if no object has this name, so the scene must contain one.
		DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();

		// Viewportサイズ調整
		RectTransform viewport = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport").GetComponent<RectTransform>();
		// Anchors of 0 and 1 on both axes make the viewport fill the scroll view.
		viewport.anchorMin = new Vector2(0f, 0f);
		viewport.anchorMax = new Vector2(1f, 1f);
	}

	// Use this for initialization
	void Start()
	{
		// Same layout as the building shop: the bar fills the bottom 11% and the list starts at
		// 0.11.
		if (DataSto.AdsCancel > 0)
		{
			// ボタンエリアサイズ調整
			RectTransform btnArea = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
			btnArea.anchorMin = new Vector2(0f, 0f);
			btnArea.anchorMax = new Vector2(1f, 0.11f);
			// ショップサイズ調整
			RectTransform shopList = GameObject.Find("/Canvas/ShopList").GetComponent<RectTransform>();
			shopList.anchorMin = new Vector2(0f, 0.11f);
		}

		Text moneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
		Text foodText = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();
		Text manaText = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
		Text waitText = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
		Text costText = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();

		moneyText.text = DataSto.money.ToString("N0");
		foodText.text = DataSto.food.ToString();
		manaText.text = DataSto.mana.ToString();
		// The GetWaitMember count over the total number of guild members, e.g. "3 / 8".
		waitText.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
		costText.text = DataSto.GetQuestTotalFood().ToString();

		Text titleText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
		Text buildNodeName = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode1/Name").GetComponent<Text>();
		Text buildNodeInfo = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode1/Info").GetComponent<Text>();
		Text generalNodeName = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode2/Name").GetComponent<Text>();
		Text generalNodeInfo = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode2/Info").GetComponent<Text>();
		Text blackNodeName = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode3/Name").GetComponent<Text>();
		Text blackNodeInfo = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode3/Info").GetComponent<Text>();
		Text pawnNodeName = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode4/Name").GetComponent<Text>();
		Text pawnNodeInfo = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode4/Info").GetComponent<Text>();
		Text exchangeNodeName = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode5/Name").GetComponent<Text>();
		Text exchangeNodeInfo = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode5/Info").GetComponent<Text>();
		Text rebirthNodeName = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode6/Name").GetComponent<Text>();
		Text rebirthNodeInfo = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode6/Info").GetComponent<Text>();

		// Any language value other than exactly "Japanese" gets the English labels.
		if (DataSto.language == "Japanese")
		{
			titleText.text = "ショップ";
			buildNodeName.text = "建築屋";
			buildNodeInfo.text = "宿舎の増築や各種施設の建築ができます。";
			generalNodeName.text = "雑貨屋";
			generalNodeInfo.text = "回復剤等を購入できます。";
			blackNodeName.text = "鍛冶屋";
			blackNodeInfo.text = "武器と防具を強化できます。";
			pawnNodeName.text = "質屋";
			pawnNodeInfo.text = "収集品を買い取ってもらう事ができます。";
			exchangeNodeName.text = "交換屋";
			exchangeNodeInfo.text = "魔石を特別なアイテムに交換できます。";
			rebirthNodeName.text = "転生屋";
			rebirthNodeInfo.text = "さらなる強さを求めるあなたに.....。";
		}
		else
		{
			titleText.text = "Store";
			buildNodeName.text = "Building shop";
			buildNodeInfo.text = "Extension of dormitory,\nconstruction of various facilities.";
			generalNodeName.text = "General shop";
			generalNodeInfo.text = "Purchase healing potion etc.";
			blackNodeName.text = "Blacksmith";
			blackNodeInfo.text = "Strengthen weapon and armor.";
			pawnNodeName.text = "Pawn shop";
			pawnNodeInfo.text = "Collect items can be sold.";
			exchangeNodeName.text = "Exchange shop";
			exchangeNodeInfo.text = "Exchange manastones to special items.";
			rebirthNodeName.text = "Reincarnation shop";
			rebirthNodeInfo.text = "To you who seek further strength ......";
		}

		GameObject maskArea = GameObject.Find("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode6/Mask");
		// The sixth entry stays masked while QuestListMax is 14 or less and is uncovered from 15
		// up.
		if (DataSto.QuestListMax > 14)
		{
			maskArea.SetActive(false);
		}
		else
		{
			maskArea.SetActive(true);
		}
	}
}
