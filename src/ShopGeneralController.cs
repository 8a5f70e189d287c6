/*
 * Runs the general store screen, where the player spends in-game money from the shared DataStorage
 * component on food and a fixed set of numbered items. Start fills the status bar and one UI row
 * per item. It also works out the shop's own food stock, which refills with real elapsed time and
 * is written to PlayerPrefs on pause and on destroy. Selecting a row opens a confirmation panel
 * and stores the item, unit price and count in fields that the plus, minus, max and typed-count
 * handlers then adjust within money, stock and holding caps. BtnItemAccept reads those fields to
 * apply the purchase, save it through ES3, refresh the affected texts and close the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The only input the public Btn handlers take is the item number passed to BtnItemSelect;
/// everything else flows between them through the Select fields and FoodStock below.
/// </summary>
public class ShopGeneralController : MonoBehaviour {
    public GameObject ConfPanel;        // 商品確認パネル
    public GameObject PopAddText;       // ポップアップテキスト
    public GameObject InputPanel;       // 数値入力パネル
    /// <summary>
    /// Found by name in Awake; every other method reads money, food, items, language and progress
    /// from it.
    /// </summary>
    private DataStorage DataSto;       // データストレージスクリプト
    /// <summary>
    /// The first source plays on every count button and the second on a completed purchase; Start
    /// sets both volumes, so the object needs at least two AudioSource components.
    /// </summary>
    private AudioSource[] SoundBGM;     // オーディオ

    /// <summary>
    /// Item number of the open confirmation: 200 for food, otherwise an index into
    /// DataSto.ItemList. It stays 0 until a row is chosen, and BtnItemAccept does nothing while it
    /// is 0.
    /// </summary>
    private int SelectItem;             // 選択したアイテム
    /// <summary>
    /// Set to 1 on selection; the max and typed-count handlers can lower it to 0 when not even one
    /// unit is affordable.
    /// </summary>
    private int SelectCnt;              // 選択したアイテムの個数
    /// <summary>
    /// Unit price from GetItemPrice; every total shown or charged is SelectPrice * SelectCnt.
    /// </summary>
    private int SelectPrice;            // 選択したアイテムの価格
    /// <summary>
    /// Units of food the shop can still sell. It is loaded and refilled in Start, lowered by
    /// purchases, and persisted only by OnApplicationPause and OnDestroy.
    /// </summary>
    private int FoodStock;              // 食料在庫

    /// <summary>
    /// Runs before Start, so DataSto is ready for Start and for every button handler.
    /// </summary>
    void Awake (){
        DataSto = GameObject.Find ("DataStorage").GetComponent<DataStorage> ();
        SoundBGM = this.GetComponents<AudioSource> ();

        // Anchors of (0,0) and (1,1) stretch the viewport over its parent's whole rect.
        RectTransform ViewportObj = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport").GetComponent<RectTransform> ();
        ViewportObj.anchorMin = new Vector2 (0, 0);
        ViewportObj.anchorMax = new Vector2 (1, 1);
    }

	void Start () {
        // 広告キャンセルしている場合はフッターの配置を変更
        if (DataSto.AdsCancel > 0) {
            RectTransform FooterObj = GameObject.Find ("/Canvas/BtnPanel").GetComponent<RectTransform> ();
            // The footer takes the bottom 11 percent of the canvas height, and the list's lower
            // anchor is raised to the same 0.11, so the two meet without overlapping.
            FooterObj.anchorMin = new Vector2 (0, 0);
            FooterObj.anchorMax = new Vector2 (1, 0.11f);

            RectTransform ItemObj = GameObject.Find ("/Canvas/ItemList").GetComponent<RectTransform> ();
            ItemObj.anchorMin = new Vector2 (0, 0.11f);
        }

        // メンバーデータの取得
        Text MoneyText = GameObject.Find ("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text> ();
        Text FoodText = GameObject.Find ("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text> ();
        Text ManaText = GameObject.Find ("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text> ();
        Text WaitText = GameObject.Find ("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text> ();
        Text CostText = GameObject.Find ("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text> ();

        // N0 prints money with group separators and no decimals, e.g. 12345 as 12,345 in an
        // English culture.
        MoneyText.text = DataSto.money.ToString ("N0");
        FoodText.text = DataSto.food.ToString ();
        ManaText.text = DataSto.mana.ToString ();
        // Shows waiting members over the total number of guild member IDs, e.g. "3 / 8".
        WaitText.text = DataSto.GetWaitMember ().ToString () + " / " + DataSto.Guild_Member_ID.Count.ToString ();
        CostText.text = DataSto.GetQuestTotalFood ().ToString();

        Text PlaceText = GameObject.Find ("/Canvas/PlacePanel/Text").GetComponent<Text> ();
        PlaceText.text = GetTextLanguage ("雑貨屋", "General shop");

        // Both sources take the stored volume once here; later volume changes are not picked up by
        // this screen.
        SoundBGM [0].volume = DataSto.sound_volume;
        SoundBGM [1].volume = DataSto.sound_volume;

        // Both popups start hidden. The confirmation panel reopens only through BtnItemSelect, and
        // the input panel only through BtnInputCnt.
        ConfPanel.SetActive (false);
        InputPanel.SetActive (false);

        // 食料在庫数を取得して経過時間分回復する
        System.DateTime DateNow = System.DateTime.Now;
        // A missing key means no time was saved yet, so the current time is used and no minutes
        // count as elapsed.
        string SavedDateStr = PlayerPrefs.GetString ("GeneralFoodDate", string.Empty);
        if (SavedDateStr == string.Empty) {
            SavedDateStr = DateNow.ToBinary ().ToString ();
        }
        // The text holds DateTime.ToBinary output, which FromBinary turns back into the same
        // moment.
        System.DateTime SavedDate = System.DateTime.FromBinary (System.Convert.ToInt64 (SavedDateStr));
        // A missing key starts the stock at 300.
        FoodStock = PlayerPrefs.GetInt ("FoodStock", 300);
        // The cast truncates the minutes before multiplying, so only whole minutes count: 95.7
        // minutes become 95 and add 950 units.
        FoodStock += (int)(DateNow - SavedDate).TotalMinutes * 10;       // １分間で食料１０回復
        // Caps the stock however long the shop was closed, e.g. 300 plus 2000 minutes would give
        // 20300 and is cut to 10000.
        if( FoodStock > 10000 ){
           FoodStock = 10000;
        }

        // アイテムリストを作成（食料）
        Text ItemName_200 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/FoodNode/Name").GetComponent<Text> ();
        Text ItemInfo_200 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/FoodNode/Info").GetComponent<Text> ();
        Text ItemPrice_200 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/FoodNode/Price").GetComponent<Text> ();
        Text ItemMask_200 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/FoodNode/Mask/Text").GetComponent<Text> ();

        // The row name carries the live stock count; BtnItemAccept rewrites it after each food
        // purchase.
        ItemName_200.text = DataSto.GetItemName (200) + GetTextLanguage (" [在庫:" + FoodStock.ToString () + "]", " [Stock:" + FoodStock.ToString () + "]");
        ItemInfo_200.text = GetTextLanguage ("クエスト実行に必要です。", "It is necessary for quest execution.");
        // Prices come from the fixed table in GetItemPrice, the same source BtnItemSelect charges
        // from.
        ItemPrice_200.text = GetItemPrice (200).ToString ("N0");
        ItemMask_200.text = GetTextLanguage ("売り切れ", "Sold Out");

        // アイテムが売り切れならマスクする
        GameObject ItemLockObj_200 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/FoodNode/Mask");
        // The Sold Out mask covers the food row whenever stock is 0 or below. Deactivating it here
        // is why BtnItemAccept must reach it through transform.Find later.
        if (FoodStock > 0) {
            ItemLockObj_200.SetActive (false);
        } else {
            ItemLockObj_200.SetActive (true);
        }

        // アイテムリストを作成（HP回復薬）
        Text ItemName_1 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode1/Name").GetComponent<Text> ();
        Text ItemInfo_1 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode1/Info").GetComponent<Text> ();
        Text ItemPrice_1 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode1/Price").GetComponent<Text> ();
        Text ItemStock_1 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode1/Icon/Text").GetComponent<Text> ();

        // ItemNode1 to ItemNode5 show item numbers 1 to 5, and each icon caption shows how many
        // the player holds according to DataSto.ItemList.
        ItemName_1.text = DataSto.GetItemName (1);
        ItemInfo_1.text = GetTextLanguage ("HPが30%未満になるとHPが100回復します。\n回復薬はクエスト中３つまで使用できます。", "HP will recover 100 when HP becomes less than 30%.\nYou can use up to 3 in quest.");
        ItemPrice_1.text = GetItemPrice (1).ToString ("N0");
        ItemStock_1.text = DataSto.ItemList [1].ToString ();

        // アイテムリストを作成（中HP回復薬）
        Text ItemName_2 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode2/Name").GetComponent<Text> ();
        Text ItemInfo_2 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode2/Info").GetComponent<Text> ();
        Text ItemPrice_2 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode2/Price").GetComponent<Text> ();
        Text ItemStock_2 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode2/Icon/Text").GetComponent<Text> ();

        ItemName_2.text = DataSto.GetItemName (2);
        ItemInfo_2.text = GetTextLanguage ("HPが30%未満になるとHPが300回復します。\n回復薬はクエスト中３つまで使用できます。", "HP will recover 300 when HP becomes less than 30%.\nYou can use up to 3 in quest.");
        ItemPrice_2.text = GetItemPrice (2).ToString ("N0");
        ItemStock_2.text = DataSto.ItemList [2].ToString ();

        // アイテムリストを作成（大HP回復薬）
        Text ItemName_3 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode3/Name").GetComponent<Text> ();
        Text ItemInfo_3 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode3/Info").GetComponent<Text> ();
        Text ItemPrice_3 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode3/Price").GetComponent<Text> ();
        Text ItemStock_3 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode3/Icon/Text").GetComponent<Text> ();

        ItemName_3.text = DataSto.GetItemName (3);
        ItemInfo_3.text = GetTextLanguage ("HPが30%未満になるとHPが600回復します。\n回復薬はクエスト中３つまで使用できます。", "HP will recover 600 when HP becomes less than 30%.\nYou can use up to 3 in quest.");
        ItemPrice_3.text = GetItemPrice (3).ToString ("N0");
        ItemStock_3.text = DataSto.ItemList [3].ToString ();

        // アイテムリストを作成（特大HP回復薬）
        Text ItemName_4 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode4/Name").GetComponent<Text> ();
        Text ItemInfo_4 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode4/Info").GetComponent<Text> ();
        Text ItemPrice_4 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode4/Price").GetComponent<Text> ();
        Text ItemStock_4 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode4/Icon/Text").GetComponent<Text> ();

        ItemName_4.text = DataSto.GetItemName (4);
        ItemInfo_4.text = GetTextLanguage ("HPが30%未満になるとHPが1200回復します。\n回復薬はクエスト中３つまで使用できます。", "HP will recover 1200 when HP becomes less than 30%.\nYou can use up to 3 in quest.");
        ItemPrice_4.text = GetItemPrice (4).ToString ("N0");
        ItemStock_4.text = DataSto.ItemList [4].ToString ();

        // アイテムリストを作成（回復魔法書）
        Text ItemName_5 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode5/Name").GetComponent<Text> ();
        Text ItemInfo_5 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode5/Info").GetComponent<Text> ();
        Text ItemPrice_5 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode5/Price").GetComponent<Text> ();
        Text ItemStock_5 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode5/Icon/Text").GetComponent<Text> ();

        ItemName_5.text = DataSto.GetItemName (5);
        ItemInfo_5.text = GetTextLanguage ("HPが30%未満になるとHPが全回復します。\n回復薬はクエスト中３つまで使用できます。", "When HP becomes less than 30%, HP is fully recovered.\nYou can use up to 3 in quest.");
        ItemPrice_5.text = GetItemPrice (5).ToString ("N0");
        ItemStock_5.text = DataSto.ItemList [5].ToString ();

        // アイテムリストを作成（鉄鉱石の種）
        Text ItemName_22 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode6/Name").GetComponent<Text> ();
        Text ItemInfo_22 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode6/Info").GetComponent<Text> ();
        Text ItemPrice_22 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode6/Price").GetComponent<Text> ();
        Text ItemStock_22 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode6/Icon/Text").GetComponent<Text> ();

        ItemName_22.text = DataSto.GetItemName (22);
        ItemInfo_22.text = GetTextLanguage ("鉱山に植える鉱石の種です。\n成長すると様々な金属を入手できます。", "Seeds to plant in the mine.\nVarious metals can be obtained.");
        ItemPrice_22.text = GetItemPrice (22).ToString ("N0");
        ItemStock_22.text = DataSto.ItemList [22].ToString ();

        // アイテムリストを作成（中鉄鉱石の種）
        Text ItemName_24 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode7/Name").GetComponent<Text> ();
        Text ItemInfo_24 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode7/Info").GetComponent<Text> ();
        Text ItemPrice_24 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode7/Price").GetComponent<Text> ();
        Text ItemStock_24 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode7/Icon/Text").GetComponent<Text> ();

        ItemName_24.text = DataSto.GetItemName (24);
        ItemInfo_24.text = GetTextLanguage ("鉱山に植える良質な鉱石の種です。\n成長すると様々な金属を入手できます。", "Good seeds to plant in the mine.\nVarious metals can be obtained.");
        ItemPrice_24.text = GetItemPrice (24).ToString ("N0");
        ItemStock_24.text = DataSto.ItemList [24].ToString ();

        // アイテムリストを作成（大鉄鉱石の種）
        Text ItemName_26 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode8/Name").GetComponent<Text> ();
        Text ItemInfo_26 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode8/Info").GetComponent<Text> ();
        Text ItemPrice_26 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode8/Price").GetComponent<Text> ();
        Text ItemStock_26 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode8/Icon/Text").GetComponent<Text> ();

        ItemName_26.text = DataSto.GetItemName (26);
        ItemInfo_26.text = GetTextLanguage ("鉱山に植える希少な鉱石の種です。\n成長すると様々な金属を入手できます。", "Rare seeds to plant in the mine.\nVarious metals can be obtained.");
        ItemPrice_26.text = GetItemPrice (26).ToString ("N0");
        ItemStock_26.text = DataSto.ItemList [26].ToString ();

        // フェーズ１をクリアしていない場合はマスクする
        GameObject ItemLockObj_6 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode6/Mask");
        GameObject ItemLockObj_7 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode7/Mask");
        GameObject ItemLockObj_8 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode8/Mask");

        // The masks only hide the seed rows visually; BtnItemSelect decides again whether a seed
        // can actually be bought.
        if (DataSto.QuestBossMax >= 3) {
            ItemLockObj_6.SetActive (false);
            ItemLockObj_7.SetActive (false);
            ItemLockObj_8.SetActive (false);
        } else {
            ItemLockObj_6.SetActive (true);
            ItemLockObj_7.SetActive (true);
            ItemLockObj_8.SetActive (true);
        }

        // アイテム情報を初期化
        SelectItem = 0;
        SelectCnt = 0;
        SelectPrice = 0;
    }

    // ポーズ処理
    void OnApplicationPause (bool pauseStatus) {
        // Only the pausing transition saves. On resume nothing is recomputed, so refill for the
        // paused time is applied only the next time Start runs and reads the saved date.
        if( pauseStatus ){
            // ポーズするタイミングで食料在庫数と日時を保存
            string DateNow = System.DateTime.Now.ToBinary ().ToString ();
            // Saving the time together with the stock makes the next Start count refill from this
            // moment, so minutes already counted are not added twice.
            PlayerPrefs.SetString ("GeneralFoodDate", DateNow);
            PlayerPrefs.SetInt ("FoodStock", FoodStock);
            PlayerPrefs.Save ();
        }
    }

    /// <summary>
    /// Leaving the scene writes the same pair as a pause does, so the refill clock restarts at the
    /// moment the shop was left.
    /// </summary>
    void OnDestroy () {
        // このスクリプトが破棄されるタイミングで食料在庫数と日時を保存
        string DateNow = System.DateTime.Now.ToBinary ().ToString ();
        PlayerPrefs.SetString ("GeneralFoodDate", DateNow);
        PlayerPrefs.SetInt ("FoodStock", FoodStock);
        PlayerPrefs.Save ();
    }

    // ----- ボタン処理 -----

    // ショップアイテム選択
    public void BtnItemSelect (int ind) {
        // ind is the item number wired to each row. Food needs stock above 0, numbers 1 to 5 are
        // always allowed, and any higher number needs QuestListMax above 3; when the test fails
        // the click is ignored with no feedback.
        bool IsBuy = false;    // 購入可能フラグ
        if (ind == 200) {
            if (FoodStock > 0) {
                IsBuy = true;
            }
        } else if (ind > 5) {
            if (DataSto.QuestListMax > 3) {
                // フェーズ１クリア以上の場合のみ購入可能
                IsBuy = true;
            }
        } else {
            IsBuy = true;
        }

        if (IsBuy == true) {
            // 確認ウィンドウを表示
            ConfPanel.SetActive (true);

            Text MsgTitle = GameObject.Find ("/Canvas/ConfPanel/Window/MsgTitle").GetComponent<Text> ();
            Image Icon = GameObject.Find ("/Canvas/ConfPanel/Window/Icon").GetComponent<Image> ();
            Text InfoText = GameObject.Find ("/Canvas/ConfPanel/Window/InfoText").GetComponent<Text> ();
            Text BuyText = GameObject.Find ("/Canvas/ConfPanel/Window/BuyText").GetComponent<Text> ();
            Text CntText = GameObject.Find ("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text> ();
            Text PriceText = GameObject.Find ("/Canvas/ConfPanel/Window/Price").GetComponent<Text> ();
            Text BuyBtnText = GameObject.Find ("/Canvas/ConfPanel/Window/BtnYES/Text").GetComponent<Text> ();
            Text CloseBtnText = GameObject.Find ("/Canvas/ConfPanel/Window/BtnNo/Text").GetComponent<Text> ();

            SelectItem = ind;
            SelectCnt = 1;
            // The panel opens with a count of 1, so the first total shown is the unit price
            // itself.
            SelectPrice = GetItemPrice (ind);

            MsgTitle.text = "- " + DataSto.GetItemName (SelectItem) + " -";
            if (ind == 200) {
                Icon.sprite = Resources.Load<Sprite> ("Icon/food1");
            } else {
                // Item sprites are loaded from Resources under a three-digit number, e.g. item 22
                // reads Item/022.
                Icon.sprite = Resources.Load<Sprite> ("Item/" + SelectItem.ToString ("000"));
            }
            BuyText.text = GetTextLanguage ("いくつ購入しますか？", "How many items\nwould you like to purchase?");
            CntText.text = "1";
            PriceText.text = SelectPrice.ToString ("N0");
            BuyBtnText.text = GetTextLanguage ("購入する", "To purchase");
            CloseBtnText.text = GetTextLanguage ("しない", "Close");

            // 購入不足の場合は価格の文字色を変更
            if (SelectPrice > DataSto.money) {
                PriceText.color = new Color (1, 0, 0, 1);
            } else {
                PriceText.color = new Color (1, 1, 1, 1);
            }

            // An item number without a case keeps whatever info text the panel last showed.
            switch (SelectItem) {
            case 200:
                InfoText.text = GetTextLanguage ("クエスト実行に必要です。", "It is necessary for quest execution.");
                break;
            case 1:
                InfoText.text = GetTextLanguage ("HPが30%未満になるとHPが100回復します。回復薬はクエスト中３つまで使用できます。", "HP will recover 100 when HP becomes less than 30%. You can use up to 3 in quest.");
                break;
            case 2:
                InfoText.text = GetTextLanguage ("HPが30%未満になるとHPが300回復します。回復薬はクエスト中３つまで使用できます。", "HP will recover 300 when HP becomes less than 30%. You can use up to 3 in quest.");
                break;
            case 3:
                InfoText.text = GetTextLanguage ("HPが30%未満になるとHPが600回復します。回復薬はクエスト中３つまで使用できます。", "HP will recover 600 when HP becomes less than 30%. You can use up to 3 in quest.");
                break;
            case 4:
                InfoText.text = GetTextLanguage ("HPが30%未満になるとHPが1200回復します。回復薬はクエスト中３つまで使用できます。", "HP will recover 1200 when HP becomes less than 30%. You can use up to 3 in quest.");
                break;
            case 5:
                InfoText.text = GetTextLanguage ("HPが30%未満になるとHPが全回復します。回復薬はクエスト中３つまで使用できます。", "When HP becomes less than 30%, HP is fully recovered. You can use up to 3 in quest.");
                break;
            case 22:
                InfoText.text = GetTextLanguage ("鉱山に植える鉱石の種です。\n成長すると様々な金属を入手できます。", "Seeds to plant in the mine. Various metals can be obtained.");
                break;
            case 24:
                InfoText.text = GetTextLanguage ("鉱山に植える良質な鉱石の種です。成長すると様々な金属を入手できます。", "Good seeds to plant in the mine. Various metals can be obtained.");
                break;
            case 26:
                InfoText.text = GetTextLanguage ("鉱山に植える希少な鉱石の種です。成長すると様々な金属を入手できます。", "Rare seeds to plant in the mine. Various metals can be obtained.");
                break;
            }
        }
    }

    // 確認パネルの数量ボタン操作
    public void BtnMinus () {
        // This button never takes the count below 1, and the click sound plays even when nothing
        // changes.
        if (SelectCnt > 1) {
            SelectCnt--;
            Text CntText = GameObject.Find ("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text> ();
            Text PriceText = GameObject.Find ("/Canvas/ConfPanel/Window/Price").GetComponent<Text> ();
            CntText.text = SelectCnt.ToString ();
            PriceText.text = (SelectPrice * SelectCnt).ToString ("N0");
            // 購入不足の場合は価格の文字色を変更
            if ((SelectPrice * SelectCnt) > DataSto.money) {
                PriceText.color = new Color (1, 0, 0, 1);
            } else {
                PriceText.color = new Color (1, 1, 1, 1);
            }
        }
        SoundBGM [0].PlayOneShot (SoundBGM [0].clip);
    }

    public void BtnPlus () {
        bool IsStock = false;
        if (SelectItem == 200) {
            // FoodStock > SelectCnt keeps the new count at most FoodStock, and the second test
            // keeps DataSto.food plus the new count at most 9999999; e.g. stock 5 with count 5
            // blocks the step.
            if (FoodStock > SelectCnt && DataSto.food + SelectCnt < 9999999) {
                IsStock = true;
            }
        } else {
            // Other items may rise to at most 99999 held after the step, counting what the player
            // already owns.
            if (DataSto.ItemList [SelectItem] + SelectCnt < 99999) {
                IsStock = true;
            }
        }

        // The step also needs the new total to be affordable, so money and the cap above must both
        // allow it.
        if (((SelectPrice * (SelectCnt + 1)) <= DataSto.money) && IsStock == true) {
            SelectCnt++;
            Text CntText = GameObject.Find ("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text> ();
            Text PriceText = GameObject.Find ("/Canvas/ConfPanel/Window/Price").GetComponent<Text> ();
            CntText.text = SelectCnt.ToString ();
            PriceText.text = (SelectPrice * SelectCnt).ToString ("N0");
            // 購入不足の場合は価格の文字色を変更
            if ((SelectPrice * SelectCnt) > DataSto.money) {
                PriceText.color = new Color (1, 0, 0, 1);
            } else {
                PriceText.color = new Color (1, 1, 1, 1);
            }
        }
        SoundBGM [0].PlayOneShot (SoundBGM [0].clip);
    }

    public void BtnPlus10 () {
        // The outer check only asks whether one more unit is affordable. Each of the ten passes
        // then repeats the full BtnPlus test and adds nothing when it fails. With food at 10,
        // money 100 and count 1, nine units are added and the count stops at 10, because an 11th
        // would cost 110.
        if ((SelectPrice * (SelectCnt + 1)) <= DataSto.money) {
            // 10個購入
            for (int i = 1; i <= 10; i++) {
                bool IsStock = false;
                if (SelectItem == 200) {
                    if (FoodStock > SelectCnt && DataSto.food + SelectCnt < 9999999) {
                        IsStock = true;
                    }
                } else {
                    if (DataSto.ItemList [SelectItem] + SelectCnt < 99999) {
                        IsStock = true;
                    }
                }
                if (((SelectPrice * (SelectCnt + 1)) <= DataSto.money) && IsStock == true) {
                    SelectCnt++;
                }
            }
            Text CntText = GameObject.Find ("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text> ();
            Text PriceText = GameObject.Find ("/Canvas/ConfPanel/Window/Price").GetComponent<Text> ();
            CntText.text = SelectCnt.ToString ();
            PriceText.text = (SelectPrice * SelectCnt).ToString ("N0");
            // 購入不足の場合は価格の文字色を変更
            if ((SelectPrice * SelectCnt) > DataSto.money) {
                PriceText.color = new Color (1, 0, 0, 1);
            } else {
                PriceText.color = new Color (1, 1, 1, 1);
            }
        }
        SoundBGM [0].PlayOneShot (SoundBGM [0].clip);
    }

    public void BtnPlusMax () {
        // 最大数量を購入
        SelectCnt = 0;
        while ((SelectPrice * (SelectCnt + 1)) <= DataSto.money) {
            SelectCnt++;
        }
        // 最大在庫数を超えたら最大値を上書きする
        if (SelectItem == 200) {
            if (FoodStock < SelectCnt) {
                SelectCnt = FoodStock;
            }
            if (DataSto.food + SelectCnt > 9999999) {
                SelectCnt = 9999999 - DataSto.food;
            }
        } else if (DataSto.ItemList [SelectItem] + SelectCnt > 99999) {
            SelectCnt = 99999 - DataSto.ItemList [SelectItem];
        }
        Text CntText = GameObject.Find ("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text> ();
        Text PriceText = GameObject.Find ("/Canvas/ConfPanel/Window/Price").GetComponent<Text> ();
        CntText.text = SelectCnt.ToString ();
        PriceText.text = (SelectPrice * SelectCnt).ToString ("N0");
        // 購入不足の場合は価格の文字色を変更
        if ((SelectPrice * SelectCnt) > DataSto.money) {
            PriceText.color = new Color (1, 0, 0, 1);
        } else {
            PriceText.color = new Color (1, 1, 1, 1);
        }
        SoundBGM [0].PlayOneShot (SoundBGM [0].clip);
    }

    // 数量の直接入力
    public void BtnInputCnt () {
        // Activated first so the GameObject.Find lookups below can see its children.
        InputPanel.SetActive (true);

        Text TitleText = GameObject.Find ("/Canvas/InputPanel/Window/TitleText").GetComponent<Text> ();
        Text BtnOK = GameObject.Find ("/Canvas/InputPanel/Window/BtnOK/Text").GetComponent<Text> ();
        if (DataSto.language == "Japanese") {
            TitleText.text = "数値を入力してください。";
            BtnOK.text = "決定";
        } else {
            TitleText.text = "Please enter a numeric value.";
            BtnOK.text = "OK";
        }

        // 現在の個数を表示
        Text CntText = GameObject.Find ("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text> ();
        InputField CntInput = GameObject.Find ("/Canvas/InputPanel/Window/InputField").GetComponent<InputField> ();
        // The field starts with the count currently displayed, which matches SelectCnt.
        CntInput.text = CntText.text;
    }

    public void BtnInputCntAccept () {
        InputField CntInput = GameObject.Find ("/Canvas/InputPanel/Window/InputField").GetComponent<InputField> ();
        // TryParse writes straight into SelectCnt. Text that is not a whole number leaves 0, which
        // the else branch turns into 1, as it does a typed 0 or negative value.
        if (!int.TryParse (CntInput.text, out SelectCnt)) {
            SelectCnt = 0;
        }
        if (SelectCnt > 0) {

            // 所持金を超えたら上限値を上書きする
            if ((SelectPrice * SelectCnt) > DataSto.money) {
                SelectCnt = 0;
                while ((SelectPrice * (SelectCnt + 1)) <= DataSto.money) {
                    SelectCnt++;
                }
            }

            // 最大在庫数を超えたら最大値を上書きする
            if (SelectItem == 200) {
                if (FoodStock < SelectCnt) {
                    SelectCnt = FoodStock;
                }
                if (DataSto.food + SelectCnt > 9999999) {
                    SelectCnt = 9999999 - DataSto.food;
                }
            } else if (DataSto.ItemList [SelectItem] + SelectCnt > 99999) {
                SelectCnt = 99999 - DataSto.ItemList [SelectItem];
            }
        } else {
            SelectCnt = 1;
        }

        // 数値表示を更新
        Text CntText = GameObject.Find ("/Canvas/ConfPanel/Window/BtnCnt/CntText").GetComponent<Text> ();
        Text PriceText = GameObject.Find ("/Canvas/ConfPanel/Window/Price").GetComponent<Text> ();
        CntText.text = SelectCnt.ToString ();
        PriceText.text = (SelectPrice * SelectCnt).ToString ("N0");
        // 購入不足の場合は価格の文字色を変更
        if ((SelectPrice * SelectCnt) > DataSto.money) {
            PriceText.color = new Color (1, 0, 0, 1);
        } else {
            PriceText.color = new Color (1, 1, 1, 1);
        }

        SoundBGM [0].PlayOneShot (SoundBGM [0].clip);
        // The input panel closes only after the confirmation panel's count and price are updated;
        // BtnInputCntClose instead discards the typed text and leaves SelectCnt unchanged.
        InputPanel.SetActive (false);
    }

    public void BtnInputCntClose () {
        InputPanel.SetActive (false);
    }

    // アイテム購入承認
    public void BtnItemAccept () {
        // The guard rejects a missing selection, an unpriced item and an unaffordable total. A
        // count of 0 passes it and completes with nothing added and nothing charged.
        if ((SelectItem > 0) && (SelectPrice > 0) && ((SelectPrice * SelectCnt) <= DataSto.money)) {
            if (SelectItem == 200) {
                // Food goes into the player's total and is saved with ES3 under the food key,
                // while the shop stock drops by the same count.
                DataSto.food += SelectCnt;
                ES3.Save<int> ("food", DataSto.food);
                Text FoodText = GameObject.Find ("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text> ();
                FoodText.text = DataSto.food.ToString ();

                FoodStock -= SelectCnt;
                Text ItemName_200 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/FoodNode/Name").GetComponent<Text> ();
                ItemName_200.text = DataSto.GetItemName (200) + GetTextLanguage (" [在庫:" + FoodStock.ToString () + "]", " [Stock:" + FoodStock.ToString () + "]");
                if( FoodStock <= 0 ){
                    // The mask was deactivated in Start and GameObject.Find cannot return inactive
                    // objects, so it is reached through its active parent's transform.Find
                    // instead.
                    GameObject ItemLockObj_200 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/FoodNode").transform.Find ("Mask").gameObject;
                    ItemLockObj_200.SetActive (true);
                }   
            } else {
                DataSto.ItemList [SelectItem] += SelectCnt;
                // The whole ItemList is saved under one key, not just the changed entry.
                ES3.Save<List<int> > ("ItemList", DataSto.ItemList);

                // Maps item numbers back to row nodes as Start does: 22, 24 and 26 live in
                // ItemNode6, 7 and 8.
                switch (SelectItem) {
                case 1:
                    Text ItemStock_1 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode1/Icon/Text").GetComponent<Text> ();
                    ItemStock_1.text = DataSto.ItemList [1].ToString ();
                    break;
                case 2:
                    Text ItemStock_2 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode2/Icon/Text").GetComponent<Text> ();
                    ItemStock_2.text = DataSto.ItemList [2].ToString ();
                    break;
                case 3:
                    Text ItemStock_3 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode3/Icon/Text").GetComponent<Text> ();
                    ItemStock_3.text = DataSto.ItemList [3].ToString ();
                    break;
                case 4:
                    Text ItemStock_4 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode4/Icon/Text").GetComponent<Text> ();
                    ItemStock_4.text = DataSto.ItemList [4].ToString ();
                    break;
                case 5:
                    Text ItemStock_5 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode5/Icon/Text").GetComponent<Text> ();
                    ItemStock_5.text = DataSto.ItemList [5].ToString ();
                    break;
                case 22:
                    Text ItemStock_22 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode6/Icon/Text").GetComponent<Text> ();
                    ItemStock_22.text = DataSto.ItemList [22].ToString ();
                    break;
                case 24:
                    Text ItemStock_24 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode7/Icon/Text").GetComponent<Text> ();
                    ItemStock_24.text = DataSto.ItemList [24].ToString ();
                    break;
                case 26:
                    Text ItemStock_26 = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode8/Icon/Text").GetComponent<Text> ();
                    ItemStock_26.text = DataSto.ItemList [26].ToString ();
                    break;
                // Any other item number writes its count into ItemNode1's caption.
                default:
                    Text ItemStock_error = GameObject.Find ("/Canvas/ItemList/Scroll View/Viewport/Content/ItemNode1/Icon/Text").GetComponent<Text> ();
                    ItemStock_error.text = DataSto.ItemList [SelectItem].ToString ();
                    break;
                }
            }

            // Money is charged after the goods are saved, using the same SelectPrice * SelectCnt
            // total the guard checked.
            DataSto.money -= (SelectPrice * SelectCnt);
            ES3.Save<int> ("money", DataSto.money);

            RectTransform MoneyPanelObj = GameObject.Find ("/Canvas/StatePanel/MoneyPanel").GetComponent<RectTransform> ();
            // The popup is parented under the money panel with worldPositionStays false, so its
            // local values place it inside that panel, and it shows the charged amount with a
            // leading minus.
            GameObject ResultPopText = Instantiate (PopAddText, this.transform.position, this.transform.rotation);
            ResultPopText.transform.SetParent (MoneyPanelObj.transform, false);
            ResultPopText.GetComponent<AddTextCntroller> ().AddPoint = "-" + (SelectPrice * SelectCnt).ToString ("N0");

            Text MoneyText = GameObject.Find ("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text> ();
            MoneyText.text = DataSto.money.ToString ("N0");

            // The second AudioSource plays the purchase sound, then the panel closes; the Select
            // fields keep their values until the next selection.
            SoundBGM [1].PlayOneShot (SoundBGM [1].clip);
            ConfPanel.SetActive (false);
        }
    }

    /// <summary>
    /// Closing leaves the selection fields as they are; BtnItemSelect overwrites them on the next
    /// pick.
    /// </summary>
    public void BtnItemClose () {
        ConfPanel.SetActive (false);
    }

    // アイテム価格取得
    private int GetItemPrice (int ind) {
        // An item number without a case costs 0, and BtnItemAccept then refuses the purchase.
        int ItemPrice = 0;
        switch (ind) {
        case 200:
            ItemPrice = 10;
            break;
        case 1:
            ItemPrice = 60;
            break;
        case 2:
            ItemPrice = 250;
            break;
        case 3:
            ItemPrice = 800;
            break;
        case 4:
            ItemPrice = 2500;
            break;
        case 5:
            ItemPrice = 7777;
            break;
        case 22:
            ItemPrice = 500;
            break;
        case 24:
            ItemPrice = 3800;
            break;
        case 26:
            ItemPrice = 9999;
            break;
        }
        return ItemPrice;
    }

    // 言語リソースから文字列を取得
    private string GetTextLanguage (string text1, string text2, string color = "") {
        // text1 is the Japanese string and text2 the English one; any language setting other than
        // exactly Japanese gets English.
        string ReturnText = text1;
        string ENText = text2;
        // Passing a color wraps both strings in a rich-text color tag, e.g. red gives
        // <color=red>...</color>; left at its default, no tag is added.
        if (color != string.Empty) {
            ReturnText = "<color=" + color + ">" + text1 + "</color>";
            ENText = "<color=" + color + ">" + text2 + "</color>";
        }
        if (DataSto.language == "Japanese") {
            return ReturnText;
        } else {
            return ENText;
        }
    }
}
