/*
 * Holds the game's saved progress in one component that survives scene loads, and answers lookups
 * for localized names, prices and quest figures from fixed tables. Start pulls each persisted
 * value from ES3 storage with a fallback default and pads the quest-clear and item lists to fixed
 * lengths. Only after that does it raise the flag that ReadState reports, so callers should wait
 * for ReadState to return true before trusting any field. Text lookups return Japanese when the
 * system language is Japanese and English for every other language. Several quest helpers read the
 * shared Guild_Member_State, QuestClearList and QuestBoss fields, and storage is written back only
 * by TestMode and CreateMemberData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class DataStorage : MonoBehaviour
{
    /// <summary>
    /// Readiness flag. Awake clears it and Start sets it as its last step, so it is true only once
    /// every field below has been loaded and both lists have been padded.
    /// </summary>
    bool dataRead;

    /// <summary>
    /// Filled in Start from the name of Unity's SystemLanguage enum value. Each text lookup
    /// compares it with "Japanese" and uses English for any other value.
    /// </summary>
    public string language;       //言語

    /// <summary>
    /// Loaded in Start with a default of 0. TestMode writes a new stored value but leaves this
    /// field as it is until Start runs again.
    /// </summary>
    public int money;             //所持金
    /// <summary>
    /// Defaults to 300 when no saved value exists. Like money, TestMode changes only the stored
    /// copy.
    /// </summary>
    public int food;
    /// <summary>
    /// Defaults to 100 when no saved value exists.
    /// </summary>
    public int mana;

    /// <summary>
    /// Loaded under the key "eventName" with "Event01" as its default.
    /// </summary>
    public string eventName;      //効果を付けるイベント名
    /// <summary>
    /// Defaults to an empty string, so an empty value means no stored value has been written yet.
    /// </summary>
    public string FirstFormFlg;   //チュートリアルフラグ
    /// <summary>
    /// Defaults to a string of five bracketed tags. Nothing in this class parses it.
    /// </summary>
    public string HelpFlg;        //ヘルプフラグ

    /// <summary>
    /// Starts at 1 rather than 0 when there is no saved value.
    /// </summary>
    public int Total_Day;         //経過日数
    public int Total_Monster;     //倒した数
    public int Total_Reward;      //報酬
    /// <summary>
    /// Defaults to 2 when there is no saved value.
    /// </summary>
    public int Max_Member;

    /// <summary>
    /// Loaded as a list and defaults to a single 0 entry. Unlike the item and quest-clear lists, it
    /// is not padded.
    /// </summary>
    public List<int> Guild_Member_ID;
    /// <summary>
    /// One entry per guild member. GetWaitMember treats 0 as idle, GetQuestTotalFood bills every
    /// positive entry, and GetQuestFood reads values of 100 or more as boss runs priced from
    /// QuestBoss.
    /// </summary>
    public List<int> Guild_Member_State;    //派遣情報
    /// <summary>
    /// Not loaded in Start and not assigned anywhere in this class.
    /// </summary>
    public int[] Weapon_Level;      //武器のレベル
    public int[] Armor_Level;       //防具のレベル

    /// <summary>
    /// Defaults to 1, while the blacksmith level below defaults to 3 and the training room and
    /// guild shop default to 0.
    /// </summary>
    public int DormitoryLevel;  //宿舎のレベル
    public int BlacksmithLevel; //鍛冶屋のレベル
    public int TrainingRoom;    //トレーニングルーム
    public int GuildShopLevel;  //ギルドショップ
    public int LuckyStatue;     //ラッキンフラグ出現
    /// <summary>
    /// Defaults to 0. TestMode sets both this field and its stored value to 1.
    /// </summary>
    public int AdsCancel;       //広告停止
    /// <summary>
    /// Loaded with an empty-string default. Nothing in this class reads or writes it after that.
    /// </summary>
    public string MonsterFlg;   //モンスター
    public string DropItemFlg;  //ドロップアイテム

    public int QuestListMax;    //クエストリストMAX
    /// <summary>
    /// Read from the storage key "QuestBossID", not "QuestBoss". GetQuestFood uses it to price
    /// every member state of 100 or more.
    /// </summary>
    public int QuestBoss;       //ボスクエスト
    public int QuestBossMax;    //BOSS撃破数
    /// <summary>
    /// Defaults to 50, and its companion count below defaults to 100.
    /// </summary>
    public int QuestBonusNo;    //ボーナス条件
    public int QuestBonusCnt;   //条件値

    /// <summary>
    /// Start pads it to at least 116 entries, one more than the highest item number (115) that
    /// GetItemName knows.
    /// </summary>
    public List<int> ItemList;      //アイテムリスト
    /// <summary>
    /// Start pads it to at least 23 entries. GetQuestClearRate reads entry QuestNo-1, so quest 1
    /// uses index 0 and quest 23 uses index 22.
    /// </summary>
    public List<int> QuestClearList;    //クエストクリアリスト
    /// <summary>
    /// Loaded with a default of 0 under the key "LuckyFlg".
    /// </summary>
    public int LuckyFlg;        //ブラックスミスアイテムショップ

    /// <summary>
    /// Stored under the key "SoundVolume". The default of 1.0 is used when no volume has been
    /// saved.
    /// </summary>
    public float sound_volume; //音量

    /// <summary>
    /// Runs before Start, so the flag is already false during the window between creation and load.
    /// </summary>
    void Awake()
    {
        dataRead = false;
        // Keeps the component's GameObject alive across scene loads, so these fields and the
        // loaded lists stay available to later scenes.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Loads every persisted field from ES3. Each Load call takes a key and a default, and the
    /// default is used when that key has never been saved. It then pads both the quest-clear list
    /// and the item list, and marks the data as read only at the very end.
    /// </summary>
    void Start()
    {
        // Gives the enum name, for example "Japanese" or "English". Only the exact string
        // "Japanese" switches the lookups below to Japanese text.
        language = Application.systemLanguage.ToString();

        eventName = ES3.Load("eventName","Event01");

        // A fresh save therefore starts with 0 money, 300 food and 100 mana.
        money = ES3.Load ("money", 0);
        food  = ES3.Load ("food",  300);
        mana  = ES3.Load ("mana",  100);

        // The running totals default to day 1, 0 monsters and 0 reward, and the member limit
        // defaults to 2.
        Total_Day   = ES3.Load ("Total_Day",  1);
        Total_Monster   = ES3.Load ("Total_Monster",  0);
        Total_Reward    = ES3.Load ("Total_Reward",  0);
        Max_Member      = ES3.Load ("Max_Member",  2);

        // Facility levels, each with its own default: dormitory 1, blacksmith 3, training room 0,
        // guild shop 0.
        DormitoryLevel  = ES3.Load ("DormitoryLevel",  1);
        BlacksmithLevel = ES3.Load ("BlacksmithLevel",  3);
        TrainingRoom    = ES3.Load ("TrainingRoom",  0);
        GuildShopLevel  = ES3.Load ("GuildShopLevel",  0);

        LuckyStatue     = ES3.Load ("LuckyStatue",  0);
        LuckyFlg        = ES3.Load ("LuckyFlg",  0);

        // The key "SoundVolume" differs from the field name, so renaming either side would lose
        // the saved volume.
        sound_volume    = ES3.Load ("SoundVolume",  1.0f);
        AdsCancel       = ES3.Load ("AdsCancel",  0);


        // The flag strings default to empty, except HelpFlg, which starts with all five bracketed
        // tags present.
        FirstFormFlg= ES3.Load ("FirstFormFlg",  string.Empty);
        HelpFlg     = ES3.Load ("HelpFlg",  "[Home][Quest][Bar][Forest][Mine]");

        MonsterFlg  = ES3.Load ("MonsterFlg",  string.Empty);
        DropItemFlg = ES3.Load ("DropItemFlg",  string.Empty);

        // Quest settings. The boss value is read from the key "QuestBossID", and the bonus
        // settings default to 50 and 100.
        QuestListMax = ES3.Load ("QuestListMax",  1);

        QuestBoss    = ES3.Load ("QuestBossID",  0);
        QuestBossMax = ES3.Load ("QuestBossMax",  0);
        QuestBonusNo = ES3.Load ("QuestBonusNo",  50);
        QuestBonusCnt= ES3.Load ("QuestBonusCnt",  100);

        // The default is a one-element list {0}. A saved list may be shorter than the current
        // quest count, so the padding loop below fills the gap.
        QuestClearList  = ES3.Load<List<int>> ("QuestClearList",  new List<int>{0});
        // Adds a 0 for every missing index below 23. A loaded list of 5 grows to 23, and a list
        // that already has 23 or more entries is left unchanged.
        for (int i = 0; i < 23; i++)
        {
            if(QuestClearList.Count <= i)
            {
                QuestClearList.Add(0);
            }
        }

        // Member IDs and states both default to {0}, which is one entry that GetWaitMember counts
        // as idle. These two lists get no padding and no length check against each other.
        Guild_Member_ID = ES3.Load<List<int>> ("Guild_Member_ID",  new List<int>{0});
        Guild_Member_State = ES3.Load<List<int>> ("Guild_Member_State",  new List<int>{0});
        // The item list also defaults to {0} and is then padded to 116 entries by the block below.
        ItemList        = ES3.Load<List<int>> ("ItemList",  new List<int>{0});

        // The outer check skips the loop entirely when the list already has 116 or more entries.
        if (ItemList.Count < 116)
        {
            // Appends a 0 whenever the count is still below i, so the list ends at exactly 116
            // entries. A one-entry default gains 115 zeros, and a saved list of 100 gains 16.
            for (int i = 1; i <= 116; i++)
            {
                if (ItemList.Count < i)
                {
                    ItemList.Add(0);
                }
            }
        }


        // Set last so ReadState cannot report true while any list is still short or any field is
        // still unloaded.
        dataRead = true;
    }

    /// <summary>
    /// Lets other components poll whether Start has finished loading. It returns false from Awake
    /// until the end of Start.
    /// </summary>
    public bool ReadState()
    {
        return dataRead;
    }

    //テストモード
    void  TestMode()
    {
        // Overwrites the saved ad setting, money, food and mana. Only AdsCancel is also set on the
        // live field, so the new money, food and mana values take effect the next time Start loads
        // them.
        AdsCancel=1;
        ES3.Save("AdsCancel",1);
        ES3.Save("money",5464354);
        ES3.Save("food",15435);
        ES3.Save("mana",133);
    }

    /// <summary>
    /// Re-rolls one saved member's stats for a given level and equipment value. It does nothing
    /// unless a record exists under "MemberData" plus charaNo. It reads the JSON, sets the level,
    /// experience and equipment, rolls base stats by job, adds one growth roll per level above 1 by
    /// job and rank, and saves the JSON back under the same key.
    /// </summary>
    void CreateMemberData(int charaNo,int level,int weapon)
    {
        // The key is built by appending the number, so member 7 uses "MemberData7". If that key is
        // missing, the method returns without creating anything.
        if (ES3.KeyExists("MemberData" + charaNo.ToString()))
        {
            StrongestGuildClass.MemberData memberData = new StrongestGuildClass.MemberData();
            // jsonファイルからMemberDataをロードします。
            string loadJson = ES3.Load<string>("MemberData" + charaNo.ToString());
            // Fills a MemberData from the stored JSON string. The job and rank used below come
            // from this loaded record.
            memberData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(loadJson);

            // Levels above 99 are clamped to 99. That clamped value, not the argument, sets how
            // many growth rolls the loop below makes.
            memberData.level = level;
            if(level >99)
            {
                memberData.level = 99;
            }
            // Experience is reset to 10, and the single weapon argument is written to both
            // equipment fields.
            memberData.exp = 10;
            memberData.weapon = weapon;
            memberData.armor = weapon;

            // Base stats by job. Job 0 gets fixed values, while jobs 1 to 6 roll each stat with
            // Unity's integer Random.Range, whose upper bound is exclusive. For job 1,
            // Range(26,32) gives hp from 26 to 31. A job outside 0 to 6 keeps the stats loaded
            // from the JSON.
            switch (memberData.job)
            {
                case 0:
                    memberData.hp = 28;
                    memberData.atk = 14;
                    memberData.def = 9;
                    memberData.spd = 8;
                    break;
                case 1:
                    // Each range spans six values (upper minus lower is 6). The jobs differ only
                    // in where each range starts.
                    memberData.hp = UnityEngine.Random.Range(26,32);
                    memberData.atk = UnityEngine.Random.Range(12,17);
                    memberData.def = UnityEngine.Random.Range(9,14);
                    memberData.spd = UnityEngine.Random.Range(8,13);
                    break;
                case 2:
                    memberData.hp = UnityEngine.Random.Range(30,36);
                    memberData.atk = UnityEngine.Random.Range(14,19);
                    memberData.def = UnityEngine.Random.Range(11,16);
                    memberData.spd = UnityEngine.Random.Range(7,12);
                    break;
                case 3:
                    memberData.hp = UnityEngine.Random.Range(22,28);
                    memberData.atk = UnityEngine.Random.Range(10,15);
                    memberData.def = UnityEngine.Random.Range(8,13);
                    memberData.spd = UnityEngine.Random.Range(11,16);
                    break;
                case 4:
                    memberData.hp = UnityEngine.Random.Range(22,28);
                    memberData.atk = UnityEngine.Random.Range(14,19);
                    memberData.def = UnityEngine.Random.Range(9,14);
                    memberData.spd = UnityEngine.Random.Range(8,13);
                    break;
                case 5:
                    memberData.hp = UnityEngine.Random.Range(14,20);
                    memberData.atk = UnityEngine.Random.Range(16,21);
                    memberData.def = UnityEngine.Random.Range(7,12);
                    memberData.spd = UnityEngine.Random.Range(8,13);
                    break;
                case 6:
                    memberData.hp = UnityEngine.Random.Range(18,24);
                    memberData.atk = UnityEngine.Random.Range(14,19);
                    memberData.def = UnityEngine.Random.Range(8,13);
                    memberData.spd = UnityEngine.Random.Range(9,14);
                    break;
            }

            // Growth applies only above level 1. A level of 1 or less keeps just the base roll.
            if(level > 1)
            {
                int ra = 0;
                // Maps rank 1 to 4 onto a bonus of 0 to 3, which shifts both bounds of every
                // growth range for jobs 1 to 6. Any other rank leaves the bonus at 0.
                switch (memberData.rank)
                {
                    case 1:
                        ra =0;
                        break;
                    case 2:
                        ra =1;
                        break;
                    case 3:
                        ra =2;
                        break;
                    case 4:
                        ra =3;
                        break;
                }

                // Runs level minus 1 times, so level 3 adds two growth rolls. Worked example: job
                // 2 at rank 3 gets base hp from 30 to 35 plus two rolls of Range(18,23), each 18
                // to 22, for a total hp from 66 to 79.
                for (int i = 1; i < memberData.level; i++)
                {
                    switch (memberData.job)
                    {
                        // Job 0 growth ignores the rank bonus and uses wider ranges, for example
                        // hp +12 to +19 per level.
                        case 0:
                            memberData.hp += UnityEngine.Random.Range(12,20);
                            memberData.atk += UnityEngine.Random.Range(6,14);
                            memberData.def += UnityEngine.Random.Range(4,12);
                            memberData.spd += UnityEngine.Random.Range(4,12);
                            break;
                        case 1:
                            // The rank bonus moves the whole range up. At rank 4 (bonus 3), job 1
                            // hp gains Range(13,18), which is 13 to 17 per level.
                            memberData.hp += UnityEngine.Random.Range(10 +ra, 15 +ra);
                            memberData.atk += UnityEngine.Random.Range(5 +ra,11 +ra);
                            memberData.def += UnityEngine.Random.Range(4 +ra, 10 +ra);
                            memberData.spd += UnityEngine.Random.Range(4 +ra, 10 +ra);
                            break;
                        case 2:
                            memberData.hp += UnityEngine.Random.Range(16 +ra, 21 +ra);
                            memberData.atk += UnityEngine.Random.Range(6 +ra, 11 +ra);
                            memberData.def += UnityEngine.Random.Range(7 +ra, 12 +ra);
                            memberData.spd += UnityEngine.Random.Range(1 +ra, 6 +ra);
                            break;
                        case 3:
                            memberData.hp += UnityEngine.Random.Range(10 +ra, 15 +ra);
                            memberData.atk += UnityEngine.Random.Range(4 +ra, 9 +ra);
                            memberData.def += UnityEngine.Random.Range(3 +ra, 8 +ra);
                            memberData.spd += UnityEngine.Random.Range(7 +ra, 12 +ra);
                            break;
                        case 4:
                            memberData.hp += UnityEngine.Random.Range(10 +ra, 15 +ra);
                            memberData.atk += UnityEngine.Random.Range(6 +ra, 11 +ra);
                            memberData.def += UnityEngine.Random.Range(4 +ra, 9 +ra);
                            memberData.spd += UnityEngine.Random.Range(4 +ra, 9 +ra);
                            break;
                        case 5:
                            memberData.hp += UnityEngine.Random.Range(6 +ra, 11 +ra);
                            memberData.atk += UnityEngine.Random.Range(8 +ra, 13 +ra);
                            memberData.def += UnityEngine.Random.Range(2 +ra, 7 +ra);
                            memberData.spd += UnityEngine.Random.Range(4 +ra, 9 +ra);
                            break;
                        case 6:
                            memberData.hp += UnityEngine.Random.Range(8 +ra, 13 +ra);
                            memberData.atk += UnityEngine.Random.Range(6 +ra, 11 +ra);
                            memberData.def += UnityEngine.Random.Range(3 +ra, 8 +ra);
                            memberData.spd += UnityEngine.Random.Range(5 +ra, 10 +ra);
                            break;
                    }
                }
            }

            // Serializes the changed record and saves it back under the same key, replacing the
            // stored JSON.
            loadJson = JsonUtility.ToJson(memberData);
            ES3.Save ("MemberData" + charaNo.ToString(), loadJson);

        }
    }

    //モンスター名
    public string GetMonsterName(int MonId)
    {
        // Stays empty when no case matches, so an unknown id gives an empty name in either
        // language.
        string ret =  string.Empty;

        // Japanese and English use parallel switches with the same id layout, so adding a monster
        // means editing both branches.
        if(language =="Japanese")
        {
            // The tens digits pick a group and the last digit picks the monster inside it. For id
            // 42, 42/10 gives group 4 and 42%10 gives index 2, which is the goblin archer.
            switch (MonId/10)
            {
                case 1:
                    // Groups 1 and 2 define indexes 1 and 2, groups 3 to 13 define 1 to 3, and
                    // groups 14 to 23 define 1 to 4. Index 0, or any index past these, returns an
                    // empty string.
                    switch (MonId %10)
                    {
                        case 1:ret = "スライム";break;
                        case 2:ret = "ローパー";break;
                    }
                    break;

                case 2:
                    switch (MonId %10)
                    {
                        case 1:ret = "キラービー";break;
                        case 2:ret = "アルミラージ";break;
                    }
                    break;

                case 3:
                    switch (MonId %10)
                    {
                        case 1:ret = "ノーム";break;
                        case 2:ret = "ブラウニー";break;
                        case 3:ret = "ナーガ";break;
                    }
                    break;

                case 4:
                    switch (MonId %10)
                    {
                        case 1:ret = "ゴブリン";break;
                        case 2:ret = "ゴブリンアーチャー";break;
                        case 3:ret = "ゴブリンシーフ";break;
                    }
                    break;

                case 5:
                    switch (MonId %10)
                    {
                        case 1:ret = "毒スライム";break;
                        case 2:ret = "毒蛇";break;
                        case 3:ret = "毒ガエル";break;
                    }
                    break;

                case 6:
                    switch (MonId %10)
                    {
                        case 1: ret = "マンドレイク"; break;
                        case 2: ret = "ドライアド"; break;
                        case 3: ret = "リザードマン"; break;
                    }
                    break;

                case 7:
                    switch (MonId % 10)
                    {
                        case 1: ret = "ドラゴンフライ"; break;
                        case 2: ret = "ハーピー"; break;
                        case 3: ret = "シルフ"; break;
                    }
                    break;

                case 8:
                    switch (MonId % 10)
                    {
                        case 1: ret = "オーク戦士"; break;
                        case 2: ret = "オーク弓士"; break;
                        case 3: ret = "オーク隊長"; break;
                    }
                    break;

                case 9:
                    switch (MonId % 10)
                    {
                        case 1: ret = "スケルトン"; break;
                        case 2: ret = "ゴースト"; break;
                        case 3: ret = "リッチ"; break;
                    }
                    break;

                case 10:
                    switch (MonId % 10)
                    {
                        case 1: ret = "ローレライ";break;
                        case 2: ret = "スキュラ"; break;
                        case 3: ret = "ウンディーネ"; break;
                    }
                    break;

                case 11:
                    switch (MonId % 10)
                    {
                        case 1: ret = "オーガ"; break;
                        case 2: ret = "トロール"; break;
                        case 3: ret = "サイクロプス"; break;
                    }
                    break;

                case 12:
                    switch (MonId % 10)
                    {
                        case 1: ret = "スコーピオン"; break;
                        case 2: ret = "サラマンダー"; break;
                        case 3: ret = "サンドワーム"; break;
                    }
                    break;

                case 13:
                    switch (MonId % 10)
                    {
                        case 1: ret = "アルファ"; break;
                        case 2: ret = "ベータ"; break;
                        case 3: ret = "ガンマ"; break;
                    }
                    break;

                case 14:
                    switch (MonId % 10)
                    {
                        case 1: ret = "コカトリス"; break;
                        case 2: ret = "バジリスク"; break;
                        case 3: ret = "キマイラ"; break;
                        case 4: ret = "グリフォン"; break;
                    }
                    break;

                case 15:
                    switch (MonId % 10)
                    {
                        case 1: ret = "マミー"; break;
                        case 2: ret = "ガスト"; break;
                        case 3: ret = "レイス"; break;
                        case 4: ret = "ミミック"; break;
                    }
                    break;

                case 16:
                    switch (MonId % 10)
                    {
                        case 1: ret = "ファミリア"; break;
                        case 2: ret = "バンシー"; break;
                        case 3: ret = "ファントム"; break;
                        case 4: ret = "カーミラ"; break;
                    }
                    break;

                case 17:
                    switch (MonId % 10)
                    {
                        case 1: ret = "ワイバーン"; break;
                        case 2: ret = "リントヴルム"; break;
                        case 3: ret = "ファフニール"; break;
                        case 4: ret = "ニーズヘッグ"; break;
                    }
                    break;

                case 18:
                    switch (MonId % 10)
                    {
                        case 1: ret = "フッケバイン"; break;
                        case 2: ret = "シェイド"; break;
                        case 3: ret = "ドッペルゲンガー"; break;
                        case 4: ret = "ナイトメア"; break;
                    }
                    break;

                case 19:
                    switch (MonId % 10)
                    {
                        case 1: ret = "ラドン"; break;
                        case 2: ret = "オルトロス"; break;
                        case 3: ret = "ミノタウロス"; break;
                        case 4: ret = "バフォメット"; break;
                    }
                    break;

                case 20:
                    switch (MonId % 10)
                    {
                        case 1: ret = "グレムリン"; break;
                        case 2: ret = "ガーゴイル"; break;
                        case 3: ret = "ケルベロス"; break;
                        case 4: ret = "パズズ"; break;
                    }
                    break;

                case 21:
                    switch (MonId % 10)
                    {
                        case 1: ret = "ベリアル"; break;
                        case 2: ret = "アマイモン"; break;
                        case 3: ret = "バアル"; break;
                        case 4: ret = "アスタロト"; break;
                    }
                    break;

                case 22:
                    switch (MonId % 10)
                    {
                        case 1: ret = "アスモデウス"; break;
                        case 2: ret = "ベルゼブブ"; break;
                        case 3: ret = "ベルフェゴール"; break;
                        case 4: ret = "ルシファー"; break;
                    }
                    break;

                case 23:
                    switch (MonId % 10)
                    {
                        case 1: ret = "ミカエル"; break;
                        case 2: ret = "ガブリエル"; break;
                        case 3: ret = "ラファエル"; break;
                        case 4: ret = "ウリエル"; break;
                    }
                    break;

                // These cases compare the result of MonId/10, so 50 matches every id from 500 to
                // 509, and likewise for 51 and 52. The last digit is not checked for these three
                // groups.
                case 50:
                    ret = "魔石スライム";
                    break;
                case 51:
                    ret = "金属ゴーレム";
                    break;
                case 52:
                    // Returns the same fixed string of question marks in both language branches.
                    ret = "??????????";
                    break;
            }
        }
        else
        {
            // English branch. It has the same group and index cases as the Japanese switch above,
            // so the same ids resolve or fail in both languages.
            switch (MonId/10)
            {
                case 1:
                    switch (MonId %10)
                    {
                        case 1:ret = "Slime";break;
                        case 2:ret = "Roper";break;
                    }
                    break;

                case 2:
                    switch (MonId %10)
                    {
                        case 1:ret = "Killer bee";break;
                        case 2:ret = "Jackalope";break;
                    }
                    break;

                case 3:
                    switch (MonId %10)
                    {
                        case 1:ret = "Gnome";break;
                        case 2:ret = "Brownie";break;
                        case 3:ret = "Naga";break;
                    }
                    break;

                case 4:
                    switch (MonId %10)
                    {
                        case 1:ret = "Goblin";break;
                        case 2:ret = "Goblin archer";break;
                        case 3:ret = "Goblin thief";break;
                    }
                    break;

                case 5:
                    switch (MonId %10)
                    {
                        case 1:ret = "Poison slime";break;
                        case 2:ret = "Viper";break;
                        case 3:ret = "Poison frog";break;
                    }
                    break;

                case 6:
                    switch (MonId %10)
                    {
                        case 1: ret = "Mandrake"; break;
                        case 2: ret = "Dryad"; break;
                        case 3: ret = "Lizard man"; break;
                    }
                    break;

                case 7:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Dragonfly"; break;
                        case 2: ret = "Harpy"; break;
                        case 3: ret = "Sylph"; break;
                    }
                    break;

                case 8:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Orc warrior"; break;
                        case 2: ret = "Orc archer"; break;
                        case 3: ret = "Orc captain"; break;
                    }
                    break;

                case 9:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Skeleton"; break;
                        case 2: ret = "Ghost"; break;
                        case 3: ret = "Lich"; break;
                    }
                    break;


                case 10:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Lorelei";break;
                        case 2: ret = "Scylla"; break;
                        case 3: ret = "Undine"; break;
                    }
                    break;


                case 11:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Ogre"; break;
                        case 2: ret = "Troll"; break;
                        case 3: ret = "Cyclops"; break;
                    }
                    break;

                case 12:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Scorpion"; break;
                        case 2: ret = "Salamander"; break;
                        case 3: ret = "Sand worm"; break;
                    }
                    break;


                case 13:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Alpha"; break;
                        case 2: ret = "Beta"; break;
                        case 3: ret = "Gamma"; break;
                    }
                    break;


                case 14:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Cockatrice"; break;
                        case 2: ret = "Basilisk"; break;
                        case 3: ret = "Chimaera"; break;
                        case 4: ret = "Griffin"; break;
                    }
                    break;


                case 15:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Mummy"; break;
                        case 2: ret = "Ghast"; break;
                        case 3: ret = "Wraith"; break;
                        case 4: ret = "Mimic"; break;
                    }
                    break;


                case 16:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Vampire bat"; break;
                        case 2: ret = "Banshee"; break;
                        case 3: ret = "Phantom"; break;
                        case 4: ret = "Carmilla"; break;
                    }
                    break;


                case 17:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Wyvern"; break;
                        case 2: ret = "Lindworm"; break;
                        case 3: ret = "Fafnir"; break;
                        case 4: ret = "Nidhogg"; break;
                    }
                    break;

                case 18:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Huckebein"; break;
                        case 2: ret = "Shade"; break;
                        case 3: ret = "Doppelganger"; break;
                        case 4: ret = "Nightmare"; break;
                    }
                    break;

                case 19:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Ladon"; break;
                        case 2: ret = "Orthros"; break;
                        case 3: ret = "Minotaur"; break;
                        case 4: ret = "Baphomet"; break;
                    }
                    break;

                case 20:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Gremlin"; break;
                        case 2: ret = "Gargoyle"; break;
                        case 3: ret = "Kerberos"; break;
                        case 4: ret = "Pazuzu"; break;
                    }
                    break;

                case 21:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Belial"; break;
                        case 2: ret = "Amaimon"; break;
                        case 3: ret = "Baal"; break;
                        case 4: ret = "Astaroth"; break;
                    }
                    break;

                case 22:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Asmodeus"; break;
                        case 2: ret = "Beelzebub"; break;
                        case 3: ret = "Belphegor"; break;
                        case 4: ret = "Lucifer"; break;
                    }
                    break;

                case 23:
                    switch (MonId % 10)
                    {
                        case 1: ret = "Michael "; break;
                        case 2: ret = "Gabriel"; break;
                        case 3: ret = "Raphael"; break;
                        case 4: ret = "Uriel"; break;
                    }
                    break;

                // As in the Japanese branch, these groups match ids 500 to 529 by their tens value
                // alone.
                case 50:
                    ret = "Manastone slime";
                    break;
                case 51:
                    ret = "Metallic golem";
                    break;
                case 52:
                    ret = "??????????";
                    break;
            }
        }

        // An empty string here means the id matched no group or index in the chosen language
        // branch.
        return ret;
    }

    //ボス名
    public string GetBossName(int QuestNo)
    {
        // Boss names are keyed by quest number directly, not split into digits the way monster ids
        // are.
        string ret = string.Empty;

        // Cases cover quests 1 to 23 plus 50 and 51. Quest 52 and any other number return an empty
        // string.
        if(language =="Japanese")
        {
            switch (QuestNo)
            {
                case 1:		ret = "ウルフ";		break;
                case 2:		ret = "グリズリー";		break;
                case 3:		ret = "ゴーレム";		break;
                case 4:		ret = "ゴブリンリーダー";		break;

                case 5:		ret = "ゾンビ"; 		break;
                case 6:		ret = "ヒュドラ";		break;
                case 7:		ret = "ジン";		break;
                case 8:		ret = "オークキング";		break;

                case 9:		ret = "幽霊船長"; 		break;
                case 10:	ret = "クラーケン";		break;
                case 11:	ret = "タイタン";		break;
                case 12:	ret = "イフリート";		break;

                case 13:	ret = "オメガ"; 		break;
                case 14:	ret = "フェニックス";		break;
                case 15:	ret = "デュラハン";		break;
                case 16:	ret = "ヴァンパイア";		break;

                case 17:	ret = "ヨルムンガンド"; 		break;
                case 18:	ret = "ダークロード";		break;
                case 19:	ret = "アスタロト";		break;
                case 20:	ret = "タナトス";		break;

                case 21:	ret = "ソロモン"; 		break;
                case 22:	ret = "サタン";		break;
                case 23:	ret = "アズラエル";		break;

                // Quests 50 and 51 reuse the same names that GetMonsterName gives for those
                // groups.
                case 50:	ret = "魔石スライム";	break;
                case 51:	ret = "金属ゴーレム";	break;

            }
        }
        else
        {
            // English table with the same quest numbers as the Japanese one.
            switch (QuestNo)
            {
                case 1:		ret = "Wolf";		break;
                case 2:		ret = "Grizzly";		break;
                case 3:		ret = "Golem";		break;
                case 4:		ret = "Goblin leader";		break;

                case 5:	ret = "Zombie"; 		break;
                case 6:	ret = "Hydra";		break;
                case 7:	ret = "Jinn";		break;
                case 8:	ret = "Orc King";		break;

                case 9:	ret = "Decken"; 		break;
                case 10:	ret = "Kraken";		break;
                case 11:	ret = "Titan";		break;
                case 12:	ret = "Ifrit";		break;

                case 13:	ret = "Omega"; 		break;
                case 14:	ret = "Phoenix";		break;
                case 15:	ret = "Dullahan";		break;
                case 16:	ret = "Vampire";		break;

                case 17:	ret = "Jormungand"; 		break;
                case 18:	ret = "Dark Lord";		break;
                case 19:	ret = "Astaroth";		break;
                case 20:	ret = "Thanatos";		break;

                case 21:	ret = "Solomon"; 		break;
                case 22:	ret = "Satan";		break;
                case 23:	ret = "Azrael";		break;

                case 50:    ret = "Manastone slime";break;
                case 51:    ret = "Metallic golem"; break;
            }

        }
        return ret;
    }

    //ドロップアイテム名
    public string  GetDropItemName(int DropId)
    {
        // Language is handled by GetItemName, so this method only maps a drop id to an item
        // number.
        string ret = string.Empty;

        // Uses the same tens-and-units split as GetMonsterName, so a monster and its drop share an
        // id. Drop 32 maps to item 35.
        switch (DropId/10)
        {
            case 1:
                switch (DropId %10)
                {
                    // Groups 1 to 14 map onto items 30 to 77 in order. The numbering then jumps,
                    // so items 78 and 79 are not reached from any drop.
                    case 1:ret = GetItemName(30);break;
                    case 2:ret = GetItemName(31);break;
                }
                break;

            case 2:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(32);break;
                    case 2:ret = GetItemName(33);break;
                }
                break;

            case 3:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(34);break;
                    case 2:ret = GetItemName(35);break;
                    case 3:ret = GetItemName(36);break;
                }
                break;

            case 4:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(37);break;
                    case 2:ret = GetItemName(38);break;
                    case 3:ret = GetItemName(39);break;
                }
                break;

            case 5:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(40);break;
                    case 2:ret = GetItemName(41);break;
                    case 3:ret = GetItemName(42);break;
                }
                break;

            case 6:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(43);break;
                    case 2:ret = GetItemName(44);break;
                    case 3:ret = GetItemName(45);break;
                }
                break;

            case 7:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(46);break;
                    case 2:ret = GetItemName(47);break;
                    case 3:ret = GetItemName(48);break;
                    case 4:ret = GetItemName(49);break;
                }
                break;
            case 8:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(50);break;
                    case 2:ret = GetItemName(51);break;
                    case 3:ret = GetItemName(52);break;
                    case 4:ret = GetItemName(53);break;
                }
                break;
            case 9:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(54);break;
                    case 2:ret = GetItemName(55);break;
                    case 3:ret = GetItemName(56);break;
                    case 4:ret = GetItemName(57);break;
                }
                break;
            case 10:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(58);break;
                    case 2:ret = GetItemName(59);break;
                    case 3:ret = GetItemName(60);break;
                    case 4:ret = GetItemName(61);break;
                }
                break;
            case 11:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(62);break;
                    case 2:ret = GetItemName(63);break;
                    case 3:ret = GetItemName(64);break;
                    case 4:ret = GetItemName(65);break;
                }
                break;
            case 12:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(66);break;
                    case 2:ret = GetItemName(67);break;
                    case 3:ret = GetItemName(68);break;
                    case 4:ret = GetItemName(69);break;
                }
                break;
            case 13:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(70);break;
                    case 2:ret = GetItemName(71);break;
                    case 3:ret = GetItemName(72);break;
                    case 4:ret = GetItemName(73);break;
                }
                break;
            case 14:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(74);break;
                    case 2:ret = GetItemName(75);break;
                    case 3:ret = GetItemName(76);break;
                    case 4:ret = GetItemName(77);break;
                }
                break;
            case 15:
                switch (DropId %10)
                {
                    // From group 15 on, each group of four maps onto the next four item numbers,
                    // starting at 80. Drop 153 maps to item 82, and drop 234 maps to item 115.
                    case 1:ret = GetItemName(80);break;
                    case 2:ret = GetItemName(81);break;
                    case 3:ret = GetItemName(82);break;
                    case 4:ret = GetItemName(83);break;
                }
                break;
            case 16:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(84);break;
                    case 2:ret = GetItemName(85);break;
                    case 3:ret = GetItemName(86);break;
                    case 4:ret = GetItemName(87);break;
                }
                break;
            case 17:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(88);break;
                    case 2:ret = GetItemName(89);break;
                    case 3:ret = GetItemName(90);break;
                    case 4:ret = GetItemName(91);break;
                }
                break;
            case 18:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(92);break;
                    case 2:ret = GetItemName(93);break;
                    case 3:ret = GetItemName(94);break;
                    case 4:ret = GetItemName(95);break;
                }
                break;
            case 19:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(96);break;
                    case 2:ret = GetItemName(97);break;
                    case 3:ret = GetItemName(98);break;
                    case 4:ret = GetItemName(99);break;
                }
                break;
            case 20:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(100);break;
                    case 2:ret = GetItemName(101);break;
                    case 3:ret = GetItemName(102);break;
                    case 4:ret = GetItemName(103);break;
                }
                break;
            case 21:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(104);break;
                    case 2:ret = GetItemName(105);break;
                    case 3:ret = GetItemName(106);break;
                    case 4:ret = GetItemName(107);break;
                }
                break;
            case 22:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(108);break;
                    case 2:ret = GetItemName(109);break;
                    case 3:ret = GetItemName(110);break;
                    case 4:ret = GetItemName(111);break;
                }
                break;
            case 23:
                switch (DropId %10)
                {
                    case 1:ret = GetItemName(112);break;
                    case 2:ret = GetItemName(113);break;
                    case 3:ret = GetItemName(114);break;
                    case 4:ret = GetItemName(115);break;
                }
                break;

            // Like GetMonsterName, these compare DropId/10, so drop ids 500 to 509 all give item
            // 201.
            case 50:
                ret = GetItemName(201);
                break;
            case 51:
                // Ids 510 to 519 give an empty name on purpose, and so does any id that matches no
                // case.
                ret = string.Empty;
                break;
            case 52:
                // This fixed string is returned as it is, without going through the language
                // check.
                ret = "??????????";
                break;
        }
        return ret;
    }


    //クエストごとの食事量
    public int GetQuestFood(int QuestNo)
    {
        // Food cost for a single member sent on a quest. Quest numbers below 100 are priced from
        // the quest itself, and 100 or more are priced from the saved QuestBoss.
        int iRet = 0;
        if(QuestNo<100)
        {
        // Quests 1 to 20 cost 5 per quest number. Cases 1 to 18 spell this out, while 19 and 20
        // reach the default with the same result. Quests 21 to 23 cost more than that rule: quest
        // 21 costs 110 instead of 105.
        switch (QuestNo)
        {
            case  1:iRet = 5 *  1;break;
            case  2:iRet = 5 *  2;break;
            case  3:iRet = 5 *  3;break;
            case  4:iRet = 5 *  4;break;
            case  5:iRet = 5 *  5;break;
            case  6:iRet = 5 *  6;break;
            case  7:iRet = 5 *  7;break;
            case  8:iRet = 5 *  8;break;
            case  9:iRet = 5 *  9;break;
            case 10:iRet = 5 * 10;break;
            case 11:iRet = 5 * 11;break;
            case 12:iRet = 5 * 12;break;
            case 13:iRet = 5 * 13;break;
            case 14:iRet = 5 * 14;break;
            case 15:iRet = 5 * 15;break;
            case 16:iRet = 5 * 16;break;
            case 17:iRet = 5 * 17;break;
            case 18:iRet = 5 * 18;break;
            case 21:iRet = 5 *22;break;
            case 22:iRet = 5 *24;break;
            case 23:iRet = 5 *30;break;
            // Quests 50 to 52 each cost a flat 100.
            case 50:iRet = 5 *20;break;
            case 51:iRet = 5 *20;break;
            case 52:iRet = 5 *20;break;
            // Also covers 0 and negative numbers, giving 0 or a negative cost. GetQuestTotalFood
            // only passes positive states.
            default:iRet = 5 * QuestNo;break;
        }
        }
        else
        {
            // Boss pricing ignores QuestNo beyond the 100 threshold. With QuestBoss at 22 every
            // such member costs 500, and with QuestBoss at 10 each costs 200.
            switch(QuestBoss)
            {
                case 21:iRet =  5 * 90;break;
                case 22:iRet = 5 * 100;break;
                case 23:iRet = 5 * 120;break;
                default:iRet = 20*QuestBoss;break;
            }
        }
        return iRet;
    }
    /// <summary>
    /// Sums GetQuestFood over every member whose state is positive, which means every dispatched
    /// member. Idle members (state 0) add nothing. States {0, 3, 3, 21} give 15 + 15 + 110 = 140.
    /// </summary>
    public int GetQuestTotalFood()
    {
        int ret = 0;
        for (int i = 0; i < Guild_Member_State.Count; i++)
        {
            if (Guild_Member_State[i] >0)
            {
                ret = ret +GetQuestFood(Guild_Member_State[i]);
            }
        }
        return ret;
    }

    //クエスト名
    public string GetQuestName(int QuestNo)
    {
        // Quest place names, keyed by quest number. An unknown number gives an empty string.
        string ret = string.Empty;
        // Cases are 1 to 23 and 50 to 52 in both languages. Unlike GetBossName, quest 52 has a
        // name here.
        if(language =="Japanese")
        {
            switch (QuestNo)
            {
                case 1:		ret = "町の街道";		break;
                case 2:		ret = "ヒツジ牧場";		break;
                case 3:		ret = "古い鉱山";		break;
                case 4:		ret = "ゴブリンの森";		break;

                case 5:		ret = "毒の沼地"; 		break;
                case 6:		ret = "サロべ湿地";		break;
                case 7:		ret = "風の塔";		break;
                case 8:		ret = "きのこの森";		break;

                case 9:		ret = "幽霊船"; 		break;
                case 10:	ret = "海の洞窟";	break;
                case 11:	ret = "巨人の島";		break;
                case 12:	ret = "灼熱砂漠";		break;

                case 13:	ret = "古代都市"; 		break;
                case 14:	ret = "聖なる山";	break;
                case 15:	ret = "王家の墓";		break;
                case 16:	ret = "古城";		break;

                case 17:	ret = "竜の巣"; 		break;
                case 18:	ret = "魔王城";		break;
                case 19:	ret = "地下迷宮";		break;
                case 20:	ret = "地下監獄";		break;

                case 21:	ret = "バベルの塔"; 		break;
                case 22:	ret = "影世界";		break;
                case 23:	ret = "神の国";	break;

                case 50:	ret = "魔石スライム";	break;
                case 51:	ret = "金属ゴーレム";	break;
                case 52:	ret = "魔物の巣";	break;
            }
        }
        else
        {
            switch (QuestNo)
            {
                case 1:	ret = "Town road";	break;
                case 2:	ret = "Sheep farm";	break;
                case 3:	ret = "Old mine";	break;
                case 4:	ret = "Goblin forest";break;

                case 5:	ret = "Poison marshes"; break;
                case 6:	ret = "Salou wetland";	break;
                case 7:	ret = "Wind tower";	break;
                case 8:	ret = "Mushroom forest";break;

                case 9:	ret = "Ghost ship"; 	break;
                case 10:ret = "Ocean cave";	break;
                case 11:ret = "Giant's Island";	break;
                case 12:ret = "Burning desert";	break;

                case 13:ret = "Ancient city"; 	break;
                case 14:ret = "Holy mountain";	break;
                case 15:ret = "Royal tomb";	break;
                case 16:ret = "Old castle";	break;

                case 17:ret = "Dragon's nest";	break;
                case 18:ret = "Devil's castle";break;
                case 19:ret = "Underground labyrinth";break;
                case 20:ret = "Prison"; 	break;

                case 21:ret = "Tower of babel"; 	break;
                case 22:ret = "Shadow world";	break;
                case 23:ret = "God's country";	break;

                case 50:	ret = "Manastone slime";	break;
                case 51:	ret = "Metallic golem";	break;
                case 52:	ret = "Demon's nest";	break;
            }
        }
        return ret;
    }

    //派遣人数
    public int GetQuestJoin(int QuestNo)
    {
        // Counts members whose state equals QuestNo. Passing 0 counts idle members and gives the
        // same result as GetWaitMember.
        int ret=0;
        for(int i=0;i<Guild_Member_State.Count;i++)
        {
            if(Guild_Member_State[i] == QuestNo)
            {
                ret++;
            }
        }
        return ret;
    }

    //クエストの報酬
    public int GetQuestReward(int QuestNo)
    {
        // Fixed money reward for quests 1 to 23. Quests 50 to 52 and any other number return 0, so
        // callers that add this value get nothing for them.
        int ret=0;
        switch (QuestNo)
        {
            case  1:ret = 50;	break;
            case  2:ret = 80;	break;
            case  3:ret = 130;	break;
            case  4:ret = 200;	break;
            case  5:ret = 300;	break;
            case  6:ret = 420;	break;
            case  7:ret = 570;	break;
            case  8:ret = 750;	break;
            case  9:ret = 960;	break;
            case 10:ret = 1200;	break;
            case 11:ret = 1500;	break;
            case 12:ret = 1800;	break;
            case 13:ret = 2100;	break;
            case 14:ret = 2450;	break;
            case 15:ret = 2800;	break;
            case 16:ret = 3200;	break;
            case 17:ret = 3750;	break;
            case 18:ret = 4330;	break;
            case 19:ret = 5000;	break;
            case 20:ret = 5800;	break;
            case 21:ret = 6720;	break;
            case 22:ret = 8100;	break;
            case 23:ret = 9999;	break;
        }
        return ret;
    }

    //クエストの進行度
    public float GetQuestClearRate(int QuestNo)
    {
        // Progress for a quest, from 0 up to 1. It divides that quest's clear count in
        // QuestClearList by a fixed target and caps the result at 1.
        float ret=0;
        int maxRate=0;
        // Targets exist only for quests 1 to 23. For any other number maxRate stays 0 and the
        // division below has no valid target.
        switch (QuestNo)
        {
            case  1:maxRate = 20;	break;
            case  2:maxRate = 30;	break;
            case  3:maxRate = 50;	break;
            case  4:maxRate = 90;	break;
            case  5:maxRate = 150;	break;
            case  6:maxRate = 250;	break;
            case  7:maxRate = 400;	break;
            case  8:maxRate = 600;	break;
            case  9:maxRate = 900;	break;
            case 10:maxRate = 1200;	break;
            case 11:maxRate = 1500;	break;
            case 12:maxRate = 1800;	break;
            case 13:maxRate = 2100;	break;
            case 14:maxRate = 2400;	break;
            case 15:maxRate = 2700;	break;
            case 16:maxRate = 3000;	break;
            case 17:maxRate = 3300;	break;
            case 18:maxRate = 3600;	break;
            case 19:maxRate = 3900;	break;
            case 20:maxRate = 4200;	break;
            case 21:maxRate = 4500;	break;
            case 22:maxRate = 5000;	break;
            case 23:maxRate = 6000;	break;
        }

        // Reads index QuestNo-1, so QuestNo must be at least 1 and within the list's length.
        // Start's padding guarantees 23 entries. The cast to float avoids integer division: quest
        // 4 with 45 clears gives 45/90 = 0.5.
        ret = QuestClearList[QuestNo-1]/(float)maxRate;
        // Caps overshoot. Quest 4 with 120 clears would be 1.33, which is returned as 1.
        if (ret > 1)
        {
            ret =1;
        }
        return ret;
    }

    //派遣可能なメンバー数
    public int GetWaitMember()
    {
        // Counts members whose state is 0, the value GetQuestTotalFood and the dispatch counts
        // treat as not sent on any quest.
        int ret=0;
        for(int i=0;i<Guild_Member_State.Count;i++)
        {
            if(Guild_Member_State[i] == 0)
            {
                ret++;
            }
        }
        return ret;
    }

    //仕事名
    public string GetJobName(int job)
    {
        // Job names for ids 0 to 6, the same job numbers CreateMemberData switches on. Any other
        // id returns an empty string.
        string ret = string.Empty;


        if(language =="Japanese")
        {
            switch(job)
            {
                case 0: ret = "ギルドマスター";break;

                case 1: ret = "冒険者";break;
                case 2: ret = "戦士";break;
                case 3: ret = "盗賊";break;
                case 4: ret = "狩人";break;
                case 5: ret = "魔法使い";break;
                case 6: ret = "ガンナー";break;
            }
        }
        else
        {
            switch(job)
            {
                case 0: ret = "Guild Master";break;

                case 1: ret = "Adventurer";break;
                case 2: ret = "Warrior";break;
                case 3: ret = "Thief";break;
                case 4: ret = "Hunter";break;
                case 5: ret = "Wizard";break;
                case 6: ret = "Gunner";break;
            }
        }
        return ret;
    }

    //スキル名
    public string GetSkillName(int skill,int sLv)
    {
        // Builds a skill label by adding the level value sLv to a fixed phrase per skill id. Ids
        // cover 0 to 19, 31 to 38 and 41 to 45. Ids in the gaps (20 to 30, 39, 40) return an empty
        // string.
        string ret = string.Empty;

        if(language =="Japanese")
        {
            switch(skill)
            {
                case 0: ret = "なし";break;
                // Stat boosts put the number after a plus sign with a percent sign, while
                // chance-based skills put it in full-width brackets with a percent sign. Skill 2
                // at level 15 gives "攻撃力 +15%".
                case 1: ret = "HP +" +sLv.ToString()+"%";break;
                case 2: ret = "攻撃力 +" +sLv.ToString()+"%";break;
                case 3: ret = "守備力 +" +sLv.ToString()+"%";break;
                case 4: ret = "素早さ +" +sLv.ToString()+"%";break;
                case 5: ret = "クリティカル率 +" +sLv.ToString()+"%";break;
                case 6: ret = "必殺技発生率 +" +sLv.ToString()+"%";break;
                case 7: ret = "スタン攻撃（" +sLv.ToString()+"%）";break;
                case 8: ret = "防御（" +sLv.ToString()+"%）";break;
                case 9: ret = "瀕死攻撃力 +" +sLv.ToString()+"%";break;
                case 10: ret = "瀕死防御力 +" +sLv.ToString()+"%";break;
                case 11: ret = "ストレングス（" +sLv.ToString()+"%）";break;
                case 12: ret = "プロテクション（" +sLv.ToString()+"%）";break;
                case 13: ret = "ヘイスト（" +sLv.ToString()+"%）";break;
                case 14: ret = "食料ドロップ（" +sLv.ToString()+"%）";break;
                case 15: ret = "鉱石ドロップ（" +sLv.ToString()+"%）";break;
                case 16: ret = "武器破壊（" +sLv.ToString()+"%）";break;
                case 17: ret = "防具破壊（" +sLv.ToString()+"%）";break;
                case 18: ret = "速さ破壊（" +sLv.ToString()+"%）";break;
                case 19: ret = "種ドロップ（" +sLv.ToString()+"%）";break;

                case 31: ret = "追加ダメージ +" +sLv.ToString()+"%";break;
                case 32: ret = "クエスト報酬 +" +sLv.ToString()+"%";break;
                case 33: ret = "入手経験値 +" +sLv.ToString()+"%";break;
                case 34: ret = "ドロップ率 +" +sLv.ToString()+"%";break;
                case 35: ret = "応急処置（" +sLv.ToString()+"%）";break;
                case 36: ret = "不屈の魂（" +sLv.ToString()+"%）";break;
                case 37: ret = "魔石ドロップ（" +sLv.ToString()+"%）";break;
                case 38: ret = "レアドロップ（" +sLv.ToString()+"%）";break;

                case 41: ret = "掃除人（" +sLv.ToString()+"%）";break;
                case 42: ret = "２回攻撃（" +sLv.ToString()+"%）";break;
                case 43: ret = "絶対防御（" +sLv.ToString()+"%）";break;
                // The only label without a percent sign: sLv is shown as a plain count, so level 2
                // gives "追加ドロップ +2".
                case 44: ret = "追加ドロップ +" +sLv.ToString();break;
                case 45: ret = "全回復（" +sLv.ToString()+"%）";break;

            }
        }
        else
        {
            switch(skill)
            {
                case 0: ret = "None";break;
                // The English labels follow the same layout with ASCII brackets, so skill 7 at
                // level 10 gives "Stun attack (10%)".
                case 1: ret = "HP +" +sLv.ToString()+"%";break;
                case 2: ret = "ATK +" +sLv.ToString()+"%";break;
                case 3: ret = "DEF +" +sLv.ToString()+"%";break;
                case 4: ret = "SPD +" +sLv.ToString()+"%";break;
                case 5: ret = "Critical hit +" +sLv.ToString()+"%";break;
                case 6: ret = "Special move rate +" +sLv.ToString()+"%";break;
                case 7: ret = "Stun attack (" +sLv.ToString()+"%)";break;
                case 8: ret = "Defense (" +sLv.ToString()+"%)";break;
                case 9: ret = "ATK at moribund +" +sLv.ToString()+"%";break;
                case 10: ret = "DEF at moribund +" +sLv.ToString()+"%";break;
                case 11: ret = "Strength (" +sLv.ToString()+"%)";break;
                case 12: ret = "Protection (" +sLv.ToString()+"%)";break;
                case 13: ret = "Haste (" +sLv.ToString()+"%)";break;
                case 14: ret = "Food drop (" +sLv.ToString()+"%)";break;
                case 15: ret = "Ore drop (" +sLv.ToString()+"%)";break;
                case 16: ret = "Weapon break (" +sLv.ToString()+"%)";break;
                case 17: ret = "Armor break (" +sLv.ToString()+"%)";break;
                case 18: ret = "Speed break (" +sLv.ToString()+"%)";break;
                case 19: ret = "Seed drop (" +sLv.ToString()+"%)";break;

                case 31: ret = "Add damage +" +sLv.ToString()+"%";break;
                case 32: ret = "Quest reward +" +sLv.ToString()+"%";break;
                case 33: ret = "EXP +" +sLv.ToString()+"%";break;
                case 34: ret = "Drop rate +" +sLv.ToString()+"%";break;
                case 35: ret = "First Aid (" +sLv.ToString()+"%)";break;
                case 36: ret = "Indomitable soul (" +sLv.ToString()+"%)";break;
                case 37: ret = "Manastone drop (" +sLv.ToString()+"%)";break;
                case 38: ret = "Rare drop (" +sLv.ToString()+"%)";break;

                case 41: ret = "Sweeper (" +sLv.ToString()+"%)";break;
                case 42: ret = "Twice attack (" +sLv.ToString()+"%)";break;
                case 43: ret = "Absolute defense (" +sLv.ToString()+"%)";break;
                case 44: ret = "Add drop +" +sLv.ToString();break;
                case 45: ret = "Full Recovery (" +sLv.ToString()+"%)";break;
            }

        }
        return ret;
    }

    //スキル説明
    public string GetSkillText(int skill)
    {
        // Description for each skill id, with no level value. It uses the same id set as
        // GetSkillName, so any id that gets a label also gets a text.
        string ret = string.Empty;

        if(language =="Japanese")
        {
            // Skill 0 has an empty description in both languages, while GetSkillName gives it a
            // "none" label.
            switch(skill)
            {
                case 0: ret = string.Empty;break;
                case 1: ret = "HPが増える。";break;
                case 2: ret = "攻撃力がアップする。";break;
                case 3: ret = "守備力がアップする。";break;
                case 4: ret = "すばやさがアップする。";break;
                case 5: ret = "クリティカル率がアップする。";break;
                case 6: ret = "必殺技発生率がアップする。";break;
                case 7: ret = "モンスターを攻撃時、一定確率でスタン状態にする。";break;
                case 8: ret = "攻撃を受けた時、一定確率でダメージが減少する。";break;
                case 9: ret = "HPが一定未満になると攻撃力がアップする。";break;
                case 10: ret = "HPが一定未満になると防御力がアップする。";break;
                case 11: ret = "一定確率でしばらく攻撃力がアップする。";break;
                case 12: ret = "一定確率でしばらく防御力がアップする。";break;
                case 13: ret = "一定確率でしばらくすばやさがアップする。";break;
                case 14: ret = "モンスターを倒した時に一定確率で食料をドロップする。";break;
                case 15: ret = "モンスターを倒した時に一定確率で鉱石をドロップする。";break;
                case 16: ret = "一定確率でモンスターの攻撃力をダウンさせる。";break;
                case 17: ret = "一定確率でモンスターの防御力をダウンさせる。";break;
                case 18: ret = "一定確率でモンスターのすばやさをダウンさせる。";break;
                case 19: ret = "モンスターを倒した時に一定確率で種をドロップする。";break;

                case 31: ret = "モンスターを攻撃時、追加でダメージを与える。";break;
                case 32: ret = "クエストを成功した時に入手できるゴールドが増える。";break;
                case 33: ret = "モンスターを倒した時に入手できる経験値が増える。";break;
                case 34: ret = "モンスターを倒した時に入手できるアイテムのドロップ率がアップする。";break;
                case 35: ret = "攻撃を受けた時、一定確率でHPを回復する。";break;
                case 36: ret = "HPが０になった時、一定確率でHP１になる。";break;
                case 37: ret = "モンスターを倒した時に一定確率で魔石をドロップする。";break;
                case 38: ret = "モンスターを倒した時に一定確率でレアアイテムをドロップする。";break;

                case 41: ret = "モンスターを倒した時に一定確率で色々ドロップする。";break;
                case 42: ret = "モンスターを攻撃時、一定確率で2回攻撃する。";break;
                case 43: ret = "攻撃を受けた時、一定確率でダメージを受けない。";break;
                case 44: ret = "モンスターを倒した時に入手できるアイテムのドロップ数が増える。";break;
                case 45: ret = "攻撃を受けた時、一定確率でHPを全回復する。";break;
            }
        }
        else
        {
            switch(skill)
            {
                case 0: ret = string.Empty;break;
                case 1: ret = "HP will increase.";break;
                case 2: ret = "ATK is up.";break;
                case 3: ret = "DEF is up.";break;
                case 4: ret = "SPD is up.";break;
                case 5: ret = "Critical rate is up.";break;
                case 6: ret = "Special move rate is up.";break;
                case 7: ret = "Set the monster to the stun state with a certain probability.";break;
                case 8: ret = "Damage received with a certain probability decreases.";break;
                case 9: ret = "ATK will be increased if HP becomes less than a certain amount.";break;
                case 10: ret = "DEF will be increased if HP becomes less than a certain amount.";break;
                case 11: ret = "A certain probability increases ATK for a while.";break;
                case 12: ret = "A certain probability increases DEF for a while.";break;
                case 13: ret = "A certain probability increases SPD for a while.";break;
                case 14: ret = "Drop food with a certain probability when you defeat a monster.";break;
                case 15: ret = "Drop ore with a certain probability when you defeat a monster.";break;
                case 16: ret = "Decrease the ATK of a monster with a certain probability.";break;
                case 17: ret = "Decrease the DEF of a monster with a certain probability.";break;
                case 18: ret = "Decrease the SPD of a monster with a certain probability.";break;
                case 19: ret = "Drop seed with a certain probability when you defeat a monster.";break;

                case 31: ret = "When attacking a monster, damage it additionally.";break;
                case 32: ret = "Remuneration of the quest is increased.";break;
                case 33: ret = "When you defeat a monster, you gain more EXP.";break;
                case 34: ret = "Drop rate of items that can be obtained when defeating a monster increases.";break;
                case 35: ret = "When attacked, recover HP with a certain probability.";break;
                case 36: ret = "When HP becomes 0, it becomes HP 1 with a certain probability.";break;
                case 37: ret = "Drop a manastone with a certain probability when you defeat a monster.";break;
                case 38: ret = "Drop a rare item with a certain probability when you defeat a monster.";break;

                case 41: ret = "Drop a something with a certain probability when you defeat a monster.";break;
                case 42: ret = "Attack a monster twice with a certain probability when attacking.";break;
                case 43: ret = "When attacked, it does not receive damage with a certain probability.";break;
                case 44: ret = "When you defeat a monster, the number of items that can be obtained increases.";break;
                case 45: ret = "When attacked, HP recovers entirely with a certain probability.";break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Job skill names for ids 0 to 6, the same numbering range GetJobName uses. Any other id
    /// returns an empty string.
    /// </summary>
    public string GetJobSkillName(int skill)
    {
        string ret = string.Empty;

        if(language =="Japanese")
        {
            switch(skill)
            {
                case 0: ret = "総攻撃";break;
                case 1: ret = "強打攻撃";break;
                case 2: ret = "盾防御";break;
                case 3: ret = "盗む";break;
                case 4: ret = "速射攻撃";break;
                case 5: ret = "全体攻撃";break;
                case 6: ret = "連射攻撃";break;
            }
        }
        else
        {
            switch(skill)
            {
                case 0: ret = "Total attack";break;
                case 1: ret = "Bang attack";break;
                case 2: ret = "Shield defense";break;
                case 3: ret = "Steal";break;
                case 4: ret = "Rapid attack";break;
                case 5: ret = "Attack all";break;
                case 6: ret = "Fire attack";break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Descriptions for the same ids 0 to 6 that GetJobSkillName covers.
    /// </summary>
    public string GetJobSkillText(int skill)
    {
        string ret = string.Empty;

        if(language =="Japanese")
        {
            switch(skill)
            {
                // The percentages here are display text only. This class computes none of these
                // effects.
                case 0: ret = "仲間の数x5%の攻撃力を追加して攻撃する。";break;
                case 1: ret = "攻撃力150～200%で攻撃する。";break;
                case 2: ret = "受けるダメージを50%カットします。";break;
                case 3: ret = "モンスターからたまにアイテムを盗む。";break;
                case 4: ret = "命中率100%で２回攻撃する。";break;
                case 5: ret = "攻撃力130%でモンスター全体を攻撃する。";break;
                case 6: ret = "ダーメジ50%で１～６回攻撃する。";break;
            }
        }
        else
        {
            switch(skill)
            {
                case 0: ret = "Attack with ATK + (Guild member x 5%).";break;
                case 1: ret = "Attack with ATK 150~200%.";break;
                case 2: ret = "Reduce damage by 50%.";break;
                case 3: ret = "Steal items occasionally.";break;
                case 4: ret = "Attack twice with 100% accuracy.";break;
                case 5: ret = "Attack the entire enemy with an ATK 130%.";break;
                case 6: ret = "Attack 1 to 6 times with 50% damage.";break;
            }
        }
        return ret;
    }

    //アイテム名
    public string GetItemName(int ItemNo)
    {
        // Item names keyed by item number. The block comment below lists the Japanese names, and
        // the switch is what runs. Numbers 0, 6 to 9, 29, 116 to 199 and above 201 return an empty
        // string.
        string ret = string.Empty;

        /*
        item00	No Use
        item01	薬草
        item02	回復剤
        item03	高級回復剤
        item04	天使の秘薬
        item05	エリクサー

        item06	No Use
        item07	No Use
        item08	No Use
        item09	No Use

        item10	スキル覚醒の薬
        item11	スキル効果の薬
        item12	ランクアップの薬
        item13	生命の息吹
        item14	鉱石の魂
        item15	転生の石
        item16	鉄
        item17	銅
        item18	銀
        item19	金
        item20	ミスリル
        item21	オリハルコン
        item22	鉱石の種
        item23	鉱石の種（大）
        item24	良質鉱石の種
        item25	良質鉱石の種（大）
        item26	希少鉱石の種
        item27	希少鉱石の種（大）
        item28	魔石の種
        item29	No Use

        item30	リンゴ
        item31	緑グミ
        item32	しびれ草
        item33	毛皮
        item34	パン
        item35	ロープ
        item36	土の石
        item37	緑の実
        item38	赤い実
        item39	チーズ

        item40	毒草
        item41	紫グミ
        item42	猛毒薬
        item43	硬いうろこ
        item44	魔法草
        item45	魅惑の花
        item46	鳥の羽
        item47	魔法の粉
        item48	風の石
        item49	風の衣

        item50	食用きのこ
        item51	毒きのこ
        item52	ぬるぬるきのこ
        item53	オークの兜
        item54	骨
        item55	ドクロ
        item56	ロザリオ
        item57	古い金貨
        item58	綺麗な貝殻
        item59	青グミ

        item60	魚のうろこ
        item61	水の石
        item62	ボロい布
        item63	立派な角
        item64	木槌
        item65	力の象徴
        item66	赤グミ
        item67	うろこの服
        item68	火の石
        item69	燃え盛る炎

        item70	壊れた歯車
        item71	古い研究書
        item72	大きなリボン
        item73	英知の石板
        item74	炎の羽
        item75	魔獣の爪
        item76	魔獣の牙
        item77	魔獣の尻尾
        item78	卵
        item79	金の卵

        item80	亡者の心臓
        item81	砂の心臓
        item82	死の指輪
        item83	死の秘宝
        item84	綺麗な糸
        item85	黒グミ
        item86	呪いの人形
        item87	闇の薬
        item88	竜のうろこ
        item89	竜の牙

        item90	竜のステーキ
        item91	幸せの靴
        item92	兵士の兜
        item93	壊れたラッパ
        item94	古いペンダント
        item95	王のマント
        item96	たいまつ
        item97	破れた地図
        item98	ぬいぐるみ
        item99	闇のマント

        item100	手錠の鍵
        item101	地下牢の鍵
        item102	骸骨の鍵
        item103	宝の鍵
        item104	悪魔の血
        item105	悪魔の翼
        item106	悪魔の角
        item107	魔導書
        item108	堕天使の羽
        item109	メガネ

        item110	長寿の酒
        item111	賢者の石
        item112	天使の翼
        item113	天使の涙
        item114	神の宝玉
        item115	神のパンツ
        */

        if(language =="Japanese")
        {
            // Numbers 1 to 115 match the positions that Start's padding keeps in ItemList. Numbers
            // 200 and 201 sit outside that range.
            switch(ItemNo)
            {
                case 1: ret = "薬草";break;
                case 2: ret = "回復剤";break;
                case 3: ret = "高級回復剤";break;
                case 4: ret = "天使の秘薬";break;
                case 5: ret = "エリクサー";break;

                case 10: ret = "スキル覚醒の薬";break;
                case 11: ret = "スキル効果の薬";break;
                case 12: ret = "ランクアップの薬";break;
                case 13: ret = "生命の息吹";break;
                case 14: ret = "鉱石の魂";break;
                case 15: ret = "転生の石";break;
                case 16: ret = "鉄";break;
                case 17: ret = "銅";break;
                case 18: ret = "銀";break;
                case 19: ret = "金";break;
                case 20: ret = "ミスリル";break;
                case 21: ret = "オリハルコン";break;
                case 22: ret = "鉱石の種";break;
                case 23: ret = "鉱石の種（大）";break;
                case 24: ret = "良質鉱石の種";break;
                case 25: ret = "良質鉱石の種（大）";break;
                case 26: ret = "希少鉱石の種";break;
                case 27: ret = "希少鉱石の種（大）";break;
                case 28: ret = "魔石の種";break;

                case 30: ret = "リンゴ";break;
                case 31: ret = "緑グミ";break;
                case 32: ret = "しびれ草";break;
                case 33: ret = "毛皮";break;
                case 34: ret = "パン";break;
                case 35: ret = "ロープ";break;
                case 36: ret = "土の石";break;
                case 37: ret = "緑の実";break;
                case 38: ret = "赤い実";break;
                case 39: ret = "チーズ";break;
                case 40: ret = "毒草";break;
                case 41: ret = "紫グミ";break;
                case 42: ret = "猛毒薬";break;
                case 43: ret = "硬いうろこ";break;
                case 44: ret = "魔法草";break;
                case 45: ret = "魅惑の花";break;
                case 46: ret = "鳥の羽";break;
                case 47: ret = "魔法の粉";break;
                case 48: ret = "風の石";break;
                case 49: ret = "風の衣";break;
                case 50: ret = "食用きのこ";break;
                case 51: ret = "毒きのこ";break;
                case 52: ret = "ぬるぬるきのこ";break;
                case 53: ret = "オークの兜";break;
                case 54: ret = "骨";break;
                case 55: ret = "ドクロ";break;
                case 56: ret = "ロザリオ";break;
                case 57: ret = "古い金貨";break;
                case 58: ret = "綺麗な貝殻";break;
                case 59: ret = "青グミ";break;
                case 60: ret = "魚のうろこ";break;
                case 61: ret = "水の石";break;
                case 62: ret = "ボロい布";break;
                case 63: ret = "立派な角";break;
                case 64: ret = "木槌";break;
                case 65: ret = "力の象徴";break;
                case 66: ret = "赤グミ";break;
                case 67: ret = "うろこの服";break;
                case 68: ret = "火の石";break;
                case 69: ret = "燃え盛る炎";break;
                case 70: ret = "壊れた歯車";break;
                case 71: ret = "古い研究書";break;
                case 72: ret = "大きなリボン";break;
                case 73: ret = "英知の石板";break;
                case 74: ret = "炎の羽";break;
                case 75: ret = "魔獣の爪";break;
                case 76: ret = "魔獣の牙";break;
                case 77: ret = "魔獣の尻尾";break;
                case 78: ret = "卵";break;
                case 79: ret = "金の卵";break;
                case 80: ret = "亡者の心臓";break;
                case 81: ret = "砂の心臓";break;
                case 82: ret = "死の指輪";break;
                case 83: ret = "死の秘宝";break;
                case 84: ret = "綺麗な糸";break;
                case 85: ret = "黒グミ";break;
                case 86: ret = "呪いの人形";break;
                case 87: ret = "闇の薬";break;
                case 88: ret = "竜のうろこ";break;
                case 89: ret = "竜の牙";break;
                case 90: ret = "竜のステーキ";break;
                case 91: ret = "幸せの靴";break;
                case 92: ret = "兵士の兜";break;
                case 93: ret = "壊れたラッパ";break;
                case 94: ret = "古いペンダント";break;
                case 95: ret = "王のマント";break;
                case 96: ret = "たいまつ";break;
                case 97: ret = "破れた地図";break;
                case 98: ret = "ぬいぐるみ";break;
                case 99: ret = "闇のマント";break;
                case 100: ret = "手錠の鍵";break;
                case 101: ret = "地下牢の鍵";break;
                case 102: ret = "骸骨の鍵";break;
                case 103: ret = "宝の鍵";break;
                case 104: ret = "悪魔の血";break;
                case 105: ret = "悪魔の翼";break;
                case 106: ret = "悪魔の角";break;
                case 107: ret = "魔導書";break;
                case 108: ret = "堕天使の羽";break;
                case 109: ret = "メガネ";break;
                case 110: ret = "長寿の酒";break;
                case 111: ret = "賢者の石";break;
                case 112: ret = "天使の翼";break;
                case 113: ret = "天使の涙";break;
                case 114: ret = "神の宝玉";break;
                case 115: ret = "神のパンツ";break;

                // Item 201 is the one GetDropItemName returns for drop groups 500 to 509.
                case 200: ret = "食料";break;
                case 201: ret = "魔石";break;
            }
        }
        else
        {
            // English table with the same item numbers as the Japanese switch.
            switch (ItemNo)
            {
                case 1: ret = "Healing herb";break;
                case 2: ret = "Healing potion";break;
                case 3: ret = "Super healing potion";break;
                case 4: ret = "Angel's potion";break;
                case 5: ret = "Elixir";break;

                case 10: ret = "Skill arousal potion";break;
                case 11: ret = "Skill effect potion";break;
                case 12: ret = "Rank up potion";break;
                case 13: ret = "Breath of life";break;
                case 14: ret = "Ore soul";break;
                case 15: ret = "Reincarnation stone";break;
                case 16: ret = "Iron";break;
                case 17: ret = "Copper";break;
                case 18: ret = "Silver";break;
                case 19: ret = "Gold";break;
                case 20: ret = "Mithril";break;
                case 21: ret = "Orichalcum";break;
                case 22: ret = "Ore seed";break;
                case 23: ret = "Ore seed (L)";break;
                case 24: ret = "High quality ore seed";break;
                case 25: ret = "High quality ore seed (L)";break;
                case 26: ret = "Rare ore seed";break;
                case 27: ret = "Rare ore seed (L)";break;
                case 28: ret = "Manastone seed";break;

                case 30: ret = "Apple";break;
                case 31: ret = "Green gummi";break;
                case 32: ret = "Numbness grass";break;
                case 33: ret = "Fur";break;
                case 34: ret = "Bread";break;
                case 35: ret = "Rope";break;
                case 36: ret = "Earth stone";break;
                case 37: ret = "Green fruit";break;
                case 38: ret = "Red pepper";break;
                case 39: ret = "Cheese";break;
                case 40: ret = "Poison grass";break;
                case 41: ret = "Purple gummi";break;
                case 42: ret = "Venom bottle";break;
                case 43: ret = "Hard scale";break;
                case 44: ret = "Magical grass";break;
                case 45: ret = "Enchanted flower";break;
                case 46: ret = "Bird feather";break;
                case 47: ret = "Magical powder";break;
                case 48: ret = "Wind stone";break;
                case 49: ret = "Wind clothes";break;
                case 50: ret = "Edible mushroom";break;
                case 51: ret = "Poison mushroom";break;
                case 52: ret = "Slimy mushroom";break;
                case 53: ret = "Orc helmet";break;
                case 54: ret = "Bone";break;
                case 55: ret = "Skull";break;
                case 56: ret = "Rosary";break;
                case 57: ret = "Old coin";break;
                case 58: ret = "Beautiful shell";break;
                case 59: ret = "Blue gummi";break;
                case 60: ret = "Fish scale";break;
                case 61: ret = "Water stone";break;
                case 62: ret = "Old cloth";break;
                case 63: ret = "Strong horn";break;
                case 64: ret = "Maul";break;
                case 65: ret = "Symbol of power";break;
                case 66: ret = "Red gummi";break;
                case 67: ret = "Scale mail";break;
                case 68: ret = "Fire stone";break;
                case 69: ret = "Burning flame";break;
                case 70: ret = "Broken gear";break;
                case 71: ret = "Old monograph";break;
                case 72: ret = "Big ribbon";break;
                case 73: ret = "Wisdom stone plate";break;
                case 74: ret = "Flame feather";break;
                case 75: ret = "Devil's nail";break;
                case 76: ret = "Demon's fang";break;
                case 77: ret = "Demon's tail";break;
                case 78: ret = "Egg";break;
                case 79: ret = "Golden egg";break;
                case 80: ret = "Heart of dead";break;
                case 81: ret = "Heart of sand";break;
                case 82: ret = "Ring of death";break;
                case 83: ret = "Deathly hallows";break;
                case 84: ret = "Beautiful thread";break;
                case 85: ret = "Black gummi";break;
                case 86: ret = "Curse doll";break;
                case 87: ret = "Dark potion";break;
                case 88: ret = "Dragon scale";break;
                case 89: ret = "Dragon fang";break;
                case 90: ret = "Dragon steak";break;
                case 91: ret = "Happy shoes";break;
                case 92: ret = "Soldier's helmet";break;
                case 93: ret = "Broken trumpet";break;
                case 94: ret = "Old pendant";break;
                case 95: ret = "King's cloak";break;
                case 96: ret = "Torch";break;
                case 97: ret = "Torn map";break;
                case 98: ret = "Plush doll";break;
                case 99: ret = "Dark cloak";break;
                case 100: ret = "Key of handcuffs";break;
                case 101: ret = "Key of dungeon";break;
                case 102: ret = "Key of skeleton";break;
                case 103: ret = "Treasure key";break;
                case 104: ret = "Devil's blood";break;
                case 105: ret = "Devil's wing";break;
                case 106: ret = "Devil's horn";break;
                case 107: ret = "Magical book";break;
                case 108: ret = "Feather of the fallen angel";break;
                case 109: ret = "Glasses";break;
                case 110: ret = "Longevity sake";break;
                case 111: ret = "Philosopher's stone";break;
                case 112: ret = "Angel's wings";break;
                case 113: ret = "Angel's tears";break;
                case 114: ret = "God's jewel";break;
                case 115: ret = "God's pants";break;
                
                case 200: ret = "Food";break;
                case 201: ret = "Manastone";break;
            }
        }

        return ret;
    }
    //アイテムの価格
    public int GetItemPrice(int itemNo)
    {
        // Price for each item number. It covers the same numbers as GetItemName except 200 and
        // 201, so those two and any unknown number price at 0.
        int ret = 0;

        switch (itemNo)
        {
            // Healing items rise from 5 to 777. Items 10 to 16 and 28 all cost 5.
            case 1: ret =    5;	break;
            case 2: ret =   25;		break;
            case 3: ret =   80;		break;
            case 4: ret =  250;		break;
            case 5: ret =  777;		break;

            case 10: ret =    5;		break;
            case 11: ret =    5;		break;
            case 12: ret =    5;		break;

            case 13: ret =    5;		break;
            case 14: ret =    5;	break;
            case 15: ret =    5;	break;
            case 16: ret =    5;		break;
            case 17: ret =   15;		break;
            case 18: ret =   25;		break;
            case 19: ret =  150;		break;
            case 20: ret =  500;		break;
            case 21: ret = 1500;		break;

            // The ore seeds step up in pairs, with the larger seed costing twice the smaller: 50
            // and 100, 380 and 760, 1000 and 2000.
            case 22: ret =   50;		break;
            case 23: ret =  100;		break;
            case 24: ret =  380;		break;
            case 25: ret =  760;		break;
            case 26: ret = 1000;		break;
            case 27: ret = 2000;		break;
            case 28: ret =    5;		break;

            case 30: ret =  2;		break;
            case 31: ret =   3;		break;
            case 32: ret =   5;		break;
            case 33: ret =   8;		break;
            case 34: ret =   3;		break;
            case 35: ret =   6;		break;
            case 36: ret =   9;		break;
            case 37: ret =   5;		break;
            case 38: ret =   6;		break;
            case 39: ret =   8;		break;

            case 40: ret =   6;		break;
            case 41: ret =   8;		break;
            case 42: ret =  13;		break;
            case 43: ret =   9;		break;
            case 44: ret =  12;		break;
            case 45: ret =  14;		break;
            case 46: ret =   8;		break;
            case 47: ret =  14;		break;
            case 48: ret =  15;		break;
            case 49: ret =  21;		break;

            case 50: ret =   10;		break;
            case 51: ret =   12;		break;
            case 52: ret =   14;		break;
            case 53: ret =   25;		break;
            case 54: ret =   12;		break;
            case 55: ret =   15;		break;
            case 56: ret =   20;		break;
            case 57: ret =   40;		break;
            case 58: ret =   16;		break;
            case 59: ret =   22;		break;

            case 60: ret =   23;		break;
            case 61: ret =   26;		break;
            case 62: ret =   16;		break;
            case 63: ret =   24;		break;
            case 64: ret =   30;		break;
            case 65: ret =   52;		break;
            case 66: ret =   20;		break;
            case 67: ret =   30;		break;
            case 68: ret =   33;		break;
            case 69: ret =   65;		break;

            case 70: ret =   31;		break;
            case 71: ret =   36;		break;
            case 72: ret =   41;		break;
            case 73: ret =   82;		break;
            case 74: ret =   38;		break;
            case 75: ret =   40;		break;
            case 76: ret =   42;		break;
            case 77: ret =   44;		break;
            case 78: ret =   10;		break;
            case 79: ret = 1000;		break;

            case 80: ret =   51;		break;
            case 81: ret =   56;		break;
            case 82: ret =   68;		break;
            case 83: ret =   90;		break;
            case 84: ret =   63;		break;
            case 85: ret =   68;		break;
            case 86: ret =   80;		break;
            case 87: ret =  124;		break;

            case 88: ret =   80;		break;
            case 89: ret =   98;		break;
            case 90: ret =  136;		break;
            case 91: ret =  777;		break;
            case 92: ret =   81;		break;
            case 93: ret =  121;		break;
            case 94: ret =  163;		break;
            case 95: ret =  330;		break;
            case 96: ret =   86;		break;
            case 97: ret =  145;		break;

            case 98: ret =  206;		break;
            case 99: ret =  560;		break;
            case 100: ret =   100;		break;
            case 101: ret =   200;		break;
            case 102: ret =   300;		break;
            case 103: ret = 2888;		break;
            case 104: ret =  333;		break;
            case 105: ret =  444;		break;
            case 106: ret =  666;		break;
            case 107: ret = 4444;		break;

            case 108: ret =  555;		break;
            case 109: ret =  678;		break;
            case 110: ret =  888;		break;
            case 111: ret = 5555;		break;
            case 112: ret =  777;		break;
            case 113: ret = 1111;		break;
            case 114: ret = 1333;		break;
            case 115: ret = 9999;		break;
        }

        // Returns 0 when no case matched, so a priced item and an unknown number look the same
        // only when the price itself is 0, which no listed case uses.
        return ret;
    }
}
