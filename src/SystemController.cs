/*
 * Drives a system/settings screen. On start it reads shared game state from a DataStorage object
 * found in the scene, fills the status bar, and picks Japanese or English labels. It also restores
 * the volume slider and hides its three popups. UI buttons then call the public handlers, which
 * show or hide those popups, turn slider moves into a stored volume, or record the ad-cancel flag.
 * Each handler looks up its UI elements by scene path at call time. Volume and the ad-cancel flag
 * are written both to DataStorage and to ES3 save keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

using UnityEngine;
using UnityEngine.UI;

public class SystemController : MonoBehaviour
{
    public GameObject EscapePanel;//[Escapeボタン]押下後のポップアップ
    public GameObject AdsConfPanel;//[広告キャンセル]ボタン押下時のパネル
    public GameObject QuitPanel;//[再起動推奨]ポップアップ

    /// <summary>
    /// Shared game state that supplies money, food, mana, members, language, volume and the
    /// ad-cancel flag read and written here.
    /// </summary>
    private DataStorage DataSto;

    /// <summary>
    /// Taken from this same GameObject. Its volume tracks the stored setting, and it also plays the
    /// cue after the ad-cancel confirmation.
    /// </summary>
    private AudioSource SoundBGM;

    private void Awake()
    {
        SoundBGM = GetComponent<AudioSource>();
        // Found by name in Awake so Start and every handler can use it. If no active object named
        // DataStorage exists, Find returns null and the chained GetComponent call throws.
        DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();

    }
    //初期化
    void Start()
    {
        // Any positive AdsCancel counts as cancelled. The layout then stretches BtnPanel over the
        // bottom 11 % of the canvas and starts BackImage at that same 11 % line.
        if(DataSto.AdsCancel > 0)//広告非表示の場合
        {
            //パネル「BtnPanel」のアンカー座標変更
            RectTransform BackImageRecttransform = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
            // The variable named BackImageRecttransform holds BtnPanel's transform and
            // BtnPanelRecttransform holds BackImage's; the Japanese comment above each block names
            // the object actually changed.
            BackImageRecttransform.anchorMin = new Vector2(0f, 0f);
            BackImageRecttransform.anchorMax = new Vector2(1f, 0.11f);
            //背景画像「BackImage」のアンカー座標変更
            RectTransform BtnPanelRecttransform = GameObject.Find("/Canvas/BackImage").GetComponent<RectTransform>();
            BtnPanelRecttransform.anchorMin = new Vector2(0f, 0.11f);
        }

        //ステータスバー[所持金表示テキスト]の参照取得（金額、所持食糧、マナパワー、待機メンバー人数、家賃）
        Text StateMoney = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
        Text StateFoodNum = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();
        Text StateManaPower = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
        Text StateWaitMemberNum = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
        Text StateRent = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();

        //値をセット
        StateMoney.text = DataSto.money.ToString("N0");
        StateFoodNum.text = DataSto.food.ToString();
        StateManaPower.text = DataSto.mana.ToString();
        // Shown as waiting members over all guild members, e.g. 3 / 8.
        StateWaitMemberNum.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
        StateRent.text = DataSto.GetQuestTotalFood().ToString();//クエストアイテム（食料）の消費金額を計算して表示

        //テキスト取得
        Text SysText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
        Text VolumeText = GameObject.Find("/Canvas/SoundPanel/Text").GetComponent<Text>();
        Text QuitText = GameObject.Find("/Canvas/BtnEscape/Text").GetComponent<Text>();
        //プレイヤーの使用言語が日本語の場合の出力メッセージ
        if (DataSto.language == "Japanese")
        {
            SysText.text = "システム";
            VolumeText.text = "音量設定：";
            QuitText.text = "ゲームを終了する";
        }
        //それ以外の言語
        else
        {
            SysText.text = "System";
            VolumeText.text = "Volume setting :";
            QuitText.text = "Quit Game";
        }
        //テキスト取得
        Text VolumeValue = GameObject.Find("/Canvas/SoundPanel/Image/Text").GetComponent<Text>();
        Image VolumeImage = GameObject.Find("/Canvas/SoundPanel/Image").GetComponent<Image>();
        Slider VolumeSlider = GameObject.Find("/Canvas/SoundPanel/Slider").GetComponent<Slider>();

        //音量を変化させるかどうか
        if (DataSto.sound_volume > 0)
        {
            VolumeImage.sprite = Resources.Load<Sprite>("Icon/sound_on");
            if (DataSto.sound_volume <= 0.2f)
            {
                VolumeSlider.value = 1;
            }
            else if (DataSto.sound_volume <= 0.4f)
            {
                VolumeSlider.value = 2;
            }
            else if (DataSto.sound_volume <= 0.6f)
            {
                VolumeSlider.value = 3;
            }
            else if (DataSto.sound_volume <= 0.8f)
            {
                VolumeSlider.value = 4;
            }
            else
            {
                VolumeSlider.value = 5;
            }
        }
        else
        {
            VolumeImage.sprite = Resources.Load<Sprite>("Icon/sound_off");
            VolumeSlider.value = 0;
        }
        // The cast drops any fraction of the slider value before it is shown.
        VolumeValue.text = ((int)VolumeSlider.value).ToString();
        // The BGM gets the raw stored value, not the bucketed step, so a stored 0.5 plays at 0.5
        // while the slider shows 3.
        SoundBGM.volume = DataSto.sound_volume;

        //Escapeボタンポップアップを無効化
        EscapePanel.SetActive(false);
        //[広告キャンセル]ボタンポップアップを無効化
        AdsConfPanel.SetActive(false);
        //[広告キャンセル]後の再起動推奨を無効化
        QuitPanel.SetActive(false);

        //広告非表示でない場合
        if (DataSto.AdsCancel < 1)
        {
            // Looked up only while BtnAds is still active; when ads are already cancelled, the
            // else branch deactivates the whole button instead.
            Text AdsText = GameObject.Find("/Canvas/BtnAds/Name").GetComponent<Text>();
            Text AdsInfo = GameObject.Find("/Canvas/BtnAds/Info").GetComponent<Text>();
            //日本語
            if (DataSto.language == "Japanese")
            {
                AdsText.text = "広告キャンセル";
                AdsInfo.text = "動画広告をキャンセルする事ができます。\n" +
                                "画面下部の広告は再起動時に非表示にします。";
            }
            //それ以外
            else
            {
                AdsText.text = "Ad cancellation";
                AdsInfo.text = "You can cancel video advertisement.\n" +
                                "Hide the banner advertisement on reboot.";
            }
        }
        else
        {
            //[広告キャンセル]ボタンを削除
            GameObject Ads = GameObject.Find("/Canvas/BtnAds");
            Ads.SetActive(false);
        }
    }
    //【ボタンイベント】音量設定スライダーを操作した時の処理
    public void MoveSlider()
    {
        //テキスト取得
        Text VolumeValue = GameObject.Find("/Canvas/SoundPanel/Image/Text").GetComponent<Text>();
        Image VolumeImage = GameObject.Find("/Canvas/SoundPanel/Image").GetComponent<Image>();
        Slider VolumeSlider = GameObject.Find("/Canvas/SoundPanel/Slider").GetComponent<Slider>();

        // Slider value 3 stores 0.6, which the buckets in Start map back to step 3 on the next
        // load because 0.6 <= 0.6.
        DataSto.sound_volume = VolumeSlider.value / 5;//音量値を変更（0～5の値を、0.0～1.0に変換）

        //音量値をセーブ
        ES3.Save("SoundVolume", DataSto.sound_volume);
        Debug.Log("volume:" + DataSto.sound_volume);

        //音量を変化させるかどうか
        if (DataSto.sound_volume > 0)
        {
            VolumeImage.sprite = Resources.Load<Sprite>("Icon/sound_on");
        }
        else
        {
            VolumeImage.sprite = Resources.Load<Sprite>("Icon/sound_off");
        }

        VolumeValue.text = ((int)VolumeSlider.value).ToString();

        //現在流れているBGMの音量を変化させる
        SoundBGM.volume = DataSto.sound_volume;
    }
    //【ボタンイベント】[広告キャンセル]ボタンを押下した
    public void BtnAdsConf()
    {
        //[広告キャンセル]確認画面（ポップアップ）を表示する
        AdsConfPanel.SetActive(true);

        //テキスト取得
        Text ConfTitleText = GameObject.Find("/Canvas/AdsConfPanel/Window/MsgTitle").GetComponent<Text>();
        Text ConfText1 = GameObject.Find("/Canvas/AdsConfPanel/Window/InfoText").GetComponent<Text>();
        Text ConfText2 = GameObject.Find("/Canvas/AdsConfPanel/Window/InfoText2").GetComponent<Text>();
        Text YesText = GameObject.Find("/Canvas/AdsConfPanel/Window/BtnYES/Text").GetComponent<Text>();
        Text NoText = GameObject.Find("/Canvas/AdsConfPanel/Window/BtnNo/Text").GetComponent<Text>();
        Text PriceText = GameObject.Find("/Canvas/AdsConfPanel/Window/Price").GetComponent<Text>();

        //プレイヤーの使用言語が日本語の場合の出力メッセージ
        if (DataSto.language == "Japanese")
        {
            YesText.text = "購入する";
            NoText.text = "しない";
            ConfTitleText.text = "広告キャンセル";
            ConfText1.text = "動画広告をキャンセルする事ができます。画面下部の広告はゲームの再起動時に非表示にします。";
            ConfText2.text = "※[広告キャンセル]は非消費型アイテムです。購入した情報はいつまでも有効です。アプリを再インストールした場合や、購入したにも関わらず正しく反映されない場合は[購入する]ボタンを再度押してください。";
            // Japanese shows a yen price; the else branch chooses between euro and US dollar.
            PriceText.text = "300 円";
        }
        //それ以外の言語用の出力メッセージの場合
        else
        {
            YesText.text = "To purchase";
            NoText.text = "Close";
            ConfTitleText.text = "Ad cancellation";
            ConfText1.text = "You can cancel video advertisement.\n" +
                                "Hide the banner advertisement on reboot.";
            ConfText2.text = "*[Ad cancellation] is a non-consumable item. If you reinstalled the application or if you do not reflect it correctly despite purchasing, please press the [To purchase] button again.";
            //ユーロ
            if( DataSto.language == "Greek" ||//ギリシャ語
                DataSto.language == "Spanish" ||//スペイン語
                DataSto.language == "Slovak" ||//スロヴァキア語
                DataSto.language == "Slovenian" ||//スロベニア語
                DataSto.language == "German" ||//ドイツ語
                DataSto.language == "Finnish" || //フィンランド語
                DataSto.language == "French" ||//フランス語
                DataSto.language == "Portuguese" ||//ポルトガル語
                DataSto.language == "Latvian" ||//ラトビア語
                DataSto.language == "Lithuanian")//リトアニア語
            {
                PriceText.text = "EUR 2.99";
            }
            //米ドル
            else
            {
                PriceText.text = "USD 2.99";
            }
        }
    }
    //【ボタンイベント】[広告キャンセル]確認画面のNOボタン
    public void BtnAdsConfClose()
    {
        //[広告キャンセル]確認画面（ポップアップ）を非表示にする
        AdsConfPanel.SetActive(false);
    }
    //【ボタンイベント】[広告キャンセル]確認画面のYESボタン
    public void BtnAdsConfAccept()
    {
        //ユーザー情報の広告キャンセルの値を1にする
        DataSto.AdsCancel = 1;
        //ユーザー情報の広告キャンセルの値をエクスポートファイルにセーブする
        ES3.Save("AdsCancel", 1);

        // Started by name, so this string must match the coroutine's method name exactly; the
        // compiler does not check a rename.
        StartCoroutine("BtnAdsConfAcceptClose");
    }
    /// <summary>
    /// Waits 0.3 s, plays the BGM source's clip once as a cue, then swaps the confirmation popup
    /// for the restart prompt.
    /// </summary>
    private IEnumerator BtnAdsConfAcceptClose()
    {
        yield return new WaitForSeconds(0.3f);
        SoundBGM.PlayOneShot(SoundBGM.clip);
        //[広告キャンセル]確認画面（ポップアップ）を非表示にする
        AdsConfPanel.SetActive(false);

        //[再起動推奨]ポップアップを表示
        QuitPanel.SetActive(true);

        //テキスト取得
        Text QuitText = GameObject.Find("/Canvas/QuitPanel/Window/MsgText").GetComponent<Text>();

        //プレイヤーの使用言語が日本語の場合の出力メッセージ
        if (DataSto.language == "Japanese")
        {
            QuitText.text = "設定を反映いたします。\nゲームを再起動してください。";
        }
        //それ以外の言語用の出力メッセージの場合
        else
        {
            QuitText.text = "Reflect the setting.\nPlease restart the game.";
        }
    }
    //【ボタンイベント】[EXIT]ボタンを押下した
    public void BtnEscape()
    {
        //[Escapeボタン]押下後のポップアップを表示
        EscapePanel.SetActive(true);

        //テキスト取得
        Text EsCapeText = GameObject.Find("/Canvas/EscapePanel/Window/MsgText").GetComponent<Text>();
        Text YesBtnText = GameObject.Find("/Canvas/EscapePanel/Window/BtnYes/Text").GetComponent<Text>();
        Text NoBtnText = GameObject.Find("/Canvas/EscapePanel/Window/BtnNo/Text").GetComponent<Text>();

        //スマホ端末の使用言語が日本語の場合の出力メッセージ
        if (Application.systemLanguage.ToString() == "Japanese")
        {
            EsCapeText.text = "ゲームを終了しますか？";
            YesBtnText.text = "はい";
            NoBtnText.text = "いいえ";
        }
        //それ以外の言語用の出力メッセージの場合
        else
        {
            EsCapeText.text = "Quit the game?";
            YesBtnText.text = "YES";
            NoBtnText.text = "NO";
        }
    }
    //【ボタンイベント】[EXIT]ボタンを押下して『はい』を押下した
    public void BtnEscapeYes()
    {
        // Application.Quit does nothing inside the Unity editor, so this only closes a built
        // player.
        Application.Quit();
    }
    //【ボタンイベント】[EXIT]ボタンを押下して『いいえ』を押下した
    public void BtnEscapeNo()
    {
        //[Escapeボタン]押下後のポップアップを非表示
        EscapePanel.SetActive(false);
    }
}
