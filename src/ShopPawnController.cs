/*
 * Runs the pawn shop screen, where the player picks owned items and sells every unit of them for
 * money. Start localizes the labels, restores the sort state and the selection from PlayerPrefs,
 * and builds the item list. The sort button and the dropdown save their new state and rebuild the
 * list. Clicking a row toggles its item in a selection string. BtnSellConf totals the selected
 * items into itemPrice and SellItemList, and BtnSellAccept relies on those values to zero the
 * items, add money and save both with ES3.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// 質屋画面管理コントローラー
public class ShopPawnController : MonoBehaviour
{
    // パブリック変数
    public RectTransform PawnNode;
    /// <summary>
    /// Confirmation dialog: hidden in Start, shown by BtnSellConf, and hidden again after a sale or
    /// by BtnSellClose.
    /// </summary>
    public GameObject ConfPanel;
    /// <summary>
    /// Prefab placed under the money panel after a sale, showing the amount just earned.
    /// </summary>
    public GameObject PopAddText;

    // プライベート変数
    DataStorage DataSto;
    AudioSource SoundBGM;
    /// <summary>
    /// Sort direction: 0 is ascending (ArrowT icon) and 1 is descending (ArrowB icon), persisted
    /// under "pawnSortFlg".
    /// </summary>
    int pawnSortFlg;
    /// <summary>
    /// Dropdown index: 0 sorts by item number, 1 by price, and any other value by owned count.
    /// </summary>
    int pawnSortNo;
    /// <summary>
    /// Selected items as back-to-back four-character tokens "I" plus a three-digit number, e.g.
    /// items 31 and 145 give "I031I145"; persisted under "pawnCheckList".
    /// </summary>
    string pawnCheckList;
    /// <summary>
    /// Sale total computed by BtnSellConf and paid out by BtnSellAccept.
    /// </summary>
    int itemPrice;
    /// <summary>
    /// Item numbers counted in the last BtnSellConf call; null until the dialog has been opened
    /// once.
    /// </summary>
    List<int> SellItemList;
/******************************/
/*** Unity呼出し関数 Start ***/
/******************************/
    void Awake()
    {
        // Requires an object named "DataStorage" with that component in the scene.
        DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
        SoundBGM = this.GetComponent<AudioSource>();

        // スクロールビューの位置・サイズ調整
        RectTransform ContentMask = GameObject.Find("/Canvas/PawnList/Scroll View/Viewport").GetComponent<RectTransform>();
        // Stretches the viewport to fill the whole scroll view.
        ContentMask.anchorMin = new Vector2(0f, 0f);
        ContentMask.anchorMax = new Vector2(1f, 1f);
    }

    void Start()
    {
        if (DataSto.AdsCancel > 0)
        {
            // When AdsCancel is positive, the button panel takes the bottom 11% of the canvas and
            // the list's bottom edge is raised to 0.11 to sit on top of it.
            RectTransform BtnPanelTransform = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
            BtnPanelTransform.anchorMin = new Vector2(0f, +0f);
            BtnPanelTransform.anchorMax = new Vector2(1f, 0.11f);
            RectTransform ListTransform = GameObject.Find("/Canvas/PawnList").GetComponent<RectTransform>();
            ListTransform.anchorMin = new Vector2(0f, 0.11f);
        }

        // レイアウト-ステータス-テキスト名の取得
        Text StateMoneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
        Text StateFoodText = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();
        Text StateManaText = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
        Text StateWaitText = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
        Text StateCostText = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();

        StateMoneyText.text = DataSto.money.ToString("N0");
        StateFoodText.text = DataSto.food.ToString();
        StateManaText.text = DataSto.mana.ToString();
        // Shown as waiting members over the total guild member count.
        StateWaitText.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
        StateCostText.text = DataSto.GetQuestTotalFood().ToString();	//クエストを出すのに必要な食料

        // レイアウト-ギルドトップパネル名の取得
        Text PlaceText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
        Text ListTitleText = GameObject.Find("/Canvas/PawnList/ListTitle").GetComponent<Text>();
        Text ConfTitleText = GameObject.Find("/Canvas/BtnSell/Text").GetComponent<Text>();
        Dropdown SortDropDown = GameObject.Find("/Canvas/PawnList/DbSort").GetComponent<Dropdown>();

        // Any language value other than "Japanese" gets the English texts.
        if (DataSto.language == "Japanese")
        {
            PlaceText.text = "質屋";
            ListTitleText.text = "売却するアイテムを選択してください。";
            ConfTitleText.text = "売却する";
            // The three option positions must match the pawnSortNo meanings used in
            // CreateItemList.
            SortDropDown.options[0].text = "アイテムNo順";
            SortDropDown.options[1].text = "価格順";
            SortDropDown.options[2].text = "所持数順";
        }
        else
        {
            PlaceText.text = "Pawn shop";
            ListTitleText.text = "Please select items to sell.";
            ConfTitleText.text = "Sell";
            SortDropDown.options[0].text = "Item No";
            SortDropDown.options[1].text = "Price";
            SortDropDown.options[2].text = "Number of items owned";
         }

        // BGMの音量設定
        SoundBGM.volume = DataSto.sound_volume;

        // 売却確認ダイアログの非表示
        ConfPanel.SetActive(false);

        // ソート順フラグの取得
        pawnSortFlg = PlayerPrefs.GetInt("pawnSortFlg", 0);

        // ソートNoの取得
        pawnSortNo = PlayerPrefs.GetInt("pawnSortNo", 0);

        // 売却対象リストを取得
        pawnCheckList = PlayerPrefs.GetString("pawnCheckList", string.Empty);

        // プルダウン値の更新
        SortDropDown.value = pawnSortNo;

        // ソート順の更新
        Image BtnSortImage = GameObject.Find("/Canvas/PawnList/BtnSort/Image").GetComponent<Image>();
        // Restores the arrow icon to match the saved direction.
        if (pawnSortFlg == 0) BtnSortImage.sprite = Resources.Load<Sprite>("Icon/ArrowT");
        else BtnSortImage.sprite = Resources.Load<Sprite>("Icon/ArrowB");

        // ソート名を更新
        Text SortText = GameObject.Find("/Canvas/PawnList/DbSort/Label").GetComponent<Text>();
        // The label is set from the restored index; a saved index beyond the option count would
        // throw here.
        SortText.text = SortDropDown.options[pawnSortNo].text;

        // アイテムリストを生成する
        CreateItemList();
    }
/****************************/
/*** Unity呼出し関数 End ***/
/****************************/

    // バックグラウンド移行ならセーブする
    private void OnApplicationPause(bool pauseStatus)
    {
        // pauseStatus is true when the app goes to the background, so pending PlayerPrefs writes
        // are flushed then.
        if (pauseStatus) PlayerPrefs.Save();
    }

    // 破棄時にセーブする
    private void OnDestroy()
    {
        // Also flushes the sort and selection settings when the screen object is destroyed.
        PlayerPrefs.Save();
    }

    // ソートボタン
    public void BtnSortFlg()
    {
        Image BtnSortImage = GameObject.Find("/Canvas/PawnList/BtnSort/Image").GetComponent<Image>();
        // Flips the direction and its icon together, so they never disagree.
        if (pawnSortFlg == 0)
        {
            pawnSortFlg = 1;
            BtnSortImage.sprite = Resources.Load<Sprite>("Icon/ArrowB");
        }
        else
        {
            pawnSortFlg = 0;
            BtnSortImage.sprite = Resources.Load<Sprite>("Icon/ArrowT");
        }

        // ソート順フラグの保存
        PlayerPrefs.SetInt("pawnSortFlg", pawnSortFlg);

        // アイテムリストを作成する
        CreateItemList();
    }

    // ドロップダウンソート変更
    public void DdSortChange(Dropdown dropdown)
    {
        // プルダウンが変更されたら、ソートNo保存
        pawnSortNo = dropdown.value;

        // ソート順番の保存
        PlayerPrefs.SetInt("pawnSortNo", pawnSortNo);

        // アイテムリストを作成する
        CreateItemList();
    }

    // アイテムノードの選択切替
    public void BtnSelectNode(int itemNo)
    {
        // Relies on the "PawnNode###" name given in CreateItemList, so only items currently listed
        // can be toggled.
        GameObject CheckImage = GameObject.Find("/Canvas/PawnList/Scroll View/Viewport/Content/PawnNode" + itemNo.ToString("000")).transform.Find("BoxImage/CheckImage").gameObject;
        string itemStr = "I" + itemNo.ToString("000");

        // Letters never occur inside the digits, so an "I###" match can only begin at a token
        // start; Replace removes that token wherever it appears.
        if (pawnCheckList.IndexOf(itemStr) >= 0)
        {
            CheckImage.SetActive(false);
            pawnCheckList = pawnCheckList.Replace(itemStr, string.Empty);
        }
        else
        {
            CheckImage.SetActive(true);
            pawnCheckList = pawnCheckList + itemStr;
        }

        // Written at once but flushed to disk only on pause or destroy.
        PlayerPrefs.SetString("pawnCheckList", pawnCheckList);
    }

    // アイテムリストを作成
    private void CreateItemList()
    {
        // 今のリストを削除
        Transform content = GameObject.Find("/Canvas/PawnList/Scroll View/Viewport/Content").transform;
        // Walks the children backwards so the indices stay valid while removing them.
        for (int i = content.childCount - 1; i >= 0; i--) {
       		GameObject.Destroy(content.GetChild(i).gameObject);
        }

        // アイテムNo030以降で、所持しているアイテムだけを対象にする
        List<SortItem> SortList = new List<SortItem>();
        // Items numbered below 30 are never offered, and neither are items with an owned count of
        // zero.
        for (int idx = 30; idx < DataSto.ItemList.Count; idx++) {
            if (DataSto.ItemList[idx] > 0) {
                SortList.Add(new SortItem(idx, DataSto.GetItemPrice(idx), DataSto.ItemList[idx]));
            }
        }

        // ソート
        if (pawnSortFlg == 0) {
            // プルダウン番号を確認して、一致したら
            if (pawnSortNo == 0){
                // Subtraction gives a negative, zero or positive comparison; List.Sort is
                // unstable, so equal prices or counts may come out in any order.
                SortList.Sort((a, b) => {
                    return a.ItemNo - b.ItemNo;   //比較して、アイテムNOを返す
                });
            } else if (pawnSortNo == 1) {
                SortList.Sort((a, b) => {
                    return a.Price - b.Price;   //比較して、価格を返す
                });
            } else {
                SortList.Sort((a, b) => {
                    return a.Count - b.Count;   //比較して、所持数を返す
                });
            }
        } else {
            // プルダウン番号を確認して、一致したら
            if (pawnSortNo == 0){
                // Descending order is the same comparison with the operands swapped.
                SortList.Sort((a, b) => {
                    return b.ItemNo - a.ItemNo;   //比較して、アイテムNOを返す
                });
            } else if (pawnSortNo == 1) {
                SortList.Sort((a, b) => {
                    return b.Price - a.Price;   //比較して、価格を返す
                });
            } else {
                SortList.Sort((a, b) => {
                    return b.Count - a.Count;   //比較して、所持数を返す
                });
            }
        }

        RectTransform ContentTransform = GameObject.Find("/Canvas/PawnList/Scroll View/Viewport/Content").GetComponent<RectTransform>();
        for (int idx = 0; idx < SortList.Count; idx++) {
            // One row is created per owned item, in sorted order.
            RectTransform NewPawnNode = Instantiate(PawnNode);
            NewPawnNode.SetParent(ContentTransform, false);
            NewPawnNode.name = "PawnNode" + SortList[idx].ItemNo.ToString("000");

            // クリックオブジェクトの設定
            int itemNo = SortList[idx].ItemNo;
            Button pawnButton = NewPawnNode.GetComponentInChildren<Button>();
            pawnButton.onClick.AddListener(()=>{
                BtnSelectNode(itemNo);
            });

            // コンポーネント取得処理
            GameObject CheckImage   = NewPawnNode.transform.Find("BoxImage/CheckImage").gameObject;
            Image       ItemImage   = NewPawnNode.transform.Find("ItemImage").gameObject.GetComponent<Image>();
            Text        Number      = NewPawnNode.transform.Find("ItemImage/Text").gameObject.GetComponent<Text>();
            Text        Name        = NewPawnNode.transform.Find("Name").gameObject.GetComponent<Text>();
            Text        Price       = NewPawnNode.transform.Find("Price").gameObject.GetComponent<Text>();

            // レイアウト設定
            if (pawnCheckList.IndexOf("I" + SortList[idx].ItemNo.ToString("000")) >= 0) CheckImage.SetActive(true);
            else CheckImage.SetActive(false);
            ItemImage.sprite = Resources.Load<Sprite>("Item/" + SortList[idx].ItemNo.ToString("000"));
            // The badge shows the owned count, which is the quantity that will be sold.
            Number.text = DataSto.ItemList[SortList[idx].ItemNo].ToString();
            Name.text = DataSto.GetItemName(SortList[idx].ItemNo);
            Price.text = SortList[idx].Price.ToString("N0");
        }

        // 初期画面表示は一番上にする
        Scrollbar ScrollBar = GameObject.Find("/Canvas/PawnList/Scroll View/Scrollbar Vertical").GetComponent<Scrollbar>();
        // Resets the scroll position after every rebuild, including after sorting and selling.
        ScrollBar.value = 1;
    }

    // 売却確認ダイアログウィンドウ
    public void BtnSellConf()
    {
        // Activated first because GameObject.Find does not find inactive objects, and the lookups
        // below are inside this panel.
        ConfPanel.SetActive(true);

        Text msgTitle = GameObject.Find("/Canvas/ConfPanel/Window/MsgTitle").GetComponent<Text>();
        Text infoText = GameObject.Find("/Canvas/ConfPanel/Window/InfoText").GetComponent<Text>();
        Text itemCount = GameObject.Find("/Canvas/ConfPanel/Window/ItemCnt").GetComponent<Text>();
        Text priceTitle = GameObject.Find("/Canvas/ConfPanel/Window/PriceTitle").GetComponent<Text>();
        Text price = GameObject.Find("/Canvas/ConfPanel/Window/Price").GetComponent<Text>();
        Text btnYes = GameObject.Find("/Canvas/ConfPanel/Window/BtnYES/Text").GetComponent<Text>();
        Text btnNo = GameObject.Find("/Canvas/ConfPanel/Window/BtnNo/Text").GetComponent<Text>();

        if (DataSto.language == "Japanese")
        {
            msgTitle.text = "- アイテムの売却 -";
            infoText.text = "売却しますか？";
            itemCount.text = "売却アイテム数：";
            priceTitle.text = "合計";
            btnYes.text = "売却する";
            btnNo.text = "しない";
        }
        else
        {
            msgTitle.text = "- Sale of items -";
            infoText.text = "Do you want to sell items?";
            itemCount.text = "Item count : ";
            priceTitle.text = "Total";
            btnYes.text = "Sell";
            btnNo.text = "Close";
         }

        // 売却アイテム数を抽出
        int itemCnt = 0;
        // The total and the list are rebuilt from scratch each time the dialog opens.
        itemPrice = 0;
        SellItemList = new List<int>();
        if (pawnCheckList != string.Empty)
        {
            int itemNo = 0;
            string items = pawnCheckList;
            do
            {
                // Skips the "I", reads three digits, then drops the token: "I031I145" yields 31,
                // leaves "I145", then yields 145, and the loop ends on the empty string.
                itemNo = int.Parse(items.Substring(1, 3));
                items = items.Substring(4);
                // Tokens for items no longer owned stay in the selection string but are not
                // counted or sold.
                if (itemNo > 0 && DataSto.ItemList[itemNo] > 0)
                {
                    SellItemList.Add(itemNo);
                    itemCnt += DataSto.ItemList[itemNo];
                    // The whole stack is priced: a unit price of 120 with 3 owned adds 360.
                    itemPrice += (DataSto.GetItemPrice(itemNo) * DataSto.ItemList[itemNo]);
                }
            }
            while(items != string.Empty);
        }

        // Appends the number to the label text set just above.
        itemCount.text += itemCnt.ToString();
        price.text = itemPrice.ToString("N0");
    }

    // 売却実行
    public void BtnSellAccept()
    {
        // With a zero total, for example when nothing is selected, nothing happens and the dialog
        // stays open.
        if (itemPrice > 0)
        {
            for (int idx = 0; idx < SellItemList.Count; idx++)
            {
                // Sold items drop to zero; their tokens stay in pawnCheckList, so a sold item
                // shows checked again if it is owned later.
                DataSto.ItemList[SellItemList[idx]] = 0;
            }
            // The item counts and the money are saved as two separate ES3 keys.
            ES3.Save<List<int>>("ItemList", DataSto.ItemList);
            DataSto.money += itemPrice;
            ES3.Save<int>("money", DataSto.money);

            // アイテムリストを作成する
            CreateItemList();

            RectTransform StatePanel = GameObject.Find("/Canvas/StatePanel/MoneyPanel").GetComponent<RectTransform>();
            // The popup is parented to the money panel and receives the formatted total to
            // display.
            GameObject NewPopText = Instantiate(PopAddText, this.transform.position, this.transform.rotation);
            NewPopText.transform.SetParent(StatePanel.transform, false);
            NewPopText.GetComponent<AddTextCntroller>().AddPoint = itemPrice.ToString("N0");
            Text StateMoneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
            StateMoneyText.text = DataSto.money.ToString("N0");
            // Plays the AudioSource's assigned clip once, on top of the music.
            SoundBGM.PlayOneShot(SoundBGM.clip);
            ConfPanel.SetActive(false);
        }
    }

    // 売却確認ダイアログを閉じる
    public void BtnSellClose()
    {
        // Only hides the dialog; itemPrice and SellItemList keep their values until the next
        // BtnSellConf.
        ConfPanel.SetActive(false);
    }

    // ソートアイテムクラス
    private class SortItem
    {
        /// <summary>
        /// Each SortItem holds the number, unit price and owned count captured when the list was
        /// built.
        /// </summary>
        public int ItemNo;
        public int Price;
        public int Count;
        public SortItem(int itemNo, int price, int cnt)
        {
            ItemNo = itemNo;
            Price = price;
            Count = cnt;
        }
    }
}
