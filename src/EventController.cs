/*
 * Runs a scripted dialogue scene. It picks a script by the event name held in the DataStorage
 * object, then steps through that script one line at a time as the player taps the text window.
 * Start sets up the screen, fades in, and calls SwitchEvent with eventPoint at 0. SwitchEvent
 * hands control to one script method, whose switch on eventPoint sets the portraits and talkText
 * and starts the TextWrite typing coroutine. BtnTextWin and BtnInputName raise eventPoint and call
 * SwitchEvent again, so eventPoint and talkText are the state the handlers share. Once eventPoint
 * passes a script's last case, the default branch runs MLoadScene, which clears and saves the
 * event name, fades out and loads the Guild_Home scene.
 */
using System.Collections;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

/// <summary>
/// Expects at least three AudioSource components on its own GameObject, an object named DataStorage
/// in the scene, and the Canvas and GuildHomeView children that the methods look up by path.
/// </summary>
public class EventController : MonoBehaviour
{   
    //Game Object
    public GameObject CharaPanel, TextWindow, InputPanel, FadeImage;
    /// <summary>
    /// Shows the part of the line typed so far by TextWrite, and the whole line when BtnTextWin
    /// skips the typing.
    /// </summary>
    public Text MainText;
    /// <summary>
    /// Filled in Awake from this GameObject's AudioSource components, in the order GetComponents
    /// returns them. Index 0 is played by Event01, index 1 by Quest01 to Quest12, and index 2 by
    /// Quest18 and Quest23.
    /// </summary>
    AudioSource[] SoundBGM;

    /// <summary>
    /// Holds scene-wide settings and progress: language, sound volume, building levels and the
    /// current event name. It is looked up once in Awake.
    /// </summary>
    DataStorage DataSto;

    /// <summary>
    /// Step within the current script, starting at 0. Each script method treats any value without
    /// its own case as the end of the script.
    /// </summary>
    int eventPoint;
    /// <summary>
    /// talkText is the full line being typed; it is set to empty when typing ends or is skipped,
    /// which BtnTextWin reads as ready for the next step. charaName is the player character's name,
    /// filled from the save in Start or from BtnInputName, and spliced into later lines.
    /// </summary>
    string talkText, charaName;

	/// <summary>
	/// Found again at the first talking step of each script. They stay null until then, so no step
	/// that moves them may run before that step.
	/// </summary>
	GameObject CharaL, CharaR;
	/// <summary>
	/// Image of the right portrait; swapping its sprite changes who stands on the right.
	/// </summary>
	Image CharaR_Image;

    /// <summary>
    /// Runs before Start, so DataSto and SoundBGM are ready when Start uses them.
    /// </summary>
    void Awake()
    {
        // Throws a null reference if no object named DataStorage exists in the loaded scenes.
        DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
        SoundBGM = GetComponents<AudioSource>();
    }

    /// <summary>
    /// The order of setup matters here. The SwitchEvent call at the end can already start music and
    /// typing, which rely on the panels, volumes and charaName set above it.
    /// </summary>
    void Start()
    {
        //PlacePanel
        var TitleText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
        // Any language value other than Japanese gets the English text; the same two-way check is
        // used for every line below.
        if(DataSto.language == "Japanese")
        {
            TitleText.text = "ギルドホーム";
        }
        else
        {
            TitleText.text = "Guild home";
        }

        // Stays empty until a saved first member exists. Event01 fills it from the name dialog
        // before any line that uses it.
        charaName = string.Empty;
        // MemberData0 is the save key for the first guild member. Its stored name is used as the
        // player character's name in the dialogue.
        if(ES3.KeyExists("MemberData0"))
        {
            string jstr = ES3.Load<string>("MemberData0");
	        // The saved value is a JSON string, turned back into a MemberData with Unity's
	        // JsonUtility.
	        StrongestGuildClass.MemberData memberData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(jstr);
            charaName = memberData.name;
        }

        // These stay hidden until a script's first talking step turns them on, so nothing shows
        // during the fade-in or during Event01's opening animation.
        CharaPanel.SetActive(false);
        TextWindow.SetActive(false);
        InputPanel.SetActive(false);

        // Indexes 0 to 2 are set here, so fewer than three AudioSource components would throw an
        // index error.
        SoundBGM[0].volume = DataSto.sound_volume;
        SoundBGM[1].volume = DataSto.sound_volume;
        SoundBGM[2].volume = DataSto.sound_volume;

		//BtnTraining Btn
        GameObject BtnTraining = GameObject.Find("/GuildHomeView/BtnTraining");
        // The training and lucky buttons show only when the matching DataStorage level is above
        // zero. For example, TrainingRoom 0 hides the training button, while 1 or more shows it.
        if(DataSto.TrainingRoom > 0)
        {
            BtnTraining.SetActive(true);
        }
        else
        {
            BtnTraining.SetActive(false);
        }

		//BtnLucky Btn
        GameObject BtnLucky = GameObject.Find("/GuildHomeView/BtnLucky");
        if(DataSto.LuckyStatue > 0)
        {
            BtnLucky.SetActive(true);
        }
        else
        {
            BtnLucky.SetActive(false);
        }

		//event
        GameObject event1 = GameObject.Find("/GuildHomeView/event1");
        GameObject event2 = GameObject.Find("/GuildHomeView/event2");
        // Event01 uses the event1 group, whose animation objects are moved by EventStart and
        // Event01_08. Every other event name, including an empty one, shows event2.
        if(DataSto.eventName == "Event01")
        {
            event1.SetActive(true);
            event2.SetActive(false);
        }
        else
        {
            event1.SetActive(false);
            event2.SetActive(true);
        }

        // Cleared before the first step so that BtnTextWin treats the window as idle until a line
        // is set.
        talkText = string.Empty;
        // The fade-in is not waited on; it runs alongside the script, so step 0 starts at once
        // underneath the fading image.
        StartCoroutine (MStartScene ());

        eventPoint = 0;
        // Runs step 0 of the chosen script. If DataSto.eventName matches no case in SwitchEvent,
        // nothing more happens and the scene stays as set up above.
        SwitchEvent();
    }

    public void BtnTextWin()
    {
        // Tapping the text window does one of two things. If talkText is empty, the current line
        // has finished typing, so the tap moves on to the next step. Otherwise it stops the running
        // TextWrite, shows the whole line at once and clears talkText.
        if(talkText == string.Empty)
        {
            // Advancing past the last case of a script lands in its default branch, which leaves
            // the scene.
            eventPoint++;
            SwitchEvent();
        }
        else
        {
            // StopCoroutine with a string stops only coroutines that were started with that
            // string. That is why every TextWrite call here passes "TextWrite" as a name.
            StopCoroutine ("TextWrite");
            MainText.text = talkText;
            // Clearing talkText marks the line finished, so the next tap advances instead of
            // skipping again.
            talkText = string.Empty;
        }
    }

    /// <summary>
    /// Each script method reads eventPoint itself, so this must be called after eventPoint changes.
    /// The case labels must match the values stored in DataStorage.eventName.
    /// </summary>
    void SwitchEvent()
    {
        //---------- Event Switch ----------
        switch (DataSto.eventName)
        {
            case "Event01":
                Event01();
                break;

            case "Quest01":
                Quest01();
                break;
            case "Quest02":
                Quest02();
                break;
            case "Quest03":
                Quest03();
                break;
            case "Quest06":
                Quest06();
                break;
            case "Quest12":
                Quest12();
                break;
            case "Quest18":
                Quest18();
                break;
            case "Quest23":
                Quest23();
                break;

        }
        //---------- Event Switch ----------
    }

    //-----------------------------
    //Event01
    void Event01()
    {
        // Step 0 needs no tap, because EventStart advances to step 1 on its own. Step 5 opens the
        // name dialog without setting talkText, and BtnInputName then moves the script to step 6.
        // Steps after 20 fall to default and leave the scene.
        switch (eventPoint)
        {
            // Case order in a C# switch does not affect matching. Default placed first still
            // catches only values without a case, here any step above 20.
            default:
                StartCoroutine (MLoadScene("Guild_Home"));
                break;

			//Open This Game
            case 0:
                SoundBGM[0].Play ();
                StartCoroutine (EventStart ());
                break;

            //Start Setting
            case 1:
                // This is the first step that shows the dialogue UI for this script. The portrait
                // lookups below must happen here because later steps use CharaL, CharaR and
                // CharaR_Image.
                CharaPanel.SetActive(true);
                TextWindow.SetActive(true);

                CharaL = GameObject.Find("/Canvas/CharaPanel/CharaL");
                CharaR = GameObject.Find("/Canvas/CharaPanel/CharaR");
                CharaR_Image = GameObject.Find("/Canvas/CharaPanel/CharaR").GetComponent<Image>();
                // The right portrait starts empty; it gets a character sprite in step 2.
                CharaR_Image.sprite = Resources.Load<Sprite>("Others/NoneImage");
                // Sibling order sets draw order under a Canvas, so the child at index 2 is drawn
                // over the one at index 0. Steps that change speaker move that side to index 2;
                // here the left side is put in front.
                CharaL.transform.SetSiblingIndex(2);
                CharaR.transform.SetSiblingIndex(0);

                if(DataSto.language == "Japanese")
                {
                    talkText = "？？？？：\nギルド員募集の張り紙を見てきました！\n僕をこのギルドに入れてください！";
                }
                else
                {
                    talkText = "????? :\nI watched a poster for a guild member recruitment!\nPlease let me join this guild!\nI long for this guild!";
                }
                StartCoroutine ("TextWrite");
                break;
            
            case 2:
                // The right portrait gets its character sprite and is brought in front.
                CharaR_Image.sprite = Resources.Load<Sprite>("Member/chara17");
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "ブルーノ：\n私がギルドマスターのブルーノだ。\n君を歓迎しよう！ここを自分の家だと思ってくれ！";
                }
                else
                {
                    talkText = "Bruno :\nI am the guild master Bruno.\nWe welcome you! Please think that this is your house!";
                }
                StartCoroutine ("TextWrite");
                break;

            case 3:
                CharaL.transform.SetSiblingIndex(2);
                CharaR.transform.SetSiblingIndex(0);

                if(DataSto.language == "Japanese")
                {
                    talkText = "？？？？：\nありがとうございます！\n僕はずっとこの王国最強のギルド[竜のしっぽ]に憧れていたんです！";
                }
                else
                {
                    talkText = "????? :\nThank you!\nI always used to yearn for this kingdom's strongest guild [Dragon's tail]!";
                }
                StartCoroutine ("TextWrite");
                break;

            case 4:
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "ブルーノ：\nほぅ・・・気に入った！\nところで君の名前は何と言うんだ？\nちょっとこの紙に書いてくれ。";
                }
                else
                {
                    talkText = "Bruno :\nOK!!\nBy the way what is your name?\nPlease write on this paper.";
                }
                StartCoroutine ("TextWrite");
                break;

            case 5:
                // No talkText is set, so the text window keeps the previous line while the dialog
                // is open.
                InputPanel.SetActive(true);
                var TitleText = GameObject.Find("/Canvas/InputPanel/Window/TitleText").GetComponent<Text>();
                var ErrText = GameObject.Find("/Canvas/InputPanel/Window/ErrText").GetComponent<Text>();
                var OKText = GameObject.Find("/Canvas/InputPanel/Window/BtnNameOK/Text").GetComponent<Text>();
                if(DataSto.language == "Japanese")
                {
                    TitleText.text = "名前を入力してください。";
                    OKText.text = "決定";
                }
                else
                {
                    TitleText.text = "Please enter your name.";
                    OKText.text = "OK";
                }
                // Clears any message left from an earlier entry attempt.
                ErrText.text = string.Empty;
                break;

            case 6:
                if(DataSto.language == "Japanese")
                {
                    // charaName was set by BtnInputName just before this step ran.
                    talkText = "ブルーノ：\nおめでとう！" + charaName + "！\nこれで契約は成立だ。\nようこそギルド[豚のしっぽ]へ。";
                }
                else
                {
                    talkText = "Bruno :\nCongratulations " + charaName + " !!\nThe contract was concluded.\nWelcome to the guild [Pig's tail].";
                }
                StartCoroutine ("TextWrite");
                break;

            case 7:
                CharaL.transform.SetSiblingIndex(2);
                CharaR.transform.SetSiblingIndex(0);

                if(DataSto.language == "Japanese")
                {
                    talkText = charaName + "：\nえっ？！豚のしっぽ？！";
                }
                else
                {
                    talkText = charaName + " :\nWhat?! Pig's tail?!";
                }
                StartCoroutine ("TextWrite");
                break;

            case 8:
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "ブルーノ：\nそして君が新しいギルドマスターだ。あとは頼んだ！\n詳しい話はとなりのメイドに聞いてくれ。\nさらばだ！";
                }
                else
                {
                    talkText = "Bruno :\nYou are the new guild master.\nPlease ask the maid for detailed explanation.\nGoodbye!";
                }
                StartCoroutine ("TextWrite");
                break;

            case 9:
                // Starts the anime07 animation and, in the same step, blanks the right portrait
                // while the left side is put in front.
                StartCoroutine (Event01_08());
                CharaL.transform.SetSiblingIndex(2);
                CharaR.transform.SetSiblingIndex(0);
                CharaR_Image.sprite = Resources.Load<Sprite>("Others/NoneImage");

                if(DataSto.language == "Japanese")
                {
                    talkText = charaName + "：\nえっ？！ギルドマスター？！";
                }
                else
                {
                    talkText = charaName + " :\nWhat?! Guild master?!";
                }
                StartCoroutine ("TextWrite");
                break;

            case 10:
                if(DataSto.language == "Japanese")
                {
                    talkText = charaName + "：\nあれ・・どこいった・・。";
                }
                else
                {
                    talkText = charaName + " :\n............";
                }
                StartCoroutine ("TextWrite");
                break;

            case 11:
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);
                // The right portrait changes to a different sprite from this step on.
                CharaR_Image.sprite = Resources.Load<Sprite>("Chara/npc01");

                if(DataSto.language == "Japanese")
                {
                    talkText = "？？？？：\n本日はギルドマスターにご就任おめでとうございます。";
                }
                else
                {
                    talkText = "????? :\nCongratulations on taking office as guild master.";
                }
                StartCoroutine ("TextWrite");
                break;

            case 12:
                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\nはじめまして。" + charaName + "様\n私はこのギルドにお仕えするメイドのセレネでございます。";
                }
                else
                {
                    talkText = "Selene :\nNice to meet you " + charaName + ".\nI am a maid selene who will serve this guild.";
                }
                StartCoroutine ("TextWrite");
                break;

            case 13:
                CharaL.transform.SetSiblingIndex(2);
                CharaR.transform.SetSiblingIndex(0);

                if(DataSto.language == "Japanese")
                {
                    talkText = charaName + "：\nあ、はじめまして。\nえっと、僕はギルドマスターなんですか？\n一体何が起きているのですか？";
                }
                else
                {
                    talkText = charaName + " :\nuh… nice to meet you.\nWell, I am a guild master?\nWhat's happening?";
                }
                StartCoroutine ("TextWrite");
                break;

            case 14:
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\n" + charaName + "様には今日からギルド[豚のしっぽ]のギルドマスターとしてギルドの運営を行って頂きます。";
                }
                else
                {
                    talkText = "Selene :\nYou will manage the guild as a guild master of the guild [Pig's tail] from today.";
                }
                StartCoroutine ("TextWrite");
                break;

            case 15:
                CharaL.transform.SetSiblingIndex(2);
                CharaR.transform.SetSiblingIndex(0);

                if(DataSto.language == "Japanese")
                {
                    talkText = charaName + "：\nここはギルド[竜のしっぽ]ではないのですか？";
                }
                else
                {
                    talkText = charaName + " :\nIs not it a guild [Dragon's tail]?";
                }
                StartCoroutine ("TextWrite");
                break;

            case 16:
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\nはい。王国最弱のギルド[豚のしっぽ]でございます。\n魔王ダークロード討伐に向けて一緒に頑張りましょう！";
                }
                else
                {
                    talkText = "Selene :\nYes. It is the kingdom's weakest guild [Pig's tail].\nLet 's do our best together to kill the Devil [Dark Lord]!";
                }
                StartCoroutine ("TextWrite");
                break;

            case 17:
                CharaL.transform.SetSiblingIndex(2);
                CharaR.transform.SetSiblingIndex(0);
                if(DataSto.language == "Japanese")
                {
                    talkText = charaName + "：\nえっ？\nよくわかりませんが、わかりました・・・。";
                }
                else
                {
                    talkText = charaName + " :\nHuh? Okay···.";
                }
                StartCoroutine ("TextWrite");
                break;

            case 18:
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\nまずはクエストを受けましょう。\n画面下の[クエスト]ボタンからクエストを受ける事ができます。";
                }
                else
                {
                    talkText = "Selene :\nLet's get a quest first.\nYou can receive a quest from the [Quest] button at the bottom of the screen.";
                }
                StartCoroutine ("TextWrite");
                break;

            case 19:
                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\nクエストを受けたらギルドホームに帰ってきてください。\n[一日の終わり]ボタンからクエストを始める事ができます。";
                }
                else
                {
                    talkText = "Selene :\nPlease come back to the guild home after receiving the quest.\nYou can start a quest from the [End of the day] button.";
                }
                StartCoroutine ("TextWrite");
                break;

            case 20:
                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\n頑張ってギルド[豚のしっぽ]を発展させてくださいね。";
                }
                else
                {
                    talkText = "Selene :\nPlease do your best and develop the guild [Pig's tail].";
                }
                StartCoroutine ("TextWrite");
                break;
        }
    }
    //-----------------------------
    //Quest01
    void Quest01()
    {
        // Two lines, then the tap after the second line reaches default and leaves the scene.
        switch (eventPoint)
        {
            default:
                StartCoroutine (MLoadScene("Guild_Home"));
                break;

            //Start Setting
            case 0:
                // The quest scripts from Quest01 to Quest12 play the index 1 track.
                SoundBGM[1].Play ();

                CharaPanel.SetActive(true);
                TextWindow.SetActive(true);

                // Each quest script looks up the portraits again at step 0. Event01's step 1 does
                // not run for these events, so the fields would otherwise still be null.
                CharaL = GameObject.Find("/Canvas/CharaPanel/CharaL");
                CharaR = GameObject.Find("/Canvas/CharaPanel/CharaR");
                CharaR_Image = GameObject.Find("/Canvas/CharaPanel/CharaR").GetComponent<Image>();
                CharaR_Image.sprite = Resources.Load<Sprite>("Chara/npc01");
                // The quest scripts never change sibling order after this, so the right portrait
                // stays in front.
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\n初めてのボス討伐おめでとうございます！\nクエストギルドから報酬も届いていますよ♪\nこの調子で頑張りましょう！";
                }
                else
                {
                    talkText = "Selene :\nCongratulations on boss subjugation!\nYou have received reward from Quest Guild ♪";                    
                }
                StartCoroutine ("TextWrite");
                break;
            
            case 1:
                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\nクエストに慣れてきたら酒場でギルドメンバーを募集しましょう。\nギルド宿舎の拡張はショップの建築屋さんから行えます。";
                }
                else
                {
                    talkText = "Selene :\nIf you get used to the quest, let's recruit guild members at the BAR.\nExpansion of the guild dormitory can be done from a building shop.";                    
                }
                StartCoroutine ("TextWrite");
                break;
        }
    }
    //-----------------------------
    //Quest02
    void Quest02()
    {
        // A single line; the first tap after it finishes goes to default.
        switch (eventPoint)
        {
            //Start Setting
            case 0:
                SoundBGM[1].Play ();

                CharaPanel.SetActive(true);
                TextWindow.SetActive(true);

                CharaL = GameObject.Find("/Canvas/CharaPanel/CharaL");
                CharaR = GameObject.Find("/Canvas/CharaPanel/CharaR");
                CharaR_Image = GameObject.Find("/Canvas/CharaPanel/CharaR").GetComponent<Image>();
                CharaR_Image.sprite = Resources.Load<Sprite>("Chara/npc01");
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\nボス討伐おめでとうございます！\nモンスターが落とした収集品アイテムはショップの質屋で売る事ができます。";
                }
                else
                {
                    talkText = "Selene :\nCongratulations on boss subjugation!\nCollection items can be sold at a pawn shop.";                    
                }
                StartCoroutine ("TextWrite");
                break;
        
            // Although placed after case 0, this still matches every step other than 0.
            default:
                StartCoroutine (MLoadScene("Guild_Home"));
                break;
        }
    }
    //-----------------------------
    //Quest03
    void Quest03()
    {
        switch (eventPoint)
        {
            //Start Setting
            case 0:
                SoundBGM[1].Play ();

                CharaPanel.SetActive(true);
                TextWindow.SetActive(true);

                CharaL = GameObject.Find("/Canvas/CharaPanel/CharaL");
                CharaR = GameObject.Find("/Canvas/CharaPanel/CharaR");
                CharaR_Image = GameObject.Find("/Canvas/CharaPanel/CharaR").GetComponent<Image>();
                CharaR_Image.sprite = Resources.Load<Sprite>("Chara/npc01");
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\nボス討伐おめでとうございます！\n古い鉱山ダンジョンの内部に鉱石が取れる場所が発見されたようです。";
                }
                else
                {
                    talkText = "Selene :\nCongratulations on boss subjugation!\nIt seems that a place where an ore can be taken was found in an old mine dungeon.";                    
                }
                StartCoroutine ("TextWrite");
                break;
        
            default:
                StartCoroutine (MLoadScene("Guild_Home"));
                break;
        }
    }
    //-----------------------------
    //Quest06
    void Quest06()
    {
        switch (eventPoint)
        {
            //Start Setting
            case 0:
                SoundBGM[1].Play ();

                CharaPanel.SetActive(true);
                TextWindow.SetActive(true);

                CharaL = GameObject.Find("/Canvas/CharaPanel/CharaL");
                CharaR = GameObject.Find("/Canvas/CharaPanel/CharaR");
                CharaR_Image = GameObject.Find("/Canvas/CharaPanel/CharaR").GetComponent<Image>();
                CharaR_Image.sprite = Resources.Load<Sprite>("Chara/npc01");
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\nボス討伐おめでとうございます！\nSランクのメンバーには稀に特別なスキルをもってる人がいるらしいですよ。";
                }
                else
                {
                    talkText = "Selene :\nCongratulations on boss subjugation!\nThere are people with rare special skills in S ranked members.";                    
                }
                StartCoroutine ("TextWrite");
                break;
        
            default:
                StartCoroutine (MLoadScene("Guild_Home"));
                break;
        }
    }
    //-----------------------------
    //Quest12
    void Quest12()
    {
        switch (eventPoint)
        {
            //Start Setting
            case 0:
                SoundBGM[1].Play ();

                CharaPanel.SetActive(true);
                TextWindow.SetActive(true);

                CharaL = GameObject.Find("/Canvas/CharaPanel/CharaL");
                CharaR = GameObject.Find("/Canvas/CharaPanel/CharaR");
                CharaR_Image = GameObject.Find("/Canvas/CharaPanel/CharaR").GetComponent<Image>();
                CharaR_Image.sprite = Resources.Load<Sprite>("Chara/npc01");
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\nボス討伐おめでとうございます！\nギルド商店は質屋の買取価格の2倍の値段でアイテムを販売する事ができます。";
                }
                else
                {
                    talkText = "Selene :\nCongratulations on boss subjugation!\nGuild shops can sell items at twice the purchase price of the pawn shop.";                    
                }
                StartCoroutine ("TextWrite");
                break;
        
            default:
                StartCoroutine (MLoadScene("Guild_Home"));
                break;
        }
    }
    //-----------------------------
    //Quest18
    void Quest18()
    {
        // Four lines at steps 0 to 3; step 4 falls to default.
        switch (eventPoint)
        {
            default:
                StartCoroutine (MLoadScene("Guild_Home"));
                break;

            //Start Setting
            case 0:
                // Quest18 and Quest23 play the index 2 track.
                SoundBGM[2].Play ();

                CharaPanel.SetActive(true);
                TextWindow.SetActive(true);

                CharaL = GameObject.Find("/Canvas/CharaPanel/CharaL");
                CharaR = GameObject.Find("/Canvas/CharaPanel/CharaR");
                CharaR_Image = GameObject.Find("/Canvas/CharaPanel/CharaR").GetComponent<Image>();
                CharaR_Image.sprite = Resources.Load<Sprite>("Chara/npc01");
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\n魔王ダークロード討伐おめでとうございます！\nこれでギルド[豚のしっぽ]は王国最強のギルドになりました！やりましたね♪";
                }
                else
                {
                    talkText = "Selene :\nCongratulations on [Dark Lord] subjugation!\nWith this, the guild [Pig's tail] has become the kingdom's strongest guild! You did it ♪";                    
                }
                StartCoroutine ("TextWrite");
                break;
            
            case 1:
                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\nウエスギ国王からメッセージがあります。";
                }
                else
                {
                    talkText = "Selene :\nThere is a message from King Obbelia.";
                }
                StartCoroutine ("TextWrite");
                break;

            case 2:
                // Step 2 swaps the right sprite for the message, and step 3 swaps it back.
                CharaR_Image.sprite = Resources.Load<Sprite>("Chara/npc03");
                if(DataSto.language == "Japanese")
                {
                    talkText = "jaldatec：\n初めましてウエスギです。\n魔王ダークロードを倒してくれてありがとうございます。\nもう少しゲームは続きます。お付き合いいただけると嬉しいです。";
                }
                else
                {
                    talkText = "Obbelia :\nNice to meet you.\nhank you for defeating the Devil [Dark Lord].\nThe game will continue a little more.";
                }
                StartCoroutine ("TextWrite");
                break;
            
            case 3:
                CharaR_Image.sprite = Resources.Load<Sprite>("Chara/npc01");
                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\nまた新たなダンジョンが見つかったようです。\n王国最強のギルドとして調査のクエストを受ける必要があります。頑張りましょう♪";
                }
                else
                {
                    talkText = "Selene :\nHowever, it seems that a new dungeon has been found.\nWe need to investigate as Kingdom's strongest guild.";
                }
                StartCoroutine ("TextWrite");
                break;
        }
    }
    //-----------------------------
    //Quest23
    void Quest23()
    {
        // Three lines. Step 1 changes the right sprite, and step 2 keeps that sprite.
        switch (eventPoint)
        {
            default:
                StartCoroutine (MLoadScene("Guild_Home"));
                break;

            //Start Setting
            case 0:
                SoundBGM[2].Play ();

                CharaPanel.SetActive(true);
                TextWindow.SetActive(true);

                CharaL = GameObject.Find("/Canvas/CharaPanel/CharaL");
                CharaR = GameObject.Find("/Canvas/CharaPanel/CharaR");
                CharaR_Image = GameObject.Find("/Canvas/CharaPanel/CharaR").GetComponent<Image>();
                CharaR_Image.sprite = Resources.Load<Sprite>("Chara/npc01");
                CharaL.transform.SetSiblingIndex(0);
                CharaR.transform.SetSiblingIndex(2);

                if(DataSto.language == "Japanese")
                {
                    talkText = "セレネ：\nすべてのダンジョンクリアおめでとうございます！\nウエスギ国王からメッセージがあります。";
                }
                else
                {
                    talkText = "Selene :\nCongratulations on all Dungeon Clear!!\nThere is a message from King Obbelia.";
                }
                StartCoroutine ("TextWrite");
                break;

            case 1:
                CharaR_Image.sprite = Resources.Load<Sprite>("Chara/npc03");
                if(DataSto.language == "Japanese")
                {
                    talkText = "jaldatec：\n長い間ゲームを遊んでくれて本当にありがとうございます。\n楽しんでいただけたのであれば幸いです。";
                }
                else
                {
                    talkText = "Obbelia :\nThank you so much for playing the game for a long time.\nI hope you enjoyed it.";
                }
                StartCoroutine ("TextWrite");
                break;
            
            case 2:
                if(DataSto.language == "Japanese")
                {
                    talkText = "jaldatec：\n次回作は異世界転生っぽいゲームを予定しております。\nまたお会いできる事を祈っています。";
                }
                else
                {
                    talkText = "Obbelia :\nNext time I am planning a different world fantasy game.\nI hope to see you again.";
                }
                StartCoroutine ("TextWrite");
                break;
        }
    }

    //---------------------------------------------
    //InputName
    public void BtnInputName()
    {
        // Runs from the OK button of the name dialog opened at Event01 step 5. It accepts a name
        // of 1 to 12 characters as counted by string.Length. An empty field, or for example a
        // 13-character name, only sets the error text and leaves the dialog open. A valid name
        // closes the dialog and moves the script on.
        InputField InputField = GameObject.Find("/Canvas/InputPanel/Window/InputField").GetComponent<InputField>();

        if(InputField.text == string.Empty)
        {
            var ErrText = GameObject.Find("/Canvas/InputPanel/Window/ErrText").GetComponent<Text>();
            {
                if(DataSto.language == "Japanese")
                {
                    ErrText.text = "名前が入力されていません。";
                }
                else
                {
                    ErrText.text = "The name is not entered.";
                }
            }
        }
        else if(InputField.text.Length > 12)
        {
            var ErrText = GameObject.Find("/Canvas/InputPanel/Window/ErrText").GetComponent<Text>();
            {
                if(DataSto.language == "Japanese")
                {
                    ErrText.text = "名前が長すぎます。";
                }
                else
                {
                    ErrText.text = "The name is too long.";
                }
            }
        }
        else
        {
            // Kept for the dialogue lines that follow, whether or not the save below is written.
            charaName = InputField.text;

            //Create MemberData
            StrongestGuildClass.MemberData memberData;
            // Reuses the stored record when there is one, so its other fields are kept if the
            // condition below does not hold.
            if(ES3.KeyExists("MemberData0"))
            {
                string jstr = ES3.Load<string>("MemberData0");
                memberData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(jstr);
            }
            else
            {
                memberData = new StrongestGuildClass.MemberData();
            }

            // Starter stats are written only for a record at level 1 and tensei 0. Any other
            // record is not saved again here, so its stored name stays as it was while charaName
            // uses the new entry.
            if(memberData.level == 1 && memberData.tensei == 0)
            {
                memberData.charaNo = 0;
                memberData.level = 1;
                // These fixed starter values overwrite any stored skills and stats of that record
                // whenever the condition holds.
                memberData.exp = 8;
                memberData.name = InputField.text;
                memberData.rank = 0;
                memberData.job = 0;
                memberData.skill1 = 0;
                memberData.sLv1 = 0;
                memberData.skill2 = 0;
                memberData.sLv2 = 0;
                memberData.skill3 = 0;
                memberData.sLv3 = 0;
                memberData.hp = 28;
                memberData.atk = 14;
                memberData.def = 9;
                memberData.spd = 9;
                memberData.tensei = 0;
                // Stored as a JSON string under MemberData0, the same form that Start reads back
                // with JsonUtility.
                string str = JsonUtility.ToJson(memberData);
                ES3.Save("MemberData0", str);
            }

            // The panel is closed before advancing, so step 6's line types into the text window
            // with the dialog gone.
            InputPanel.SetActive (false);
            // Moves from step 5 to step 6 of Event01.
            eventPoint++;
            SwitchEvent();
        }
    }

    //---------------------------------------------
    //TextWrite
    IEnumerator TextWrite()
    {
        // The length is read once at the start. A tap stops this coroutine (BtnTextWin) before the
        // next line starts, so Substring never runs past a new, shorter string; an empty talkText
        // also ends it.
        int max = talkText.Length;
        // One character is added per step, 0.08 seconds apart, so a 50-character line takes about
        // 4 seconds. For example, at i = 2 the window shows the first 3 characters.
        for (int i = 0; i < max; i ++)
        {
            // BtnTextWin clears talkText right after stopping this coroutine. This check also ends
            // the typing if the string is emptied between steps by any other path.
            if (talkText == string.Empty)
            {
                yield break;
            }
            MainText.text = talkText.Substring(0,(i+1));
            yield return new WaitForSeconds (0.08f);
        }
        // Marks the line done so the next tap advances.
        talkText = string.Empty;
    }

	//---------------------------------------------
    //StartEvent
    IEnumerator EventStart()
    {
        // Opening animation for Event01 step 0. The object rises 0.05 units every 0.01 seconds
        // while its y is at or below -0.5. For example, starting at y = -1.0 it takes about 11
        // moves and stops near -0.45. Each wait lasts at least one frame.
        GameObject obj = GameObject.Find ("GuildHomeView/event1/anime01");
        while(obj.transform.position.y <= -0.5f)
        {
            obj.transform.position += new Vector3(0.0f, 0.05f, 0.0f);
            yield return new WaitForSeconds (0.01f);
        }
        yield return new WaitForSeconds (0.5f);
        // This is the only step change here that comes from a coroutine rather than a button,
        // moving the tutorial to step 1.
        eventPoint++;
        SwitchEvent();
    }
    //---------------------------------------------
    IEnumerator Event01_08()
	{
		// Runs at Event01 step 9 while that step's line types. It moves anime07 up 0.1 units per
		// step for 20 steps, 2 units in total, and then hides it.
		GameObject obj = GameObject.Find ("GuildHomeView/event1/anime07");
		int cnt = 0;
		while(cnt < 20)
		{
			cnt++;
			obj.transform.position += new Vector3(0.0f, 0.1f, 0.0f);
			yield return new WaitForSeconds (0.01f);
		}
		obj.SetActive(false);
	}

	//---------------------------------------------
    //StartScene
    IEnumerator MStartScene()
    {
        // Alpha starts at 255 and drops by 10 per step, clamped at 0. That takes 26 steps (255,
        // 245, … 5, then 0) before the overlay is hidden.
        FadeImage.SetActive(true);
        float alpha = 255.0f;
        while(alpha > 0.0f)
        {
            alpha -= 10.0f;
            if(alpha < 0.0f){alpha = 0.0f;}
            // Color alpha runs from 0 to 1, so the 0 to 255 counter is divided by 255.
            FadeImage.GetComponent<Image>().color = new Color(0.07843137f,0.07843137f,0.07843137f,(alpha/255.0f));
            yield return new WaitForSeconds (0.01f);
        }
        // The overlay is deactivated once it is fully transparent.
        FadeImage.SetActive(false);
    }

    //---------------------------------------------
    //LoadScene
    IEnumerator MLoadScene(string form)
    {
        //eventName Reset
        DataSto.eventName = string.Empty;
        // The empty event name is saved before the fade starts, so the stored progress no longer
        // names this event even before the new scene loads.
        ES3.Save("eventName", DataSto.eventName);

        FadeImage.SetActive(true);
        float alpha = 0.0f;
        // Mirrors MStartScene, rising 10 per step and clamped at 255, so it also takes 26 steps
        // before the load. Every caller here passes Guild_Home as form.
        while(alpha < 255.0f)
        {
            alpha += 10.0f;
            if(alpha > 255.0f){alpha = 255.0f;}
            FadeImage.GetComponent<Image>().color = new Color(0.07843137f,0.07843137f,0.07843137f,(alpha/255.0f));
            yield return new WaitForSeconds (0.01f);
        }
        // A single-mode scene load replaces this scene, which ends this object and its coroutines.
        SceneManager.LoadScene (form);
    }
}
