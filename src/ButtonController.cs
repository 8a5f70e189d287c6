/*
 * Runs the bottom navigation bar and moves between scenes. On Start it labels five buttons in the
 * language stored in DataStorage, disables the button for the current scene, and hides the fade
 * overlay and escape panel. Each public Btn handler starts the MLoadScene coroutine, which plays a
 * sound, fades the screen to dark grey, decides whether to destroy the ShopSound object, and then
 * loads the target scene. On Android, the Escape key shows a quit dialog in Guild_Home or goes
 * back to a parent scene. Awake fills DataSto before Start reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class ButtonController : MonoBehaviour
{
    public GameObject image_Fade;
    public GameObject EscapePanel;

    AudioSource se_Move;
    DataStorage DataSto;
    /// <summary>
    /// Set once in Start. Update and every Btn handler compare against it, so they rely on Start
    /// having run.
    /// </summary>
    string SceneName;

    // Use this for initialization
    void Awake()
    {
        // Looked up by object name, so a scene without an object called "DataStorage" throws here,
        // and Start fails when it reads sound_volume.
        DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
    }
    void Start()
    {
        image_Fade.SetActive(false);
        se_Move = gameObject.GetComponent<AudioSource>();
        // The volume is read only once, so changes made while this scene is open do not reach this
        // AudioSource.
        se_Move.volume = DataSto.sound_volume;

        // Not every scene assigns an escape panel, so the null check keeps Start from throwing.
        if (EscapePanel != null)
        {
            EscapePanel.SetActive(false);
        }

        SceneName = SceneManager.GetActiveScene().name;
        Text txt_1 = GameObject.Find("/Canvas/BtnPanel/Button1/Text").GetComponent<Text>();
        Text txt_2 = GameObject.Find("/Canvas/BtnPanel/Button2/Text").GetComponent<Text>();
        Text txt_3 = GameObject.Find("/Canvas/BtnPanel/Button3/Text").GetComponent<Text>();
        Text txt_4 = GameObject.Find("/Canvas/BtnPanel/Button4/Text").GetComponent<Text>();
        Text txt_5 = GameObject.Find("/Canvas/BtnPanel/Button5/Text").GetComponent<Text>();


        // Any value other than exactly "Japanese" gets the English labels.
        if (DataSto.language == "Japanese")
        {
            txt_1.text = "ホーム";
            txt_2.text = "クエスト";
            txt_3.text = "酒場";
            txt_4.text = "ショップ";
            txt_5.text = "システム";
        }
        else
        {
            txt_1.text = "Home";
            txt_2.text = "Quest";
            txt_3.text = "BAR";
            txt_4.text = "Shop";
            txt_5.text = "System";
        }
        
        // Disabling only the Button component leaves the current scene's button visible but not
        // clickable. Scene names not listed here leave all five enabled.
        switch (SceneName)
        {
            case "Guild_Home":
                GameObject.Find("/Canvas/BtnPanel/Button1").GetComponent<Button>().enabled = false;
                break;
            case "QuestForm":
                GameObject.Find("/Canvas/BtnPanel/Button2").GetComponent<Button>().enabled = false;
                break;
            case "BarForm":
                GameObject.Find("/Canvas/BtnPanel/Button3").GetComponent<Button>().enabled = false;
                break;
            case "ShopForm":
                GameObject.Find("/Canvas/BtnPanel/Button4").GetComponent<Button>().enabled = false;
                break;
            case "SystemForm":
                GameObject.Find("/Canvas/BtnPanel/Button5").GetComponent<Button>().enabled = false;
                break;
        }

    }
    private void Update()
    {
        // アンドロイドの場合のみエスケープキー押下でメッセージ表示
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            // Guild_Home is the top level, so Escape asks to quit instead of going back. Without
            // an EscapePanel the key press does nothing there.
            if (SceneName == "Guild_Home")
            {
                //ギルドの場合はゲーム終了の確認ダイアログを表示
                if (EscapePanel != null)
                {
                    EscapePanel.SetActive(true);

                    Text txt_1 = GameObject.Find("/Canvas/EscapePanel/Window/MsgText").GetComponent<Text>();
                    Text txt_2 = GameObject.Find("/Canvas/EscapePanel/Window/BtnYes/Text").GetComponent<Text>();
                    Text txt_3 = GameObject.Find("/Canvas/EscapePanel/Window/BtnNo/Text").GetComponent<Text>();


                    // This dialog uses the device language, not DataSto.language, so its text can
                    // differ in language from the button labels.
                    if (Application.systemLanguage.ToString() == "Japanese")
                    {
                        txt_1.text = "ゲームを終了しますか？";
                        txt_2.text = "はい";
                        txt_3.text = "いいえ";
                    }
                    else
                    {
                        txt_1.text = "Quit the game?";
                        txt_2.text = "YES";
                        txt_3.text = "NO";
                    }
                }

                return;
            }

            //ホーム
            if (SceneName == "ForestForm" || SceneName == "MineForm" || SceneName == "GuildShopForm"
                || SceneName == "MemberForm" || SceneName == "LuckyStatueForm" || SceneName == "TrainingForm")
            {
                // Home sub-scenes return to Guild_Home and shop sub-scenes return to ShopForm.
                // Escape does nothing in any other scene.
                StartCoroutine("MLoadScene", "Guild_Home");
            }
            else if (SceneName == "ShopBuildForm" || SceneName == "ShopGeneralForm" || SceneName == "ShopKajiForm"
                || SceneName == "ShopPawnForm" || SceneName == "ShopExchangeForm" || SceneName == "ShopRebornForm")
            {
                StartCoroutine("MLoadScene", "ShopForm");
            }
            return;
        }
    }

    public void BtnEscapeYes()
    {
        Application.Quit();
    }
    public void BtnEscapeNo()
    {
        // Hides the quit dialog and leaves the game running in Guild_Home.
        EscapePanel.SetActive(false);
    }

    //ボタン関係
    public void BtnHome()
    {
        if (SceneName != "Guild_Home")
        {
            // A non-empty eventName sends Home to EventForm instead of Guild_Home. While already
            // in Guild_Home, the press is ignored even if an event is pending.
            if (DataSto.eventName != string.Empty)
            {
                StartCoroutine("MLoadScene", "EventForm");
            }
            else
            {
                StartCoroutine("MLoadScene", "Guild_Home");
            }
        }
    }
    public void BtnQuest()
    {
        if (SceneName != "QuestForm")
        {
            StartCoroutine("MLoadScene", "QuestForm");
        }
    }
    public void BtnBar()
    {
        if (SceneName != "BarForm")
        {
            StartCoroutine("MLoadScene", "BarForm");
        }
    }
    public void BtnShop()
    {
        if (SceneName != "ShopForm")
        {
            StartCoroutine("MLoadScene", "ShopForm");
        }
    }
    public void BtnSystem()
    {
        if (SceneName != "SystemForm")
        {
            StartCoroutine("MLoadScene", "SystemForm");
        }
    }
    public void BtnForest()
    {
        StartCoroutine("MLoadScene", "ForestForm");
    }
    public void BtnMine()
    {
        StartCoroutine("MLoadScene", "MineForm");
    }
    public void BtnGuildShop()
    {
        StartCoroutine("MLoadScene", "GuildShopForm");
    }
    public void BtnMember()
    {
        StartCoroutine("MLoadScene", "MemberForm");
    }
    public void BtnLuckyStatue()
    {
        StartCoroutine("MLoadScene", "LuckyStatueForm");
    }
    public void BtnTraining()
    {
        StartCoroutine("MLoadScene", "TrainingForm");
    }
    public void BtnDayEnd()
    {
        StartCoroutine("MLoadScene", "DayEndForm");
    }
    public void BtnShopBuild()
    {
        StartCoroutine("MLoadScene", "ShopBuildForm");
    }
    public void BtnShopGeneral()
    {
        StartCoroutine("MLoadScene", "ShopGeneralForm");
    }
    public void BtnShopKaji()
    {
        StartCoroutine("MLoadScene", "ShopKajiForm");
    }
    public void BtnShopPawn()
    {
        StartCoroutine("MLoadScene", "ShopPawnForm");
    }
    public void BtnShopExchange()
    {
        StartCoroutine("MLoadScene", "ShopExchangeForm");
    }
    public void BtnShopReborn()
    {
        // The reborn shop opens only when QuestListMax is 15 or more. Below that, the press is
        // silently ignored.
        if(DataSto.QuestListMax > 14)
        {
            StartCoroutine("MLoadScene", "ShopRebornForm");
        }
    }


    /// <summary>
    /// Started by name with the target scene as its single argument.
    /// </summary>
    IEnumerator MLoadScene(string form)
    {
        se_Move.Play();
        image_Fade.SetActive(true);

        float alpha = 0.0f;
        // Alpha counts in 0–255 units, in steps of 15: 15, 30, … 255. That is 17 steps, each
        // waiting at least 0.01 s, so the fade takes about 0.17 s plus frame time.
        while (alpha < 255)
        {
            alpha += 15.0f;
            // The clamp keeps the last value at 255 if the step no longer divides 255 evenly.
            if (alpha > 255) alpha = 255;
            image_Fade.GetComponent<Image>().color = new Color(20.0f / 255.0f, 20.0f / 255.0f, 20.0f / 255.0f, alpha / 255.0f);
            yield return new WaitForSeconds(0.01f);
        }


        //ショップ画面から他の画面への遷移の場合ショップ音のオブジェクトを削除
        if(SceneName != "ShopForm")
        {
            GameObject shopSound = GameObject.Find("ShopSound");
            if (shopSound != null)
            {
                Destroy(shopSound);
            }
        }
        else if(form.StartsWith("Shop") == false)
        {
            GameObject shopSound = GameObject.Find("ShopSound");
            if(shopSound != null)
            {
                Destroy(shopSound);
            }
        }

        // Loading the new scene replaces the current one and destroys this controller, which ends
        // the coroutine.
        SceneManager.LoadScene(form);
    }
}
