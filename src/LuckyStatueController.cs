/*
 * Shows the statue's wish screen: it fits the layout to the ad setting, fills the status texts,
 * sets the Japanese or English labels and ticks one check mark for each wish already chosen. The
 * chosen wishes live in DataSto.LuckyFlg as a bit set: 1 for quest reward, 2 for drop rate, 4 for
 * EXP. Start reads those bits into CheckImage. BtnSelectNode flips one bit and its check mark
 * together, then saves the flag. Awake must run before Start, because Start reads DataSto and does
 * not look it up again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LuckyStatueController : MonoBehaviour
{
	/// <summary>
	/// Check marks in the order of the three list nodes; index 0, 1 and 2 stand for the flag values
	/// 1, 2 and 4.
	/// </summary>
	public GameObject[] CheckImage;	

//-------------------
// 参照スクリプト
//-------------------
	DataStorage 	DataSto;



	// Use this for initialization
	void Awake () {
		// Start and BtnSelectNode both use this reference, so it has to be found here before they
		// run.
		DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();

		// Stretches the scroll viewport to fill its whole parent.
		RectTransform rect_LucyList = GameObject.Find("/Canvas/LuckyList/Scroll View/Viewport").GetComponent<RectTransform>();
		rect_LucyList.anchorMin = new Vector2 (0.0f, 0.0f);
		rect_LucyList.anchorMax = new Vector2 (1.0f, 1.0f);
	}

	void Start () {
		// When AdsCancel is above zero, the button panel takes the bottom 11% of the canvas and
		// the list starts just above it.
		if (DataSto.AdsCancel > 0) {
			RectTransform rectBtnPanel = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
			rectBtnPanel.anchorMin = new Vector2 (0.0f, 0.0f);
			rectBtnPanel.anchorMax = new Vector2 (1.0f, 0.11f);

			RectTransform rectLucyList = GameObject.Find("/Canvas/LuckyList").GetComponent<RectTransform>();
			rectLucyList.anchorMin = new Vector2 (0.0f, 0.11f);
		}

		Text txtmoney = GameObject.Find ("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
		Text txtfood = GameObject.Find ("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();
		Text txtmana = GameObject.Find ("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
		Text txtwait = GameObject.Find ("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
		Text txtcost = GameObject.Find ("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();
		txtmoney.text = (DataSto.money.ToString("N0"));
		txtfood.text = DataSto.food.ToString();
		txtmana.text = DataSto.mana.ToString();
		// Shows the waiting members against the total guild size, for example "3 / 10".
		txtwait.text = DataSto.GetWaitMember() +" / " + DataSto.Guild_Member_ID.Count.ToString();
		txtcost.text = DataSto.GetQuestTotalFood().ToString();

		// 言語テキスト切替
		Text Title = GameObject.Find ("/Canvas/PlacePanel/Text").GetComponent<Text>();
		Text txtMessage = GameObject.Find ("/Canvas/LuckyList/ListTitle").GetComponent<Text>();
		Text txtItemName1 = GameObject.Find ("/Canvas/LuckyList/Scroll View/Viewport/Content/LuckyNode1/Name").GetComponent<Text>();
		Text txtItemText1 = GameObject.Find ("/Canvas/LuckyList/Scroll View/Viewport/Content/LuckyNode1/Info").GetComponent<Text>();
		Text txtItemTime1 = GameObject.Find ("/Canvas/LuckyList/Scroll View/Viewport/Content/LuckyNode1/Day").GetComponent<Text>();
		Text txtItemName2 = GameObject.Find ("/Canvas/LuckyList/Scroll View/Viewport/Content/LuckyNode2/Name").GetComponent<Text>();
		Text txtItemText2 = GameObject.Find ("/Canvas/LuckyList/Scroll View/Viewport/Content/LuckyNode2/Info").GetComponent<Text>();
		Text txtItemTime2 = GameObject.Find ("/Canvas/LuckyList/Scroll View/Viewport/Content/LuckyNode2/Day").GetComponent<Text>();
		Text txtItemName3 = GameObject.Find ("/Canvas/LuckyList/Scroll View/Viewport/Content/LuckyNode3/Name").GetComponent<Text>();
		Text txtItemText3 = GameObject.Find ("/Canvas/LuckyList/Scroll View/Viewport/Content/LuckyNode3/Info").GetComponent<Text>();
		Text txtItemTime3 = GameObject.Find ("/Canvas/LuckyList/Scroll View/Viewport/Content/LuckyNode3/Day").GetComponent<Text>();
		// Any language other than "Japanese" gets the English texts.
		if(DataSto.language == "Japanese")
		{
			Title.text = "謎の像";
			txtMessage.text = "お願いごとを選択してください。";
			txtItemName1.text = "クエスト報酬２倍";
			txtItemText1.text = "一般クエストの入手報酬額が2倍になります。";
			txtItemTime1.text = "1日";
			txtItemName2.text = "ドロップ率２倍";
			txtItemText2.text = "一般クエストのアイテムドロップ率が2倍になります。";
			txtItemTime2.text = "1日";
			txtItemName3.text = "経験値２倍";
			txtItemText3.text = "一般クエストの入手経験値が2倍になります。";
			txtItemTime3.text = "1日";
		}
		else
		{
			Title.text = "Mysterious statue";
			txtMessage.text = "Please select your wish.";
			txtItemName1.text = "Quest reward ×2";
			txtItemText1.text = "The reward of general quest doubles.";
			txtItemTime1.text = "1 Day";
			txtItemName2.text = "Drop rate ×2";
			txtItemText2.text = "The item drop rate of general quest doubles.";
			txtItemTime2.text = "1 Day";
			txtItemName3.text = "EXP ×2";
			txtItemText3.text = "EXP of general quest doubles.";
			txtItemTime3.text = "1 Day";
		}

		// SE初期化
		AudioSource se_main = GameObject.Find ("/Main Camera").GetComponent<AudioSource> ();
		se_main.volume = DataSto.sound_volume;

		// 画面表示チェック
		if (DataSto.LuckyFlg % 2 == 1)
			CheckImage [0].SetActive (true);
		else 
			CheckImage [0].SetActive (false);
		
		if (DataSto.LuckyFlg % 4 > 1)
			CheckImage [1].SetActive (true);
		else 
			CheckImage [1].SetActive (false);
		
		if (DataSto.LuckyFlg > 3)
			CheckImage [2].SetActive (true);
		else 
			CheckImage [2].SetActive (false);

	}


	/// <summary>
	/// ind is 1 to 3, the number of the node. Each case checks its bit in the same way Start does
	/// and then subtracts or adds that bit's value, so the flag and its check mark change together.
	/// Any other ind changes nothing, but the flag is still saved.
	/// </summary>
	public void BtnSelectNode(int ind)
	{
		switch(ind)
		{
		case 1:
			if (DataSto.LuckyFlg % 2 == 1)
			{
				CheckImage [0].SetActive (false);
				DataSto.LuckyFlg -= 1;
			}
			else
			{
				CheckImage [0].SetActive (true);
				DataSto.LuckyFlg += 1;
			}
			break;
		case 2:
			if (DataSto.LuckyFlg % 4 > 1)
			{
				CheckImage [1].SetActive (false);
				DataSto.LuckyFlg -= 2;
			}
			else
			{
				CheckImage [1].SetActive (true);
				DataSto.LuckyFlg += 2;
			}
			break;
		case 3:
			if (DataSto.LuckyFlg > 3)
			{
				CheckImage [2].SetActive (false);
				DataSto.LuckyFlg -= 4;
			}
			else
			{
				CheckImage [2].SetActive (true);
				DataSto.LuckyFlg += 4;
			}
			break;
		}

		// チェック情報を保存
		ES3.Save("LuckyFlg", DataSto.LuckyFlg);
	}
}
