/*
 * Runs the bar screen, where the player recruits guild members from three randomly generated
 * candidates and can refresh that list on a 30-minute countdown or earlier by paying mana. Start
 * loads each slot's saved JSON from ES3 and generates a candidate when a slot has a character
 * number but no job yet. It restores the countdown from PlayerPrefs, subtracting the wall-clock
 * time since it was last saved, and Update then ticks it down once per second. Buttons open
 * confirmation panels: hiring copies the candidate into guild data and empties its slot, and
 * refreshing charges mana and calls ChangeMember. OnApplicationPause and OnDestroy write the slots
 * and countdown back to storage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every lookup of a panel's children goes through GameObject.Find with absolute scene paths, so
/// renaming or moving any object under /Canvas breaks the matching method at runtime with a null
/// reference.
/// </summary>
public class BarController : MonoBehaviour
{
    /// <summary>
    /// One bar slot's candidate, stored as JSON under the keys BarCharaData1 to BarCharaData3. The
    /// same fields are copied into StrongestGuildClass.MemberData when the candidate is hired;
    /// price is the one field left out.
    /// </summary>
    [SerializeField]
    public class CharaData
    {
        /// <summary>
        /// A charaNo of 0 marks a slot whose candidate has been hired, and Start keeps that slot's
        /// node hidden. The value also selects the sprite "Member/charaNN", the name list by
        /// parity, and the job by range in NewMemberSet.
        /// </summary>
        [SerializeField]
        public int charaNo;//キャラ番号（キャラクター画像の番号―１）
        /// <summary>
        /// Rank is 0 only in data that has not been generated yet; NodeUpdate and BtnMemberNode
        /// show the "Others/NoneImage" sprite for it.
        /// </summary>
        public int rank;//レア度（１～４）
        public string name;//なまえ
        public int job;//職業（１～６）
        public int skill1;//スキル１
        public int skill2;//スキル２
        public int skill3;//スキル３
        /// <summary>
        /// What a level means depends on the skill ID, and GetSkillLevel chooses the range. For
        /// skills 1 to 4 it is a percentage bonus that BtnMemberNode adds to hp, atk, def or spd. A
        /// level is 0 whenever its skill slot is 0.
        /// </summary>
        public int sLv1;//スキル１効果値
        public int sLv2;//スキル２効果値
        public int sLv3;//スキル３効果値
        public int hp;//ステータス：体力
        public int atk;//ステータス：攻撃力
        public int def;//ステータス：防御力
        public int spd;//ステータス：速度
        /// <summary>
        /// Set from GetMemberPrice by rank and compared against DataSto.money both when the
        /// candidate is shown and when it is hired.
        /// </summary>
        public int price;//価格

        /// <summary>
        /// Produces an ungenerated candidate: a random character number and zeros everywhere else.
        /// Start and ChangeMember treat job == 0 as the sign that NewMemberSet still has to fill in
        /// the real data.
        /// </summary>
        public CharaData()
        {                       
            // Unity's integer Random.Range excludes the upper bound, so this gives 1 to 48, which
            // matches the six job bands of 8 numbers in NewMemberSet.
            charaNo = Random.Range(1, 49);
            rank = 0;                       
            name = string.Empty;                        
            job = 0;            
            skill1 = 0;            
            skill2 = 0;            
            skill3 = 0;            
            sLv1 = 0;            
            sLv2 = 0;            
            sLv3 = 0;           
            hp = 0;   
            atk = 0;    
            def = 0;    
            spd = 0;  
            price = 0;    
        }
    }

    /// <summary>
    /// The three candidate nodes under the list's Content object. Index i belongs to slot i + 1 and
    /// to the scene objects named CharaNode(i + 1).
    /// </summary>
    public GameObject[] NodeList;
    public GameObject ReloadPanel;
    public GameObject ConfPanel;
    public GameObject EndPanel;
    public GameObject ChangePanel;
    /// <summary>
    /// A prefab instantiated under the mana or money panel to show a change such as "-5" or
    /// "-1,000". Its AddTextCntroller receives the text.
    /// </summary>
    public GameObject PopAddText;
    public GameObject HelpPanel;
    /// <summary>
    /// Resolved in Awake; every other method reads language, money, mana, guild lists and name and
    /// skill lookups through it.
    /// </summary>
    DataStorage DataSto;
    //再読込制御
    float BarTime;
    /// <summary>
    /// BarTime counts down one second of frame time, and ReloadTime is the number of seconds left
    /// before a refresh is free. ReloadTime can be negative after a long absence because Start
    /// subtracts the elapsed time without clamping. BtnMemberReload treats any value at or below
    /// zero as free.
    /// </summary>
    float ReloadTime;
    //キャラクターリスト
    CharaData Chara1;
    CharaData Chara2;
    CharaData Chara3;
    //フラグや選択したもの
    int SelectNode;
    //再読込秒数表示
    Text ReTimeText;
    //消費魔石
    int CostMana;

    /// <summary>
    /// Runs before Start, so DataSto is already set when Start reads from it.
    /// </summary>
    private void Awake()
    {
        // Requires a scene object named exactly "DataStorage" that carries the DataStorage
        // component; if it is missing, the GetComponent call throws here.
        DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
        // The anchors make the scroll viewport stretch across its whole parent, whatever the scene
        // layout left in place.
        RectTransform ViewRect = GameObject.Find("/Canvas/MemberList/Scroll View/Viewport").GetComponent<RectTransform>();
        ViewRect.anchorMin = new Vector2(0, 0);
        ViewRect.anchorMax = new Vector2(1, 1);
    }

    /// <summary>
    /// The order is: layout, status texts, localized labels, volume, hidden popups, the one-time
    /// help, countdown restore, then the three slots. Slot loading must come after the nodes are
    /// hidden so that only slots holding a candidate are shown again.
    /// </summary>
    void Start()
    {
        // When AdsCancel is positive, the button panel is pinned to the bottom 11% of the canvas
        // and the member list starts at that same 0.11 line, so the two meet with no gap.
        if (DataSto.AdsCancel > 0)
        {
            RectTransform BtnRect = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
            BtnRect.anchorMin = new Vector2(0, 0);
            BtnRect.anchorMax = new Vector2(1, 0.11f);
            RectTransform MemberRect = GameObject.Find("/Canvas/MemberList").GetComponent<RectTransform>();
            MemberRect.anchorMin = new Vector2(0, 0.11f);
        }
        //---各パネルの初期化----------------------
        //ステータス
        Text MoneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
        Text FoodText = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();
        Text ManaText = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
        Text WaitText = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
        Text CostText = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();
        // "N0" adds group separators with no decimals, so 1234567 shows as 1,234,567. Food and
        // mana are printed without grouping.
        MoneyText.text = DataSto.money.ToString("N0");
        FoodText.text = DataSto.food.ToString();
        ManaText.text = DataSto.mana.ToString();
        // Shows DataSto.GetWaitMember() over the total guild size, for example "3 / 10".
        // BtnAddMemberYes rebuilds the same string after a hire.
        WaitText.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
        CostText.text = DataSto.GetQuestTotalFood().ToString();

        //場所
        Text PlaceText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
        Text Listtitle = GameObject.Find("/Canvas/MemberList/ListTitle").GetComponent<Text>();
        Text ReloadText = GameObject.Find("/Canvas/BtnReload/TitleText").GetComponent<Text>();
        // The two languages report capacity differently. Japanese shows the free rooms (Max_Member
        // minus the member count, for example 10 - 7 = 3), while English shows "count/max", for
        // example "Invite to guild(7/10)". BtnAddMemberYes repeats both formats.
        if (DataSto.language == "Japanese")
        {
            PlaceText.text = "酒場";
            Listtitle.text = "ギルドに勧誘する（空き部屋:" + (DataSto.Max_Member - DataSto.Guild_Member_ID.Count).ToString() + ")";
            ReloadText.text = "リスト更新";
        }
        else
        {
            PlaceText.text = "BAR";
            Listtitle.text = "Invite to guild(" + DataSto.Guild_Member_ID.Count.ToString() + "/" + DataSto.Max_Member.ToString() + ")";
            ReloadText.text = "Update List";
        }

        // The BGM on the main camera and this object's own AudioSource, which plays the effect
        // clip for refreshes and hires, both take the single stored volume.
        AudioSource BGM = GameObject.Find("/Main Camera").GetComponent<AudioSource>();
        BGM.volume = DataSto.sound_volume;
        AudioSource Se = this.GetComponent<AudioSource>();
        Se.volume = DataSto.sound_volume;
        //再読込までの時間
        ReTimeText = GameObject.Find("/Canvas/BtnReload/TimeText").GetComponent<Text>();
        // Left blank until the countdown code below writes "mm:ss".
        ReTimeText.text = string.Empty;
        //ポップアップ
        ReloadPanel.SetActive(false);
        ConfPanel.SetActive(false);
        EndPanel.SetActive(false);
        ChangePanel.SetActive(false);
        HelpPanel.SetActive(false);
        //ヘルプ
        if (DataSto.HelpFlg.IndexOf("[Bar]") >= 0)
        {
            // Removing the "[Bar]" token and saving HelpFlg at once means the help panel opens on
            // its own only on the first visit to this screen.
            DataSto.HelpFlg = DataSto.HelpFlg.Replace("[Bar]", string.Empty);
            ES3.Save<string>("HelpFlg", DataSto.HelpFlg);
            BtnHelpOpen();
        }
        //各キャラ情報の初期化
        NodeList[0].SetActive(false);
        NodeList[1].SetActive(false);
        NodeList[2].SetActive(false);
        //タイマーセット
        System.DateTime timenow = System.DateTime.Now;
        // The countdown is saved as two values: the moment of saving (DateTime.ToBinary as text
        // under "BarTime") and the remaining seconds at that moment (under "BarReloadTime").
        string ctimeStr = PlayerPrefs.GetString("BarTime", string.Empty);
        // On a first run there is no timestamp, so the current time is stored and the elapsed time
        // below comes out as 0. The 1800-second default for ReloadTime then applies in full.
        if (ctimeStr == string.Empty)
        {
            ctimeStr = timenow.ToBinary().ToString();
            PlayerPrefs.SetString("BarTime", ctimeStr);
        }
        // FromBinary reverses ToBinary, so the difference from now is the real time passed since
        // the last save. For example, a save at 600 s remaining followed by 250 s away gives 350
        // s.
        System.DateTime beftime = System.DateTime.FromBinary(System.Convert.ToInt64(ctimeStr));
        float passTime = (float)(timenow - beftime).TotalSeconds;

        // One full second has to pass before Update takes the first tick off ReloadTime.
        BarTime = 1f;
        // 1800 seconds is the 30-minute period; ChangeMember resets to the same value.
        ReloadTime = PlayerPrefs.GetFloat("BarReloadTime", 1800f);
        ReloadTime -= passTime;

        // Zero or negative remaining time shows "00:00", and BtnMemberReload then charges no mana.
        if (ReloadTime <= 0)
        {
            ReTimeText.text = "00:00";
        }
        else
        {
            // Splits whole seconds into minutes and seconds. For example, 350.6 is truncated to
            // 350, which gives 350 / 60 = 5 and 350 % 60 = 50, shown as "05:50".
            int time1 = (int)ReloadTime;
            int time2 = time1 / 60;
            int time3 = time1 % 60;
            ReTimeText.text = time2.ToString("00") + ":" + time3.ToString("00");
        }

        // Each slot follows the same three steps: load the saved JSON or make an ungenerated
        // CharaData, generate the candidate if it has a number but no job, then show it. Slots 2
        // and 3 below repeat this with their own key and node index.
        if (ES3.KeyExists("BarCharaData1"))
        {
            string jsonData = ES3.Load<string>("BarCharaData1");
            Chara1 = JsonUtility.FromJson<CharaData>(jsonData);
        }
        else
        {
            // With no saved data the constructor draws a random charaNo and leaves job at 0, so
            // the branch below generates a full candidate on first use.
            Chara1 = new CharaData();                       
        }
        // A charaNo of 0 is how BtnAddMemberYes marks a hired slot, so that node stays hidden
        // until the next refresh.
        if (Chara1.charaNo > 0)
        {
            NodeList[0].SetActive(true);
            // A job of 0 means the data was never generated. It is built from the existing charaNo
            // and saved at once, so the next load shows the same candidate.
            if (Chara1.job == 0)
            {
                Chara1 = NewMemberSet(Chara1.charaNo);
                string jsonData = JsonUtility.ToJson(Chara1);
                ES3.Save<string>("BarCharaData1", jsonData);
            }
            
            // The slot number is 1-based because NodeUpdate builds the "CharaNode" + node object
            // path from it.
            NodeUpdate(1, Chara1);
        }

        // Same steps as slot 1, using the key "BarCharaData2" and NodeList[1].
        if (ES3.KeyExists("BarCharaData2"))
        {
            string jsonData = ES3.Load<string>("BarCharaData2");
            Chara2 = JsonUtility.FromJson<CharaData>(jsonData);
        }
        else
        {
            Chara2 = new CharaData();
        }
        if (Chara2.charaNo > 0)
        {
            NodeList[1].SetActive(true);
            if (Chara2.job == 0)
            {
                Chara2 = NewMemberSet(Chara2.charaNo);
                string jsonData = JsonUtility.ToJson(Chara2);
                ES3.Save<string>("BarCharaData2", jsonData);
            }
            
            NodeUpdate(2, Chara2);
        }

        // Same steps as slot 1, using the key "BarCharaData3" and NodeList[2].
        if (ES3.KeyExists("BarCharaData3"))
        {
            string jsonData = ES3.Load<string>("BarCharaData3");
            Chara3 = JsonUtility.FromJson<CharaData>(jsonData);
        }
        else
        {
            Chara3 = new CharaData();
        }
        if (Chara3.charaNo > 0)
        {
            NodeList[2].SetActive(true);
            if (Chara3.job == 0)
            {
                Chara3 = NewMemberSet(Chara3.charaNo);
                string jsonData = JsonUtility.ToJson(Chara3);
                ES3.Save<string>("BarCharaData3", jsonData);
            }
            
            NodeUpdate(3, Chara3);
        }

        // BtnMemberReload sets the real cost each time the refresh dialog opens, before
        // BtnMemberYes reads it.
        CostMana = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Once ReloadTime reaches zero, nothing more happens each frame; the countdown stays at
        // "00:00" until ChangeMember resets it.
        if (ReloadTime > 0)
        {
            // Frame deltas are summed until a full second has passed, so the display changes once
            // per second whatever the frame rate.
            BarTime -= Time.deltaTime;
            if (BarTime <= 0)
            {
                // Resetting to exactly 1 drops whatever part of the frame went past zero, so over
                // many frames ReloadTime falls slightly slower than real time.
                BarTime = 1f;
                ReloadTime -= 1f;
                if (ReloadTime <= 0)
                {
                    ReTimeText.text = "00:00";
                }
                else
                {
                    int time1 = (int)ReloadTime;
                    int time2 = time1 / 60;
                    int time3 = time1 % 60;
                    ReTimeText.text = time2.ToString("00") + ":" + time3.ToString("00");
                }
            }
        }

    }

    /// <summary>
    /// Saves the same data as OnDestroy, but when the app is suspended rather than when the object
    /// is destroyed. Resuming does not run Start again, so the countdown carries on from the value
    /// kept in memory.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus) // ゲーム一時停止
        {
            string jsonData;
            //各キャラの情報を保存しておく
            jsonData = JsonUtility.ToJson(Chara1);
            ES3.Save<string>("BarCharaData1", jsonData);
            jsonData = JsonUtility.ToJson(Chara2);
            ES3.Save<string>("BarCharaData2", jsonData);
            jsonData = JsonUtility.ToJson(Chara3);
            ES3.Save<string>("BarCharaData3", jsonData);
            //再読込のタイマーを保存しておく
            string timeStr;
            // The moment is saved together with the remaining seconds so that the next Start can
            // take off the time that passes while the game is not running.
            timeStr = System.DateTime.Now.ToBinary().ToString();
            PlayerPrefs.SetString("BarTime", timeStr);
            PlayerPrefs.SetFloat("BarReloadTime", ReloadTime);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Persists all three slots, including emptied ones whose charaNo is 0, along with the
    /// countdown, so that the next visit to the bar restores the same list and timer.
    /// </summary>
    void OnDestroy()
    {
        string jsonData;
        //各キャラの情報を保存しておく
        jsonData = JsonUtility.ToJson(Chara1);
        ES3.Save<string>("BarCharaData1", jsonData);
        jsonData = JsonUtility.ToJson(Chara2);
        ES3.Save<string>("BarCharaData2", jsonData);
        jsonData = JsonUtility.ToJson(Chara3);
        ES3.Save<string>("BarCharaData3", jsonData);
        //再読込のタイマーを保存しておく
        string timeStr;
        timeStr = System.DateTime.Now.ToBinary().ToString();
        PlayerPrefs.SetString("BarTime", timeStr);
        PlayerPrefs.SetFloat("BarReloadTime", ReloadTime);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Opens the refresh dialog and works out the mana price that BtnMemberYes will later charge.
    /// The dialog has two layouts: with a cost panel when mana is needed, and with a plainer
    /// message when the refresh is free.
    /// </summary>
    public void BtnMemberReload()
    {
        ReloadPanel.SetActive(true);
        Text Title = GameObject.Find("/Canvas/ReloadPanel/Window/MsgTitle").GetComponent<Text>();
        Text MsgText = GameObject.Find("/Canvas/ReloadPanel/Window/MsgText").GetComponent<Text>();
        Text YesBtn = GameObject.Find("/Canvas/ReloadPanel/Window/BtnYES/Text").GetComponent<Text>();
        Text NoBtn = GameObject.Find("/Canvas/ReloadPanel/Window/BtnNo/Text").GetComponent<Text>();
        //費用表示
        GameObject CostTextObj = ReloadPanel.transform.Find("Window/CostPanel").gameObject;
        // One mana per started 5-minute block of the remaining time. For example, 1234 s gives
        // 1234 / 300 = 4 with remainder 34, so 5 mana; 300 s gives exactly 1. A negative
        // ReloadTime gives a CostMana of zero or less, and the free layout is used.
        int time = (int)ReloadTime;
        CostMana = time / 300;
        if ((time % 300) > 0)
        {
            CostMana += 1;
        }
        // The cost panel is shown only when CostMana is positive; otherwise it is hidden and the
        // "free" message is shown.
        if (CostMana > 0)
        {
            CostTextObj.SetActive(true);
            Text CostTitle = GameObject.Find("/Canvas/ReloadPanel/Window/CostPanel/itemTitle").GetComponent<Text>();
            Text CostText = GameObject.Find("/Canvas/ReloadPanel/Window/CostPanel/itemText").GetComponent<Text>();
            if (DataSto.language == "Japanese")
            {
                Title.text = "- 酒場リスト更新 -";
                MsgText.text = "魔石を消費して\n酒場に新しい人を募集しますか？";
                YesBtn.text = "更新する";
                NoBtn.text = "しない";
                CostTitle.text = "必要な物：";
            }
            else
            {
                Title.text = "- Bar list updated -";
                MsgText.text = "Would you like to consume\nmanastones and update the list?";
                YesBtn.text = "Update";
                NoBtn.text = "No";
                CostTitle.text = "Necessary : ";
            }
            CostText.text = CostMana.ToString();
            // Red marks a cost the player cannot pay right now; BtnMemberYes does nothing in that
            // case.
            if (CostMana > DataSto.mana)
            {
                CostText.color = new Color(1, 0, 0, 1);
            }
            else
            {
                CostText.color = new Color(1, 1, 1, 1);
            }
        }
        else
        {
            // Reached when the countdown has expired, so CostMana is zero or negative.
            CostTextObj.SetActive(false);
            if (DataSto.language == "Japanese")
            {
                Title.text = "- 酒場リスト更新 -";
                MsgText.text = "酒場に新しい人を募集しますか？";
                YesBtn.text = "更新する";
                NoBtn.text = "しない";
            }
            else
            {
                Title.text = "- Bar list updated -";
                MsgText.text = "Do you want to update\nthe member list of the bar?";
                YesBtn.text = "Update";
                NoBtn.text = "No";
            }
        }
    }

    /// <summary>
    /// Confirms a refresh. It depends on CostMana as left by the last BtnMemberReload, so the
    /// dialog has to have been opened first.
    /// </summary>
    public void BtnMemberYes()
    {
        //魔石が足りているか確認
        if (CostMana <= DataSto.mana)
        {
            // When CostMana is more than the stored mana, the whole body is skipped: the dialog
            // stays open and nothing is charged. A CostMana of zero or less always passes this
            // check.
            ReloadPanel.SetActive(false);
            //正常時の処理---------------------------------
            //魔石の残数を減らす
            if (CostMana > 0)
            {
                // Mana is saved straight away instead of waiting for OnDestroy, so the payment is
                // stored even if the app stops before the scene ends.
                DataSto.mana -= CostMana;
                ES3.Save<int>("mana", DataSto.mana);
                Text ManaText = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
                ManaText.text = DataSto.mana.ToString();
                RectTransform ManaRect = GameObject.Find("/Canvas/StatePanel/ManaPanel").GetComponent<RectTransform>();
                // The popup is created at this object's position and then moved under the mana
                // panel.
                GameObject popup = Instantiate(PopAddText, this.transform.position, this.transform.rotation);
                // Passing false keeps the prefab's local position and scale relative to the new
                // parent instead of its world placement.
                popup.transform.SetParent(ManaRect.transform, false);
                AddTextCntroller textcon = popup.GetComponent<AddTextCntroller>();
                textcon.AddPoint = "-" + CostMana.ToString();        
            }
            
            //メンバーを作り直す
            ChangeMember();
        }
    }

    /// <summary>
    /// Closes the dialog without a refresh; CostMana keeps its value, and the next BtnMemberReload
    /// overwrites it.
    /// </summary>
    public void BtnMemberNo()
    {
        ReloadPanel.SetActive(false);
    }

    /// <summary>
    /// Fills the hire-confirmation window with the candidate in slot ind (1 to 3) and remembers
    /// that slot for BtnAddMemberYes. The texts, rank icon, job equipment icons, stat lines with
    /// skill bonuses, and price colour are all rebuilt each time the window opens.
    /// </summary>
    public void BtnMemberNode(int ind)
    {
        ConfPanel.SetActive(true);

        Image CharaImage = GameObject.Find("/Canvas/ConfPanel/CharaImage").GetComponent<Image>();
        Text Title = GameObject.Find("/Canvas/ConfPanel/Window/MsgTitle").GetComponent<Text>();
        Text Name = GameObject.Find("/Canvas/ConfPanel/Window/Name").GetComponent<Text>();
        Image ImRank = GameObject.Find("/Canvas/ConfPanel/Window/Rank").GetComponent<Image>();
        Text Job = GameObject.Find("/Canvas/ConfPanel/Window/Job").GetComponent<Text>();
        Image imWeapon = GameObject.Find("/Canvas/ConfPanel/Window/Equip1").GetComponent<Image>();
        Image imArmor = GameObject.Find("/Canvas/ConfPanel/Window/Equip2").GetComponent<Image>();
        Text Hp = GameObject.Find("/Canvas/ConfPanel/Window/Hp").GetComponent<Text>();
        Text Atk = GameObject.Find("/Canvas/ConfPanel/Window/Atk").GetComponent<Text>();
        Text Spd = GameObject.Find("/Canvas/ConfPanel/Window/Spd").GetComponent<Text>();
        Text Def = GameObject.Find("/Canvas/ConfPanel/Window/Def").GetComponent<Text>();
        Text JobSkill = GameObject.Find("/Canvas/ConfPanel/Window/JobSkill").GetComponent<Text>();
        Text JobSkillText = GameObject.Find("/Canvas/ConfPanel/Window/JobSkillText").GetComponent<Text>();
        Text Skill1 = GameObject.Find("/Canvas/ConfPanel/Window/Skill1").GetComponent<Text>();
        Text Skill1Text = GameObject.Find("/Canvas/ConfPanel/Window/Skill1Text").GetComponent<Text>();
        Text Skill2 = GameObject.Find("/Canvas/ConfPanel/Window/Skill2").GetComponent<Text>();
        Text Skill2Text = GameObject.Find("/Canvas/ConfPanel/Window/Skill2Text").GetComponent<Text>();
        Text Skill3 = GameObject.Find("/Canvas/ConfPanel/Window/Skill3").GetComponent<Text>();
        Text Skill3Text = GameObject.Find("/Canvas/ConfPanel/Window/Skill3Text").GetComponent<Text>();
        Text YesBtn = GameObject.Find("/Canvas/ConfPanel/Window/BtnYES/Text").GetComponent<Text>();
        Text Price = GameObject.Find("/Canvas/ConfPanel/Window/BtnYES/Price").GetComponent<Text>();
        Text NoBtn = GameObject.Find("/Canvas/ConfPanel/Window/BtnNo/Text").GetComponent<Text>();

        // BtnAddMemberYes reads this value, so the hire acts on the candidate shown here even if
        // the list changes in between.
        SelectNode = ind;

        //キャラの特定
        CharaData chara;
        // Any slot number outside 2 and 3 falls back to Chara1 here.
        switch (SelectNode)
        {
            case 2:
                chara = Chara2;
                break;
            case 3:
                chara = Chara3;
                break;
            case 1:
            default:
                chara = Chara1;
                break;
        }

        //ランク
        if (chara.rank > 0)
        {
            // Ranks 1 to 4 map to "Icon/rank1" to "Icon/rank4"; rank 0 shows the empty placeholder
            // sprite.
            ImRank.sprite = Resources.Load<Sprite>("Icon/rank" + chara.rank.ToString());
        }
        else
        {
            ImRank.sprite = Resources.Load<Sprite>("Others/NoneImage");
        }
        //キャラ画像
        CharaImage.sprite = Resources.Load<Sprite>("Member/chara" + chara.charaNo.ToString("00"));

        // Jobs come in pairs that share an armor icon (1–2, 3–4, 5–6), while each job has its own
        // weapon. A job outside 1 to 6 leaves both images with whatever sprite they had before.
        switch (chara.job)
        {
            case 1:     //Fighter
                imWeapon.sprite = Resources.Load<Sprite>("Icon/weapon1");
                imArmor.sprite = Resources.Load<Sprite>("Icon/armor1");
                break;
            case 2:     //Knight
                imWeapon.sprite = Resources.Load<Sprite>("Icon/weapon2");
                imArmor.sprite = Resources.Load<Sprite>("Icon/armor1");
                break;
            case 3:     //Thief
                imWeapon.sprite = Resources.Load<Sprite>("Icon/weapon3");
                imArmor.sprite = Resources.Load<Sprite>("Icon/armor2");
                break;
            case 4:     //Archer
                imWeapon.sprite = Resources.Load<Sprite>("Icon/weapon4");
                imArmor.sprite = Resources.Load<Sprite>("Icon/armor2");
                break;
            case 5:         //Mage
                imWeapon.sprite = Resources.Load<Sprite>("Icon/weapon5");
                imArmor.sprite = Resources.Load<Sprite>("Icon/armor3");
                break;
            case 6:     //Priest
                imWeapon.sprite = Resources.Load<Sprite>("Icon/weapon6");
                imArmor.sprite = Resources.Load<Sprite>("Icon/armor3");
                break;
        }

        // Both language branches pass the skill level to GetSkillName, so the level can appear in
        // the name, and they pass only the ID to GetSkillText for the description.
        if (DataSto.language == "Japanese")
        {
            Title.text = "- 仲間にする -";
            Name.text = "名前：" + chara.name;
            Job.text = "職業：" + DataSto.GetJobName(chara.job);
            Hp.text = "HP：";
            Atk.text = "攻撃力：";
            Def.text = "守備力：";
            Spd.text = "速度：";
            JobSkill.text = "必殺技：" + DataSto.GetJobSkillName(chara.job);
            JobSkillText.text = DataSto.GetJobSkillText(chara.job); ;
            Skill1.text = "スキル１：" + DataSto.GetSkillName(chara.skill1, chara.sLv1);
            Skill1Text.text = DataSto.GetSkillText(chara.skill1);
            Skill2.text = "スキル２：" + DataSto.GetSkillName(chara.skill2, chara.sLv2);
            Skill2Text.text = DataSto.GetSkillText(chara.skill2);
            Skill3.text = "スキル３：" + DataSto.GetSkillName(chara.skill3, chara.sLv3);
            Skill3Text.text = DataSto.GetSkillText(chara.skill3);
            YesBtn.text = "仲間にする";
            NoBtn.text = "しない";
        }
        else
        {
            Title.text = "- Add to guild -";
            Name.text = "Name : " + chara.name;
            Job.text = "Job : " + DataSto.GetJobName(chara.job);
            Hp.text = "HP : ";
            Atk.text = "ATK : ";
            Def.text = "DEF : ";
            Spd.text = "SPD : ";
            JobSkill.text = "Special move : " + DataSto.GetJobSkillName(chara.job);
            JobSkillText.text = DataSto.GetJobSkillText(chara.job); ;
            Skill1.text = "Skill[1] : " + DataSto.GetSkillName(chara.skill1, chara.sLv1);
            Skill1Text.text = DataSto.GetSkillText(chara.skill1);
            Skill2.text = "Skill[2] : " + DataSto.GetSkillName(chara.skill2, chara.sLv2);
            Skill2Text.text = DataSto.GetSkillText(chara.skill2);
            Skill3.text = "Skill[3] : " + DataSto.GetSkillName(chara.skill3, chara.sLv3);
            Skill3Text.text = DataSto.GetSkillText(chara.skill3);
            YesBtn.text = "Add";
            NoBtn.text = "Cancel";
        }

        //ステータス
        float[] skillPlus = new float[4] { 0, 0, 0, 0 };
        //--技の効果が１００の場合１００％＋ステータスを倍にすルルーシュの王の力みたいなことになる
        //--そのためパーセンテージとして処理してから取り扱う       
        for(int i = 0; i < 4; i++)
        {
            // Skill IDs 1 to 4 are the stat bonuses: index 0 is hp, 1 atk, 2 def and 3 spd. The
            // level is divided by 100 to turn it into a fraction, so a level of 25 becomes 0.25.
            // If more than one slot held the same ID, the later slot would win, although GetSkill
            // never hands out duplicates.
            if (chara.skill1 == i + 1) { skillPlus[i] = chara.sLv1 / 100f; }
            if (chara.skill2 == i + 1) { skillPlus[i] = chara.sLv2 / 100f; }
            if (chara.skill3 == i + 1) { skillPlus[i] = chara.sLv3 / 100f; }
        }
        // The bonus is truncated to an integer and added to the base stat; for example, hp 30 with
        // 0.25 gives 30 + (int)7.5 = 37. A boosted stat is drawn in cyan and an unboosted one in
        // white. The lines for atk, def and spd below work the same way.
        if (skillPlus[0] > 0) { Hp.text += (chara.hp + (int)(chara.hp * skillPlus[0])).ToString(); Hp.color = new Color(0f, 1f, 1f, 1f); } else { Hp.text += chara.hp.ToString(); Hp.color = new Color(1f, 1f, 1f, 1f); }
        if (skillPlus[1] > 0) { Atk.text += (chara.atk + (int)(chara.atk * skillPlus[1])).ToString(); Atk.color = new Color(0f, 1f, 1f, 1f); } else { Atk.text += chara.atk.ToString(); Atk.color = new Color(1f, 1f, 1f, 1f); }
        if (skillPlus[2] > 0) { Def.text += (chara.def + (int)(chara.def * skillPlus[2])).ToString(); Def.color = new Color(0f, 1f, 1f, 1f); } else { Def.text += chara.def.ToString(); Def.color = new Color(1f, 1f, 1f, 1f); }
        if (skillPlus[3] > 0) { Spd.text += (chara.spd + (int)(chara.spd * skillPlus[3])).ToString(); Spd.color = new Color(0f, 1f, 1f, 1f); } else { Spd.text += chara.spd.ToString(); Spd.color = new Color(1f, 1f, 1f, 1f); }

        //--料金
        Price.text = chara.price.ToString();
        // The price turns red when the player cannot afford it, and BtnAddMemberYes then refuses
        // the hire without any message.
        if (DataSto.money < chara.price)
        {
            Price.color = new Color(1, 0, 0, 1);
        }
        else
        {
            // The dark gray is the normal price colour on the Yes button.
            Price.color = new Color(0.19607843f, 0.19607843f, 0.19607843f, 1);
        }
    }

    /// <summary>
    /// Hires the candidate in SelectNode, which must be 1 to 3 because it indexes NodeList and
    /// builds the save key. If money is short, the method only closes the confirmation window. If
    /// the guild is full, it shows a notice. Otherwise it adds the member, charges the price, and
    /// empties the slot.
    /// </summary>
    public void BtnAddMemberYes()
    {
        //キャラの特定
        CharaData chara;
        // This picks the slot the same way BtnMemberNode does, so the candidate charged is the one
        // that was shown.
        switch (SelectNode)
        {
            case 2:
                chara = Chara2;
                break;
            case 3:
                chara = Chara3;
                break;
            case 1:
            default:
                chara = Chara1;
                break;
        }
        //所持金と価格の確認
        if (DataSto.money >= chara.price)
        {
            //ギルドの椅子数チェック
            if (DataSto.Guild_Member_State.Count < DataSto.Max_Member)
            {
                //椅子が空いている場合はギルドにメンバーをセット
                int add = 0;
                // The new member ID is one more than the largest existing ID, so IDs never clash
                // even when there are gaps. For example, [1, 2, 5] gives 6, and an empty list
                // gives 1.
                for (int i = 0; i < DataSto.Guild_Member_ID.Count; i++)
                {
                    if (DataSto.Guild_Member_ID[i] > add)
                    {
                        add = DataSto.Guild_Member_ID[i];
                    }
                }
                add++;
                // The ID list and the state list grow together, one entry each, and the new member
                // starts with state 0.
                DataSto.Guild_Member_ID.Add(add);
                DataSto.Guild_Member_State.Add(0);
                // Both lists are saved at once, so they stay in step with the MemberData entry
                // written below.
                ES3.Save<List<int>>("Guild_Member_ID", DataSto.Guild_Member_ID);
                ES3.Save<List<int>>("Guild_Member_State", DataSto.Guild_Member_State);
                // The hired member's stats are the candidate's base values; the skill bonuses
                // shown in the window are not applied here.
                StrongestGuildClass.MemberData MemChara = new StrongestGuildClass.MemberData
                {
                    charaNo = chara.charaNo,
                    name = chara.name,
                    rank = chara.rank,
                    job = chara.job,
                    skill1 = chara.skill1,
                    skill2 = chara.skill2,
                    skill3 = chara.skill3,
                    sLv1 = chara.sLv1,
                    sLv2 = chara.sLv2,
                    sLv3 = chara.sLv3,
                    hp = chara.hp,
                    atk = chara.atk,
                    def = chara.def,
                    spd = chara.spd
                };
                // Each member's data is stored under its own key, "MemberData" plus the ID; with
                // the ID 6 from the example above, that is "MemberData6".
                string jsonData = JsonUtility.ToJson(MemChara);
                ES3.Save<string>("MemberData" + add.ToString(), jsonData);
                //クエスト画面に行ったとき名前表示したいのでクエスト画面側でGet処理
                //所持金から費用を減らしてボーナスなどの加算
                DataSto.money -= chara.price;
                ES3.Save<int>("money", DataSto.money);
                RectTransform MoneyRect = GameObject.Find("/Canvas/StatePanel/MoneyPanel").GetComponent<RectTransform>();
                // This shows the same popup as the mana charge, here with the price formatted with
                // group separators, such as "-10,000".
                GameObject popup = Instantiate(PopAddText, this.transform.position, this.transform.rotation);
                popup.transform.SetParent(MoneyRect.transform, false);
                AddTextCntroller textcon = popup.GetComponent<AddTextCntroller>();
                textcon.AddPoint = "-" + chara.price.ToString("N0");
                //所持金表示を減額
                Text MoneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
                Text WaitText = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
                MoneyText.text = DataSto.money.ToString("N0");
                // The guild total in the waiting counter has just grown by one, so the counter is
                // rebuilt.
                WaitText.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();                
                //完了しました表示
                EndPanel.SetActive(true);
                //ギルド加入の人数カウント
                Text Listtitle = GameObject.Find("/Canvas/MemberList/ListTitle").GetComponent<Text>();
                Image CharaImage = GameObject.Find("/Canvas/EndPanel/CharaImage").GetComponent<Image>();
                Text EndTitle = GameObject.Find("/Canvas/EndPanel/Window/Text").GetComponent<Text>();
                // The completion panel shows the same sprite as the list node and the confirmation
                // window.
                CharaImage.sprite = Resources.Load<Sprite>("Member/chara" + chara.charaNo.ToString("00"));
                if (DataSto.language == "Japanese")
                {
                    Listtitle.text = "ギルドに勧誘する（空き部屋:" + (DataSto.Max_Member - DataSto.Guild_Member_ID.Count).ToString() +"）";
                    EndTitle.text = chara.name + "が\n仲間になりました。";
                }
                else
                {
                    Listtitle.text = "Invite to guild(" + DataSto.Guild_Member_ID.Count.ToString() + "/" + DataSto.Max_Member.ToString() + ")";
                    EndTitle.text = chara.name + "\nbecame a fellow.";
                }
                //リストから空白にする
                NodeList[SelectNode - 1].SetActive(false);
                // Setting charaNo to 0 is what marks the slot as empty; Start hides slots in this
                // state. Saving the slot straight away keeps a hired candidate from coming back
                // after a crash.
                chara.charaNo = 0;
                jsonData = JsonUtility.ToJson(chara);
                ES3.Save<string>("BarCharaData" + SelectNode.ToString(), jsonData);
                //効果音
                AudioSource se = this.GetComponent<AudioSource>();
                // This plays the effect clip once on top of any sound already playing from this
                // AudioSource.
                se.PlayOneShot(se.clip);
            }
            else
            {
                // The ChangePanel that reports refreshes is reused here for the guild-full notice.
                ChangePanel.SetActive(true);
                Text ChangeText = GameObject.Find("/Canvas/ChangePanel/Window/Text").GetComponent<Text>();
                if (DataSto.language == "Japanese")
                {
                    ChangeText.text = "ギルドメンバーが\nいっぱいです。";
                }
                else
                {
                    ChangeText.text = "The guild\nis full.";
                }
            }
        }
        // The window closes on every path, including when money is short and no message is shown.
        ConfPanel.SetActive(false);
    }

    public void BtnAddMemberNo()
    {
        ConfPanel.SetActive(false);
    }

    public void BtnEndPanel()
    {
        EndPanel.SetActive(false);
    }

    /// <summary>
    /// Replaces all three candidates, including slots emptied by hires, with newly generated ones
    /// and saves each right away. It then resets the countdown to 30 minutes and shows a notice.
    /// The three draws are independent, so the same character number can appear in more than one
    /// slot.
    /// </summary>
    void ChangeMember()
    {
        // Each node is re-shown because earlier hires may have hidden it.
        NodeList[0].SetActive(true);
        Chara1 = new CharaData();
        // The constructor supplies a new random charaNo, which NewMemberSet then builds on.
        Chara1 = NewMemberSet(Chara1.charaNo);
        string jsonData = JsonUtility.ToJson(Chara1);
        ES3.Save<string>("BarCharaData1", jsonData);
        NodeUpdate(1, Chara1);
        NodeList[1].SetActive(true);
        Chara2 = new CharaData();
        Chara2 = NewMemberSet(Chara2.charaNo);
        jsonData = JsonUtility.ToJson(Chara2);
        ES3.Save<string>("BarCharaData2", jsonData);
        NodeUpdate(2, Chara2);
        NodeList[2].SetActive(true);
        Chara3 = new CharaData();
        Chara3 = NewMemberSet(Chara3.charaNo);
        jsonData = JsonUtility.ToJson(Chara3);
        ES3.Save<string>("BarCharaData3", jsonData);
        NodeUpdate(3, Chara3);
        //キャラ更新後のタイマーセット
        System.DateTime timenow = System.DateTime.Now;
        // The timestamp written here goes under "CharaReload"; the keys that Start reads
        // ("BarTime" and "BarReloadTime") are written later, in OnApplicationPause or OnDestroy.
        string ctimeStr = timenow.ToBinary().ToString();
        PlayerPrefs.SetString("CharaReload", ctimeStr);
        // 1800 s is shown as "30:00", and Update counts down from this value on the next frame.
        ReloadTime = 1800;
        ReTimeText.text = "30:00";
        AudioSource se = this.GetComponent<AudioSource>();
        se.PlayOneShot(se.clip);
        //メッセージ表示
        ChangePanel.SetActive(true);
        // The message replaces whatever text the panel held from an earlier notice.
        Text ChangeText = GameObject.Find("/Canvas/ChangePanel/Window/Text").GetComponent<Text>();
        if (DataSto.language == "Japanese")
        {
            ChangeText.text = "酒場にいるメンバーが\n更新されました。";
        }
        else
        {
            ChangeText.text = "The members in the BAR\nare updated.";
        }
    }

    public void BtnChangePanel()
    {
        ChangePanel.SetActive(false);
    }
    //ヘルプ
    public void BtnHelpOpen()
    {
        // Called from a button, and also from Start on the first visit. The panel's text is
        // rebuilt on each call so that it follows the current language.
        HelpPanel.SetActive(true);

        Text Title = GameObject.Find("/Canvas/HelpPanel/Window/MsgTitle").GetComponent<Text>();
        Text Info = GameObject.Find("/Canvas/HelpPanel/Window/InfoText/Text").GetComponent<Text>();

        if (DataSto.language == "Japanese")
        {
            Title.text = "- ヘルプ -";
            Info.text = "酒場画面ではギルドメンバーを仲間にする事ができます。\n";
            Info.text += "リスト更新ボタンを押すとメンバーリストが更新されます。\n";
            Info.text += "一定時間待つか魔石を消費する事でリスト更新ボタンが再度押せるようになります。";
        }
        else
        {
            Title.text = "- Help -";
            Info.text = "On the BAR screen you can add guild members.\n";
            Info.text += "Press the List Update button to update the member list.\n";
            Info.text += "You can press the update list button by waiting for a fixed time or consuming manastones.";

        }
    }

    /// <summary>
    /// Only hides the panel; the HelpFlg token was already cleared in Start, so the panel does not
    /// reopen by itself.
    /// </summary>
    public void BtnHelpClose()
    {
        HelpPanel.SetActive(false);
    }

    //ノードの画面更新
    void NodeUpdate(int node, CharaData chara)
    {
        // Draws one candidate into the node whose scene name is "CharaNode" + node; node is
        // 1-based to match NodeList index + 1. The image, rank and equipment sprites follow the
        // same rules as in BtnMemberNode, but the list node shows no stats or price.
        Image CharaImage = GameObject.Find("/Canvas/MemberList/Scroll View/Viewport/Content/CharaNode" + node.ToString() + "/CharaMask/CharaImage").GetComponent<Image>();
        Text NameText = GameObject.Find("/Canvas/MemberList/Scroll View/Viewport/Content/CharaNode" + node.ToString() + "/Name").GetComponent<Text>();
        Image RankImage = GameObject.Find("/Canvas/MemberList/Scroll View/Viewport/Content/CharaNode" + node.ToString() + "/Rank").GetComponent<Image>();
        Text JobText = GameObject.Find("/Canvas/MemberList/Scroll View/Viewport/Content/CharaNode" + node.ToString() + "/Job").GetComponent<Text>();
        Text Skill1 = GameObject.Find("/Canvas/MemberList/Scroll View/Viewport/Content/CharaNode" + node.ToString() + "/Skill1").GetComponent<Text>();
        Text Skill2 = GameObject.Find("/Canvas/MemberList/Scroll View/Viewport/Content/CharaNode" + node.ToString() + "/Skill2").GetComponent<Text>();
        Text Skill3 = GameObject.Find("/Canvas/MemberList/Scroll View/Viewport/Content/CharaNode" + node.ToString() + "/Skill3").GetComponent<Text>();
        Image Weapon = GameObject.Find("/Canvas/MemberList/Scroll View/Viewport/Content/CharaNode" + node.ToString() + "/Equip1").GetComponent<Image>();
        Image Armor = GameObject.Find("/Canvas/MemberList/Scroll View/Viewport/Content/CharaNode" + node.ToString() + "/Equip2").GetComponent<Image>();

        //キャラ画像
        CharaImage.sprite = Resources.Load<Sprite>("Member/chara" + chara.charaNo.ToString("00"));
        // Labels are rebuilt from the current language, while the name itself was fixed in the
        // language in use when the candidate was generated.
        if (DataSto.language == "Japanese")
        {
            NameText.text = "名前：" + chara.name;
            JobText.text = "職業：" + DataSto.GetJobName(chara.job);
            Skill1.text = "スキル１：" + DataSto.GetSkillName(chara.skill1, chara.sLv1);
            Skill2.text = "スキル２：" + DataSto.GetSkillName(chara.skill2, chara.sLv2);
            Skill3.text = "スキル３：" + DataSto.GetSkillName(chara.skill3, chara.sLv3);
        }
        else
        {
            NameText.text = "Name : " + chara.name;
            JobText.text = "Job : " + DataSto.GetJobName(chara.job);
            Skill1.text = "Skill[1] : " + DataSto.GetSkillName(chara.skill1, chara.sLv1);
            Skill2.text = "Skill[2] : " + DataSto.GetSkillName(chara.skill2, chara.sLv2);
            Skill3.text = "Skill[3] : " + DataSto.GetSkillName(chara.skill3, chara.sLv3);
        }
        
        //ランク
        if (chara.rank > 0)
        {
            // Rank 0 shows the empty placeholder sprite, as in BtnMemberNode.
            RankImage.sprite = Resources.Load<Sprite>("Icon/rank" + chara.rank.ToString());
        }
        else
        {
            RankImage.sprite = Resources.Load<Sprite>("Others/NoneImage");
        }
        
        // A job outside 1 to 6 leaves the node's equipment images unchanged.
        switch (chara.job)
        {
            case 1:     //Fighter
                Weapon.sprite = Resources.Load<Sprite>("Icon/weapon1");
                Armor.sprite = Resources.Load<Sprite>("Icon/armor1");
                break;
            case 2:     //Knight
                Weapon.sprite = Resources.Load<Sprite>("Icon/weapon2");
                Armor.sprite = Resources.Load<Sprite>("Icon/armor1");
                break;
            case 3:     //Thief
                Weapon.sprite = Resources.Load<Sprite>("Icon/weapon3");
                Armor.sprite = Resources.Load<Sprite>("Icon/armor2");
                break;
            case 4:     //Archer
                Weapon.sprite = Resources.Load<Sprite>("Icon/weapon4");
                Armor.sprite = Resources.Load<Sprite>("Icon/armor2");
                break;
            case 5:         //Mage
                Weapon.sprite = Resources.Load<Sprite>("Icon/weapon5");
                Armor.sprite = Resources.Load<Sprite>("Icon/armor3");
                break;
            case 6:     //Priest
                Weapon.sprite = Resources.Load<Sprite>("Icon/weapon6");
                Armor.sprite = Resources.Load<Sprite>("Icon/armor3");
                break;
        }
    }

    //メンバーの新規作成
    CharaData NewMemberSet(int charaNo)
    {
        // Builds a full candidate for the given character number. The job comes from blocks of 8:
        // 1–8 is job 1, 9–16 job 2, 17–24 job 3, 25–32 job 4, 33–40 job 5, and anything higher job
        // 6. The name comes from GetCharaName, the rank, skills and price are rolled here, and the
        // base stats come from job-specific ranges.
        CharaData newSet = new CharaData
        {
            charaNo = charaNo,
            name = GetCharaName(charaNo)
        };
        //--職業
        if (charaNo < 9) { newSet.job = 1; } else if (charaNo < 17) { newSet.job = 2; } else if (charaNo < 25) { newSet.job = 3; } else if (charaNo < 33) { newSet.job = 4; } else if (charaNo < 41) { newSet.job = 5; } else { newSet.job = 6; }
        //--スキル     
        int rank = 1;
        // One roll out of 1000 sets the rank.
        int rand = Random.Range(0, 1000);
        // Rolls 0–9 give rank 4 (1%), 10–149 rank 3 (14%), 150–409 rank 2 (26%) and the rest rank
        // 1 (59%).
        if (rand < 10) { rank = 4; } else if (rand < 150) { rank = 3; } else if (rand < 410) { rank = 2; }else { rank = 1; }
        //---ここからスキルセットー----------------------
        int skill1 = 0;
        int skill2 = 0;
        int skill3 = 0;

        // The rank decides how many skill slots can be filled: slot 1 always, slot 2 from rank 2
        // upward, and slot 3 from rank 3 upward. The rank's own top slot is left empty 15% of the
        // time, and rank 4 rolls all three with no skip.
        bool rollSkill = true;
        // For rank 1, GetSkill adds its own 50% chance of no skill, so a rank-1 candidate gets a
        // skill 0.85 × 0.5 = 42.5% of the time.
        if (rank == 1) { rand = Random.Range(0, 100); if (rand < 15) { rollSkill = false; } }
        if (rollSkill) { skill1 = GetSkill(rank, skill1, skill2, skill3); }
        rollSkill = true;
        if (rank == 2) { rand = Random.Range(0, 100); if (rand < 15) { rollSkill = false; } }
        // The slots already filled are passed to GetSkill so it avoids repeating a skill; empty
        // slots pass 0, which GetSkill never returns.
        if (rollSkill && rank > 1) { skill2 = GetSkill(rank, skill1, skill2, skill3); }
        rollSkill = true;
        if (rank == 3) { rand = Random.Range(0, 100); if (rand < 15) { rollSkill = false; } }
        if (rollSkill && rank > 2) { skill3 = GetSkill(rank, skill1, skill2, skill3); }        
        //---ここまでセット-------------------------------
        newSet.rank = rank;
        // When a slot stays empty it keeps 0, and GetSkillLevel then gives 0 for it.
        newSet.skill1 = skill1;
        newSet.skill2 = skill2;
        newSet.skill3 = skill3;
        // Each level is rolled separately, in a range that depends on which skill the slot holds.
        newSet.sLv1 = GetSkillLevel(skill1);
        newSet.sLv2 = GetSkillLevel(skill2);
        newSet.sLv3 = GetSkillLevel(skill3);
        // The price depends only on the rank, not on the skills or stats that were rolled.
        newSet.price = GetMemberPrice(rank);
        // The base stats come from job-specific ranges, and Unity's integer Random.Range leaves
        // out the upper bound, so for example job 1 gets hp 26–31 and atk 12–16. An unknown job
        // would leave every stat at 0.
        switch (newSet.job)
        {
            case 1:
                newSet.hp = Random.Range(26, 32);
                newSet.atk = Random.Range(12, 17);
                newSet.def = Random.Range(9, 14);
                newSet.spd = Random.Range(8, 13);
                break;
            case 2:
                newSet.hp = Random.Range(30, 36);
                newSet.atk = Random.Range(14, 19);
                newSet.def = Random.Range(11, 16);
                newSet.spd = Random.Range(7, 12);
                break;
            case 3:
                newSet.hp = Random.Range(22, 28);
                newSet.atk = Random.Range(10, 15);
                newSet.def = Random.Range(8, 13);
                newSet.spd = Random.Range(11, 16);
                break;
            case 4:
                newSet.hp = Random.Range(22, 28);
                newSet.atk = Random.Range(14, 19);
                newSet.def = Random.Range(9, 14);
                newSet.spd = Random.Range(8, 13);
                break;
            case 5:
                newSet.hp = Random.Range(14, 20);
                newSet.atk = Random.Range(16, 21);
                newSet.def = Random.Range(7, 12);
                newSet.spd = Random.Range(8, 13);
                break;
            case 6:
                newSet.hp = Random.Range(18, 24);
                newSet.atk = Random.Range(14, 19);
                newSet.def = Random.Range(8, 13);
                newSet.spd = Random.Range(9, 14);
                break;
        }
        // The caller saves the result itself; this method stores nothing.
        return newSet;
    }
    //名前取得
    string GetCharaName(int charaNo)
    {
        string result = string.Empty;
        // The upper bound of 120 + 1 gives a value from 1 to 120, and each value has a case in all
        // four name tables, so the result is never empty.
        int rand = Random.Range(1, (120 + 1));
        // The name is made in the current language and stored as text, so changing the language
        // later does not rename candidates who already exist.
        if (DataSto.language == "Japanese")
        {
            // An odd charaNo picks from the first table and an even one from the second. Both
            // tables have 120 entries, and a few names appear twice, so some names are more likely
            // than others.
            if (charaNo % 2 > 0)
            {
                switch (rand)
                {
                    case 1: result = "ラッセル"; break;
                    case 2: result = "マドック"; break;
                    case 3: result = "ルーク"; break;
                    case 4: result = "サイラス"; break;
                    case 5: result = "ヘンリー"; break;
                    case 6: result = "オーウェン"; break;
                    case 7: result = "ボビー"; break;
                    case 8: result = "エセルバート"; break;
                    case 9: result = "ガストン"; break;
                    case 10: result = "アンドレアス"; break;
                    case 11: result = "アンディ"; break;
                    case 12: result = "マーク"; break;
                    case 13: result = "マイルズ"; break;
                    case 14: result = "ハウエル"; break;
                    case 15: result = "ハミルトン"; break;
                    case 16: result = "ロッド"; break;
                    case 17: result = "レヴィン"; break;
                    case 18: result = "ボリス"; break;
                    case 19: result = "シミオン"; break;
                    case 20: result = "ライオネル"; break;
                    case 21: result = "デニス"; break;
                    case 22: result = "リーアン"; break;
                    case 23: result = "フィリップ"; break;
                    case 24: result = "レスター"; break;
                    case 25: result = "アイザック"; break;
                    case 26: result = "アルフレッド"; break;
                    case 27: result = "チェスター"; break;
                    case 28: result = "エドワーズ"; break;
                    case 29: result = "オズワルド"; break;
                    case 30: result = "マティアス"; break;
                    case 31: result = "オズウェル"; break;
                    case 32: result = "ヒース"; break;
                    case 33: result = "マーリン"; break;
                    case 34: result = "エリック"; break;
                    case 35: result = "アデル"; break;
                    case 36: result = "アモス"; break;
                    case 37: result = "スコット"; break;
                    case 38: result = "コリン"; break;
                    case 39: result = "ニコラス"; break;
                    case 40: result = "フレディ"; break;
                    case 41: result = "アラン"; break;
                    case 42: result = "ジェームズ"; break;
                    case 43: result = "コーネリアス"; break;
                    case 44: result = "エリオット"; break;
                    case 45: result = "ブライアン"; break;
                    case 46: result = "ウィリアム"; break;
                    case 47: result = "レオン"; break;
                    case 48: result = "トーマス"; break;
                    case 49: result = "ハリー"; break;
                    case 50: result = "テリー"; break;
                    case 51: result = "リカード"; break;
                    case 52: result = "ランドルフ"; break;
                    case 53: result = "クライブ"; break;
                    case 54: result = "アドニス"; break;
                    case 55: result = "ジェイコブ"; break;
                    case 56: result = "エドワード"; break;
                    case 57: result = "アルフォンス"; break;
                    case 58: result = "ワイアット"; break;
                    case 59: result = "ランスロット"; break;
                    case 60: result = "イヴァン"; break;
                    case 61: result = "ブルータス"; break;
                    case 62: result = "ルドルフ"; break;
                    case 63: result = "メルヴィン"; break;
                    case 64: result = "グレゴリー"; break;
                    case 65: result = "エイハブ"; break;
                    case 66: result = "ジョナサン"; break;
                    case 67: result = "ジョーゼフ"; break;
                    case 68: result = "ハムレット"; break;
                    case 69: result = "クレメンス"; break;
                    case 70: result = "モルドレッド"; break;
                    case 71: result = "ウリエル"; break;
                    case 72: result = "ロキ"; break;
                    case 73: result = "アレックス"; break;
                    case 74: result = "ラフェエル"; break;
                    case 75: result = "イノセント"; break;
                    case 76: result = "アマデウス"; break;
                    case 77: result = "ウィリアムズ"; break;
                    case 78: result = "アーサー"; break;
                    case 79: result = "ガウェイン"; break;
                    case 80: result = "トリスタン"; break;
                    case 81: result = "ラインハルト"; break;
                    case 82: result = "ヴィルヘルム"; break;
                    case 83: result = "ゲレゲレ"; break;
                    case 84: result = "ディーン"; break;
                    case 85: result = "アルヴィン"; break;
                    case 86: result = "オーガスト"; break;
                    case 87: result = "ベネディクト"; break;
                    case 88: result = "セシル"; break;
                    case 89: result = "クリフォード"; break;
                    case 90: result = "ダニエル"; break;
                    case 91: result = "デクスター"; break;
                    case 92: result = "エドガー"; break;
                    case 93: result = "ギルバート"; break;
                    case 94: result = "ヒューゴー"; break;
                    case 95: result = "ジャスティン"; break;
                    case 96: result = "キース"; break;
                    case 97: result = "カイル"; break;
                    case 98: result = "ロイド"; break;
                    case 99: result = "マーカス"; break;
                    case 100: result = "メイナード"; break;
                    case 101: result = "ニコラス"; break;
                    case 102: result = "フィル"; break;
                    case 103: result = "レイ"; break;
                    case 104: result = "レイモンド"; break;
                    case 105: result = "ロジャー"; break;
                    case 106: result = "サミュエル"; break;
                    case 107: result = "セバスチャン"; break;
                    case 108: result = "スペンサー"; break;
                    case 109: result = "トラヴィス"; break;
                    case 110: result = "ウォルター"; break;
                    case 111: result = "ブルーノ"; break;
                    case 112: result = "ディートリヒ"; break;
                    case 113: result = "クラウス"; break;
                    case 114: result = "エルヴィン"; break;
                    case 115: result = "フランク"; break;
                    case 116: result = "ゲオルク"; break;
                    case 117: result = "グスタフ"; break;
                    case 118: result = "クリストファー"; break;
                    case 119: result = "モモンガ"; break;
                    case 120: result = "うえすぎ"; break;
                }
            }
            else
            {
                switch (rand)
                {
                    case 1: result = "ルアナ"; break;
                    case 2: result = "ローレン"; break;
                    case 3: result = "アシュリー"; break;
                    case 4: result = "ウルスラ"; break;
                    case 5: result = "クレア"; break;
                    case 6: result = "マリー"; break;
                    case 7: result = "リザ"; break;
                    case 8: result = "フローラ"; break;
                    case 9: result = "ローラ"; break;
                    case 10: result = "サンドラ"; break;
                    case 11: result = "リアン"; break;
                    case 12: result = "エレクトラ"; break;
                    case 13: result = "モニカ"; break;
                    case 14: result = "レイナ"; break;
                    case 15: result = "ヴィクトリア"; break;
                    case 16: result = "テルシェ"; break;
                    case 17: result = "フローレンス"; break;
                    case 18: result = "ティファニー"; break;
                    case 19: result = "コレット"; break;
                    case 20: result = "マリアン"; break;
                    case 21: result = "ベル"; break;
                    case 22: result = "アルシア"; break;
                    case 23: result = "ジェーン"; break;
                    case 24: result = "アレクシス"; break;
                    case 25: result = "テレーゼ"; break;
                    case 26: result = "ロザリー"; break;
                    case 27: result = "ノーラ"; break;
                    case 28: result = "ブレンダ"; break;
                    case 29: result = "メロディ"; break;
                    case 30: result = "クリスティン"; break;
                    case 31: result = "シェリル"; break;
                    case 32: result = "ジャネット"; break;
                    case 33: result = "リリー"; break;
                    case 34: result = "ペトゥラ"; break;
                    case 35: result = "ブリトニー"; break;
                    case 36: result = "ウィルマ"; break;
                    case 37: result = "ルイズ"; break;
                    case 38: result = "アリス"; break;
                    case 39: result = "ドロシア"; break;
                    case 40: result = "アナベル"; break;
                    case 41: result = "クローディア"; break;
                    case 42: result = "フェイ"; break;
                    case 43: result = "レイ"; break;
                    case 44: result = "アニス"; break;
                    case 45: result = "レベッカ"; break;
                    case 46: result = "ステファニー"; break;
                    case 47: result = "サリー"; break;
                    case 48: result = "マリア"; break;
                    case 49: result = "ケイト"; break;
                    case 50: result = "クリステル"; break;
                    case 51: result = "ジェニファー"; break;
                    case 52: result = "ドリー"; break;
                    case 53: result = "イザベラ"; break;
                    case 54: result = "セシル"; break;
                    case 55: result = "アリー"; break;
                    case 56: result = "ヴァネッサ"; break;
                    case 57: result = "ロザンナ"; break;
                    case 58: result = "エマ"; break;
                    case 59: result = "アニータ"; break;
                    case 60: result = "アンジェリカ"; break;
                    case 61: result = "マーゴット"; break;
                    case 62: result = "ナディア"; break;
                    case 63: result = "ロビン"; break;
                    case 64: result = "フィービー"; break;
                    case 65: result = "エリカ"; break;
                    case 66: result = "リンゼイ"; break;
                    case 67: result = "マーサ"; break;
                    case 68: result = "キャサリン"; break;
                    case 69: result = "グエンドリン"; break;
                    case 70: result = "シンシア"; break;
                    case 71: result = "カトリーン"; break;
                    case 72: result = "シャーロット"; break;
                    case 73: result = "アナスタシア"; break;
                    case 74: result = "ナタリー"; break;
                    case 75: result = "クリスティーナ"; break;
                    case 76: result = "アリシア"; break;
                    case 77: result = "アテナ"; break;
                    case 78: result = "ティナ"; break;
                    case 79: result = "ヒルダ"; break;
                    case 80: result = "エルザ"; break;
                    case 81: result = "エミリア"; break;
                    case 82: result = "ベアトリス"; break;
                    case 83: result = "チロル"; break;
                    case 84: result = "アイリス"; break;
                    case 85: result = "アマンダ"; break;
                    case 86: result = "ジェシカ"; break;
                    case 87: result = "サラ"; break;
                    case 88: result = "ニコル"; break;
                    case 89: result = "エイミー"; break;
                    case 90: result = "アレクシア"; break;
                    case 91: result = "アニタ"; break;
                    case 92: result = "ベッキー"; break;
                    case 93: result = "ブリジット"; break;
                    case 94: result = "セシリア"; break;
                    case 95: result = "チェルシー"; break;
                    case 96: result = "コーデリア"; break;
                    case 97: result = "デボラ"; break;
                    case 98: result = "ドリス"; break;
                    case 99: result = "アイリーン"; break;
                    case 100: result = "イライザ"; break;
                    case 101: result = "エリカ"; break;
                    case 102: result = "イヴリン"; break;
                    case 103: result = "フィオナ"; break;
                    case 104: result = "フレデリカ"; break;
                    case 105: result = "グレタ"; break;
                    case 106: result = "イザベル"; break;
                    case 107: result = "プリシラ"; break;
                    case 108: result = "カトリーナ"; break;
                    case 109: result = "レイラ"; break;
                    case 110: result = "ラナ"; break;
                    case 111: result = "リア"; break;
                    case 112: result = "ライラ"; break;
                    case 113: result = "リリアン"; break;
                    case 114: result = "リディア"; break;
                    case 115: result = "ミニー"; break;
                    case 116: result = "ニーナ"; break;
                    case 117: result = "オリヴィア"; break;
                    case 118: result = "パトリシア"; break;
                    case 119: result = "アルベド"; break;
                    case 120: result = "シャルティア"; break;
                }
            }            
        }
        else
        {
            // These English tables follow the same case order as the Japanese ones above.
            if (charaNo % 2 > 0)
            {
                switch (rand)
                {
                    case 1: result = "Russel"; break;
                    case 2: result = "Madoc"; break;
                    case 3: result = "Luke"; break;
                    case 4: result = "Silas"; break;
                    case 5: result = "Henry"; break;
                    case 6: result = "Owen"; break;
                    case 7: result = "Bobby"; break;
                    case 8: result = "Ethelbert"; break;
                    case 9: result = "Gaston"; break;
                    case 10: result = "Andreas"; break;
                    case 11: result = "Andy"; break;
                    case 12: result = "Mark"; break;
                    case 13: result = "Miles"; break;
                    case 14: result = "Howell"; break;
                    case 15: result = "Hamilton"; break;
                    case 16: result = "Rod"; break;
                    case 17: result = "Levin"; break;
                    case 18: result = "Boris"; break;
                    case 19: result = "Simeon"; break;
                    case 20: result = "Lionel"; break;
                    case 21: result = "Denis"; break;
                    case 22: result = "Liam"; break;
                    case 23: result = "Philip"; break;
                    case 24: result = "Lester"; break;
                    case 25: result = "Isaac"; break;
                    case 26: result = "Alfred"; break;
                    case 27: result = "Chester"; break;
                    case 28: result = "Edwars"; break;
                    case 29: result = "Ozwald"; break;
                    case 30: result = "Matias"; break;
                    case 31: result = "Oswell"; break;
                    case 32: result = "Heath"; break;
                    case 33: result = "Merlin"; break;
                    case 34: result = "Eric"; break;
                    case 35: result = "Adele"; break;
                    case 36: result = "Amos"; break;
                    case 37: result = "Scott"; break;
                    case 38: result = "Colin"; break;
                    case 39: result = "Nicolas"; break;
                    case 40: result = "Freddie"; break;
                    case 41: result = "Alain"; break;
                    case 42: result = "James"; break;
                    case 43: result = "Cornelius"; break;
                    case 44: result = "Eliot"; break;
                    case 45: result = "Brian"; break;
                    case 46: result = "Willam"; break;
                    case 47: result = "Leon"; break;
                    case 48: result = "Thomas"; break;
                    case 49: result = "Harry"; break;
                    case 50: result = "Terry"; break;
                    case 51: result = "Ricard"; break;
                    case 52: result = "Randolph"; break;
                    case 53: result = "Clive"; break;
                    case 54: result = "Adonis"; break;
                    case 55: result = "Jacob"; break;
                    case 56: result = "Edward"; break;
                    case 57: result = "Alphonse"; break;
                    case 58: result = "Wyatt"; break;
                    case 59: result = "Lancelot"; break;
                    case 60: result = "Ivan"; break;
                    case 61: result = "Brutus"; break;
                    case 62: result = "Rudolph"; break;
                    case 63: result = "Melvin"; break;
                    case 64: result = "Gregory"; break;
                    case 65: result = "Ahab"; break;
                    case 66: result = "Jonathan"; break;
                    case 67: result = "Joseph"; break;
                    case 68: result = "Hamlet"; break;
                    case 69: result = "Clemens"; break;
                    case 70: result = "Mordred"; break;
                    case 71: result = "Uriel"; break;
                    case 72: result = "Loki"; break;
                    case 73: result = "Alex"; break;
                    case 74: result = "Raphael"; break;
                    case 75: result = "Innocent"; break;
                    case 76: result = "Amadeus"; break;
                    case 77: result = "Williams"; break;
                    case 78: result = "Arthur"; break;
                    case 79: result = "Gawain"; break;
                    case 80: result = "Tristan"; break;
                    case 81: result = "Reinhard"; break;
                    case 82: result = "Wilhelm"; break;
                    case 83: result = "Geregere"; break;
                    case 84: result = "Dean"; break;
                    case 85: result = "Alvin"; break;
                    case 86: result = "August"; break;
                    case 87: result = "Benedict"; break;
                    case 88: result = "Cecil"; break;
                    case 89: result = "Clifford"; break;
                    case 90: result = "Daniel"; break;
                    case 91: result = "Dexter"; break;
                    case 92: result = "Edgar"; break;
                    case 93: result = "Gilbert"; break;
                    case 94: result = "Hugo"; break;
                    case 95: result = "Justin"; break;
                    case 96: result = "Keith"; break;
                    case 97: result = "Kyle"; break;
                    case 98: result = "Lloyd"; break;
                    case 99: result = "Marcus"; break;
                    case 100: result = "Maynard"; break;
                    case 101: result = "Nicolas"; break;
                    case 102: result = "Phil"; break;
                    case 103: result = "Ray"; break;
                    case 104: result = "Raymond"; break;
                    case 105: result = "Rodger"; break;
                    case 106: result = "Samuel"; break;
                    case 107: result = "Sebastian"; break;
                    case 108: result = "Spencer"; break;
                    case 109: result = "Travis"; break;
                    case 110: result = "Walter"; break;
                    case 111: result = "Bruno"; break;
                    case 112: result = "Dietrich"; break;
                    case 113: result = "Claus"; break;
                    case 114: result = "Erwin"; break;
                    case 115: result = "Frank"; break;
                    case 116: result = "Georg"; break;
                    case 117: result = "Gustaf"; break;
                    case 118: result = "Christopher"; break;
                    case 119: result = "Momonga"; break;
                    case 120: result = "Uesugi"; break;
                }
            }
            else
            {
                switch (rand)
                {
                    case 1: result = "Luana"; break;
                    case 2: result = "Lauren"; break;
                    case 3: result = "Ashley"; break;
                    case 4: result = "Ursula"; break;
                    case 5: result = "Clare"; break;
                    case 6: result = "Mally"; break;
                    case 7: result = "Liza"; break;
                    case 8: result = "Flora"; break;
                    case 9: result = "Lola"; break;
                    case 10: result = "Sandra"; break;
                    case 11: result = "Liane"; break;
                    case 12: result = "Electra"; break;
                    case 13: result = "Monica"; break;
                    case 14: result = "Reina"; break;
                    case 15: result = "Victoria"; break;
                    case 16: result = "Telsche"; break;
                    case 17: result = "Florence"; break;
                    case 18: result = "Tiffany"; break;
                    case 19: result = "Colette"; break;
                    case 20: result = "Marian"; break;
                    case 21: result = "Belle"; break;
                    case 22: result = "Althea"; break;
                    case 23: result = "Jane"; break;
                    case 24: result = "Alexis"; break;
                    case 25: result = "Terese"; break;
                    case 26: result = "Rosalie"; break;
                    case 27: result = "Norah"; break;
                    case 28: result = "Brenda"; break;
                    case 29: result = "Melody"; break;
                    case 30: result = "Christine"; break;
                    case 31: result = "Cheryl"; break;
                    case 32: result = "Jeanette"; break;
                    case 33: result = "Lily"; break;
                    case 34: result = "Petula"; break;
                    case 35: result = "Britney"; break;
                    case 36: result = "Wilma"; break;
                    case 37: result = "Louise"; break;
                    case 38: result = "Alice"; break;
                    case 39: result = "Dorothea"; break;
                    case 40: result = "Anabel"; break;
                    case 41: result = "Claudia"; break;
                    case 42: result = "Faye"; break;
                    case 43: result = "Ray"; break;
                    case 44: result = "Annis"; break;
                    case 45: result = "Rebecca"; break;
                    case 46: result = "Stephanie"; break;
                    case 47: result = "Sallie"; break;
                    case 48: result = "Maria"; break;
                    case 49: result = "Kate"; break;
                    case 50: result = "Cristelle"; break;
                    case 51: result = "Jennifer"; break;
                    case 52: result = "Dolly"; break;
                    case 53: result = "Isabella"; break;
                    case 54: result = "Cecil"; break;
                    case 55: result = "Ally"; break;
                    case 56: result = "Vanessa"; break;
                    case 57: result = "Rosanna"; break;
                    case 58: result = "Emma"; break;
                    case 59: result = "Anita"; break;
                    case 60: result = "Angelica"; break;
                    case 61: result = "Margot"; break;
                    case 62: result = "Nadia"; break;
                    case 63: result = "Robin"; break;
                    case 64: result = "Phebe"; break;
                    case 65: result = "Erica"; break;
                    case 66: result = "Lindsay"; break;
                    case 67: result = "Martha"; break;
                    case 68: result = "Catherine"; break;
                    case 69: result = "Gwendoline"; break;
                    case 70: result = "Cynthia"; break;
                    case 71: result = "Katrine"; break;
                    case 72: result = "Charlotte"; break;
                    case 73: result = "Anastasia"; break;
                    case 74: result = "Natalie"; break;
                    case 75: result = "Cristina"; break;
                    case 76: result = "Alicia"; break;
                    case 77: result = "Athena"; break;
                    case 78: result = "Tina"; break;
                    case 79: result = "Hilda"; break;
                    case 80: result = "Elsa"; break;
                    case 81: result = "Emilia"; break;
                    case 82: result = "Beatrix"; break;
                    case 83: result = "Tyrol"; break;
                    case 84: result = "Iris"; break;
                    case 85: result = "Amanda"; break;
                    case 86: result = "Jessica"; break;
                    case 87: result = "Sarah"; break;
                    case 88: result = "Nicole"; break;
                    case 89: result = "Aimee"; break;
                    case 90: result = "Alexia"; break;
                    case 91: result = "Anita"; break;
                    case 92: result = "Becky"; break;
                    case 93: result = "Bridget"; break;
                    case 94: result = "Cecilia"; break;
                    case 95: result = "Chelsea"; break;
                    case 96: result = "Cordelia"; break;
                    case 97: result = "Deborah"; break;
                    case 98: result = "Doris"; break;
                    case 99: result = "Eileen"; break;
                    case 100: result = "Eliza"; break;
                    case 101: result = "Erica"; break;
                    case 102: result = "Evelyn"; break;
                    case 103: result = "Fiona"; break;
                    case 104: result = "Frederica"; break;
                    case 105: result = "Greta"; break;
                    case 106: result = "Isabel"; break;
                    case 107: result = "Priscilla"; break;
                    case 108: result = "Katrina"; break;
                    case 109: result = "Leila"; break;
                    case 110: result = "Lana"; break;
                    case 111: result = "Leah"; break;
                    case 112: result = "Lila"; break;
                    case 113: result = "Lillian"; break;
                    case 114: result = "Lydia"; break;
                    case 115: result = "Minnie"; break;
                    case 116: result = "Nina"; break;
                    case 117: result = "Olivia"; break;
                    case 118: result = "Patricia"; break;
                    case 119: result = "Albedo"; break;
                    case 120: result = "Shalltear"; break;
                }
            }            
        }
        // Each case sets result exactly once, so the returned string is the one chosen by rand.
        return result;
    }

    //料金の取得
    int GetMemberPrice(int rank)
    {
        // Picks one of a few fixed prices for the rank from a single roll out of 100.
        int result = 0;
        int rand = Random.Range(0, 100);
        switch (rank)
        {
            // Rank 4 costs 100000 on rolls 0–4 (5%), 10000 on 5–34 (30%), 30000 on 35–64 (30%) and
            // 5000 otherwise (35%).
            case 4:
                if (rand < 5) { result = 100000; } else if (rand < 35) { result = 10000; } else if (rand < 65) { result = 30000; } else { result = 5000; }
                break;
            // Rank 3 costs 2000 on rolls below 20, 800 on rolls 20–49 and 1000 on the remaining
            // 50%.
            case 3:
                if (rand < 20) { result = 2000; } else if (rand < 50) { result = 800; } else { result = 1000; }
                break;
            // Rank 2 costs 1000 (20%), 500 (30%) or 800 (50%), split the same way as rank 3.
            case 2:
                if (rand < 20) { result = 1000; } else if (rand < 50) { result = 500; } else { result = 800; }
                break;
            // Rank 1, and any other value, costs 500 (20%), 200 (30%) or 300 (50%).
            case 1:
            default:
                if (rand < 20) { result = 500; } else if (rand < 50) { result = 200; } else { result = 300; }
                break;
        }
        return result;
    }
    //スキルの取得
    int GetSkill(int rank, int sk1, int sk2, int sk3)
    {
        // Returns a skill ID that differs from sk1, sk2 and sk3, or 0 when a rank-1 roll grants no
        // skill. Ranks 1 to 3 draw from 1–19 (90%) and 31–38 (10%), while rank 4 also has 41–45
        // (10%), with 31–38 (30%) and 1–19 (60%).
        int result = 0;
        int rand = 0;
        bool rollSkill = true;
        // Rank 1 recruits get no skill half the time.
        if (rank == 1)
        {
            // This 50% skip applies only to rank 1 and comes on top of the 15% skip in
            // NewMemberSet.
            rand = Random.Range(0, 100);
            if (rand < 50)
            {
                rollSkill = false;
            }
        }

        if (rollSkill)
        {
            // The loop ends because every pool holds more IDs than the two or fewer nonzero skills
            // already held. The ranges never produce 0, so an empty slot passed in as 0 never
            // causes a clash.
            while (result == 0)
            {
                // The upper bounds are exclusive: 31–38 comes from Range(31, 39) and 1–19 from
                // Range(1, 20).
                if (rank < 4)
                {
                    rand = Random.Range(0, 100);
                    if (rand < 10)
                    {
                        result = Random.Range(31, 39);
                    }
                    else
                    {
                        result = Random.Range(1, 20);
                    }
                }
                else
                {
                    // Rolls 0–9 give the 41–45 pool, 10–39 the 31–38 pool, and the rest the 1–19
                    // pool.
                    rand = Random.Range(0, 100);
                    if (rand < 10)
                    {
                        result = Random.Range(41, 46);
                    }
                    else if (rand < 40)
                    {
                        result = Random.Range(31, 39);
                    }
                    else
                    {
                        result = Random.Range(1, 20);
                    }
                }
                
                // On a clash the result goes back to 0, which sends the loop round for another
                // draw with a fresh pool roll.
                if (result == sk1 || result == sk2 || result == sk3)
                {
                    result = 0;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Rolls a level for a skill ID, using one roll out of 1000 shared by most branches. Those
    /// branches split it into five bands of 32%, 25%, 20%, 15% and 8%, and each band maps to a
    /// higher range of values. Every ID that GetSkill can return has a branch here; 0 and any
    /// unlisted ID give level 0.
    /// </summary>
    int GetSkillLevel(int skill)
    {
        int result = 0;
        // The roll is taken before the skill check, so even an empty slot uses up one random
        // number.
        int rand = Random.Range(0, 1000);
        // An empty slot, skill 0, keeps level 0.
        if (skill > 0)
        {
            // Skills 1 to 4 and 42 take percentage levels from 1 to 50. For skills 1 to 4,
            // BtnMemberNode adds the level divided by 100 to a stat, so a level of 50 gives +50%.
            if (skill < 5 || skill == 42)
            {
                //20%上昇
                if (rand < 320)
                {
                    // The upper bounds are written as n + 1 because Unity's integer Random.Range
                    // leaves the upper bound out, so this gives 1–10. Neighbouring bands share
                    // their edge value, for example 10 appears in both 1–10 and 10–20.
                    result = Random.Range(1, (10 + 1));
                }
                else if (rand < 570)
                {
                    result = Random.Range(10, (20 + 1));
                }
                else if (rand < 770)
                {
                    result = Random.Range(20, (30 + 1));
                }
                else if (rand < 920)
                {
                    result = Random.Range(30, (40 + 1));
                }
                else
                {
                    result = Random.Range(40, (50 + 1));
                }
            }
            else if (skill == 5)
            {
                //60%減少
                if (rand < 320)
                {
                    // Skill 5 uses bands of four values each, from 1–4 up to 17–20.
                    result = Random.Range(1, (4 + 1));
                }
                else if (rand < 570)
                {
                    result = Random.Range(5, (8 + 1));
                }
                else if (rand < 770)
                {
                    result = Random.Range(9, (12 + 1));
                }
                else if (rand < 920)
                {
                    result = Random.Range(13, (16 + 1));
                }
                else
                {
                    result = Random.Range(17, (20 + 1));
                }
            }
            else if (skill == 6 || skill == 7 || skill == 11 || skill == 12 || skill == 13 || skill == 36 || skill == 41 || skill == 45)
            {
                //3回攻撃
                if (rand < 320)
                {
                    // These skills use pairs of values, from 1–2 up to 9–10.
                    result = Random.Range(1, (2 + 1));
                }
                else if (rand < 570)
                {
                    result = Random.Range(3, (4 + 1));
                }
                else if (rand < 770)
                {
                    result = Random.Range(5, (6 + 1));
                }
                else if (rand < 920)
                {
                    result = Random.Range(7, (8 + 1));
                }
                else
                {
                    result = Random.Range(9, (10 + 1));
                }
            }
            else if (skill == 8 || skill == 31 || skill == 34 || skill == 35 || skill == 43)
            {
                //90分間
                if (rand < 320)
                {
                    // These skills use bands of six values, from 1–6 up to 25–30.
                    result = Random.Range(1, (6 + 1));
                }
                else if (rand < 570)
                {
                    result = Random.Range(7, (12 + 1));
                }
                else if (rand < 770)
                {
                    result = Random.Range(13, (18 + 1));
                }
                else if (rand < 920)
                {
                    result = Random.Range(19, (24 + 1));
                }
                else
                {
                    result = Random.Range(25, (30 + 1));
                }
            }
            else if (skill == 9 || skill == 10)
            {
                //2日間エイダとアルウェン
                if (rand < 320)
                {
                    // Skills 9 and 10 use bands of thirty values, from 1–30 up to 121–150, the
                    // widest range here.
                    result = Random.Range(1, (30 + 1));
                }
                else if (rand < 570)
                {
                    result = Random.Range(31, (60 + 1));
                }
                else if (rand < 770)
                {
                    result = Random.Range(61, (90 + 1));
                }
                else if (rand < 920)
                {
                    result = Random.Range(91, (120 + 1));
                }
                else
                {
                    result = Random.Range(121, (150 + 1));
                }
            }
            else if (skill == 32 || skill == 33)
            {
                //30回のカウント
                if (rand < 320)
                {
                    // Skills 32 and 33 use bands of twenty values, from 1–20 up to 81–100.
                    result = Random.Range(1, (20 + 1));
                }
                else if (rand < 570)
                {
                    result = Random.Range(21, (40 + 1));
                }
                else if (rand < 770)
                {
                    result = Random.Range(41, (60 + 1));
                }
                else if (rand < 920)
                {
                    result = Random.Range(61, (80 + 1));
                }
                else
                {
                    result = Random.Range(81, (100 + 1));
                }
            }
            else if (skill == 14 || skill == 15 || skill == 16 || skill == 17 || skill == 18 || skill == 19 || skill == 37 || skill == 38)
            {
                //5回カウント
                if (rand < 320)
                {
                    // These skills use a single fixed level per band, so the level is 1 to 5 with
                    // the same 32/25/20/15/8% weights.
                    result = 1;
                }
                else if (rand < 570)
                {
                    result = 2;
                }
                else if (rand < 770)
                {
                    result = 3;
                }
                else if (rand < 920)
                {
                    result = 4;
                }
                else
                {
                    result = 5;
                }
            }
            else if (skill == 44)
            {
                //3回カウント
                if (rand < 600)
                {
                    // Skill 44 has its own three-way split: level 1 at 60%, level 2 at 35% and
                    // level 3 at 5%.
                    result = 1;
                }
                else if (rand < 950)
                {
                    result = 2;
                }
                else
                {
                    result = 3;
                }
            }
        }        

        // Returns 0 when the slot is empty; otherwise the level from the band matched above.
        return result;
    }
}
