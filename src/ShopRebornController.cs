/*
 * Runs the rebirth shop screen: it lists guild members of level 90 or higher, asks for
 * confirmation, and on acceptance spends one of item 15 to reset the chosen member to level 1 with
 * reduced stats and a rebirth count raised by one. Each member is read from the ES3 key store as
 * JSON under "MemberData" plus its guild ID, decoded with JsonUtility, and written back the same
 * way. Awake caches the shared DataStorage object, and Start fills the status bar and labels and
 * builds the list. Each row's button calls BtnSelectConf, which stores the chosen index in
 * SelectNode for BtnConfAccept to use. Scene objects are reached by absolute hierarchy paths, so
 * renaming or moving them breaks the lookups.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopRebornController : MonoBehaviour
{
    /// <summary>
    /// Prefab for one list row; CreateMemberList clones it and finds children such as
    /// CharaMask/CharaImage, Rank, Name, Hp and Equip1/Text by path, so the prefab must keep those
    /// names.
    /// </summary>
    [SerializeField]
    public RectTransform CharaNode;
    /// <summary>
    /// Confirmation dialog; Start hides it, and BtnSelectConf shows it before searching inside it,
    /// because GameObject.Find does not return inactive objects.
    /// </summary>
    [SerializeField]
    public GameObject ConfPanel;
    /// <summary>
    /// Result window that BtnConfAccept fills after a rebirth and BtnRebornClose hides again.
    /// </summary>
    [SerializeField]
    public GameObject RebornPanel;

    /// <summary>
    /// Shared game state found by name in Awake; language, item counts, guild member IDs and volume
    /// are all read from it.
    /// </summary>
    DataStorage DataSto;
    AudioSource SoundBGM;
    /// <summary>
    /// Index into DataSto.Guild_Member_ID of the member last picked in the list, not a guild ID
    /// itself; it also forms the row name CharaNodeNN used to remove that row.
    /// </summary>
    int SelectNode;
    /// <summary>
    /// Runs before Start, so DataSto is ready when Start reads it; it also stretches the list
    /// viewport to fill its parent, with anchors 0,0 to 1,1.
    /// </summary>
    void Awake()
    {
        DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
        SoundBGM = GetComponent<AudioSource>();

        RectTransform viewport = GameObject.Find("/Canvas/TenseiList/Scroll View/Viewport").GetComponent<RectTransform>();
        viewport.anchorMin = new Vector2(0.0f, 0.0f);
        viewport.anchorMax = new Vector2(1.0f, 1.0f);
    }

    void Start()
    {
        // When AdsCancel is positive, the button panel takes the bottom 11% of the canvas and the
        // list's lower anchor rises to 0.11, so the two meet without overlapping.
        if(DataSto.AdsCancel > 0)
        {
            RectTransform btnpanel =
                GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
            btnpanel.anchorMin = new Vector2(0.0f, 0.0f);
            btnpanel.anchorMax = new Vector2(1.0f, 0.11f);
            RectTransform shoplist =
                GameObject.Find("/Canvas/TenseiList").GetComponent<RectTransform>();
            shoplist.anchorMin = new Vector2(0.0f, 0.11f);
        }

        Text moneypanel =GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
        Text foodpanel =GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();
        Text manapanel =GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
        Text waitpanel =GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
        Text costpanel =GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();
        // N0 adds group separators, so 1234567 shows as 1,234,567 under an English culture.
        moneypanel.text = DataSto.money.ToString("N0");
        foodpanel.text = DataSto.food.ToString();
        manapanel.text = DataSto.mana.ToString();
        // Shows waiting members over the total guild size, for example 3 / 10.
        waitpanel.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
        costpanel.text = DataSto.GetQuestTotalFood().ToString();

        Text textTitle = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
        Text textList = GameObject.Find("/Canvas/TenseiList/ListTitle").GetComponent<Text>();
        RectTransform textPlace = GameObject.Find("/Canvas/PlacePanel").GetComponent<RectTransform>();
        RectTransform textItem = GameObject.Find("/Canvas/ItemPanel").GetComponent<RectTransform>();
        // Japanese texts get larger fonts and narrower place and item panels, with their right
        // edge at 30% of the width, while English uses 40%.
        if(DataSto.language == "Japanese")
        {
            textTitle.text = "転生屋";
            textList.text = "転生するキャラを選択してください。";
            textTitle.fontSize = 24;
            textList.fontSize = 24;
            textPlace.anchorMax = new Vector2(0.3f, 0.85f);
            textItem.anchorMax = new Vector2(0.3f, 0.8f);
        }else{
            textTitle.text = "Reincarnation shop";
            textList.text = "Please select a character to be reincarnation.";
            textTitle.fontSize = 20;
            textList.fontSize = 22;
            textPlace.anchorMax = new Vector2(0.4f, 0.85f);
            textItem.anchorMax = new Vector2(0.4f, 0.8f);
        }

        SoundBGM.volume = DataSto.sound_volume;

        Text textItemTitle = GameObject.Find("/Canvas/ItemPanel/Title").GetComponent<Text>();
        Text textItemNum = GameObject.Find("/Canvas/ItemPanel/Text").GetComponent<Text>();
        // Item 15 is the one each rebirth consumes; its name and count are shown so the player can
        // see how many rebirths are possible.
        textItemTitle.text = DataSto.GetItemName(15);
        textItemNum.text = DataSto.ItemList[15].ToString();

        // The dialog is hidden before any row exists, and SelectNode stays 0 until a row is
        // chosen.
        ConfPanel.SetActive(false);
        SelectNode = 0;
        CreateMemberList();
    }

    /// <summary>
    /// Adds a row under the scroll Content for each guild member whose saved record exists and
    /// whose level is at least 90; members without a stored record are skipped without notice. Rows
    /// are named by guild list index, so their numbers have gaps wherever members were skipped.
    /// </summary>
    void CreateMemberList()
    {
        StrongestGuildClass.MemberData wkchara;
        RectTransform Scroll = 
            GameObject.Find("/Canvas/TenseiList/Scroll View/Viewport/Content")
                .GetComponent<RectTransform>();

        for(int ind = 0; ind<DataSto.Guild_Member_ID.Count; ind++)
        {
            if(ES3.KeyExists("MemberData" + DataSto.Guild_Member_ID[ind].ToString()))
            {
                string json = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[ind].ToString());
                wkchara = JsonUtility.FromJson<StrongestGuildClass.MemberData>(json);
                if(wkchara.level >= 90)
                {
                    RectTransform item = Instantiate<RectTransform>(CharaNode);
                    // Passing false for worldPositionStays keeps the prefab's local layout under
                    // Content instead of preserving its world position.
                    item.SetParent(Scroll.GetComponent<RectTransform>(), false);
                    // A two-digit name such as CharaNode04 lets BtnConfAccept find and destroy
                    // this row from SelectNode alone.
                    item.name = "CharaNode"+ind.ToString("00");
                    // A fresh copy for each iteration is needed: a lambda capturing the for
                    // variable ind itself would read its final value, so every button would pass
                    // the member count.
                    var indw = ind;
                    Button btn = item.GetComponentInChildren<Button>();
                    btn.onClick.AddListener(()=>{BtnSelectConf(indw);});
                    Image CharaImage = item.transform.Find("CharaMask/CharaImage").gameObject.GetComponent<Image>();
                    Text Level = item.transform.Find("CharaMask/Level").gameObject.GetComponent<Text>();
                    Text Tensei = item.transform.Find("CharaMask/Tensei").gameObject.GetComponent<Text>();
                    Image Rank = item.transform.Find("Rank").gameObject.GetComponent<Image>();
                    Text Name = item.transform.Find("Name").gameObject.GetComponent<Text>();
                    Text Job = item.transform.Find("Job").gameObject.GetComponent<Text>();
                    Text Hp = item.transform.Find("Hp").gameObject.GetComponent<Text>();
                    Text Spd = item.transform.Find("Spd").gameObject.GetComponent<Text>();
                    Text Atk = item.transform.Find("Atk").gameObject.GetComponent<Text>();
                    Text Def = item.transform.Find("Def").gameObject.GetComponent<Text>();
                    Image Equip1 = item.transform.Find("Equip1").gameObject.GetComponent<Image>();
                    Text Equip1L = item.transform.Find("Equip1/Text").gameObject.GetComponent<Text>();
                    Image Equip2 = item.transform.Find("Equip2").gameObject.GetComponent<Image>();
                    Text Equip2L = item.transform.Find("Equip2/Text").gameObject.GetComponent<Text>();
                    // For example, charaNo 7 loads Member/chara07.
                    CharaImage.sprite = Resources.Load<Sprite>("Member/chara"+wkchara.charaNo.ToString("00"));
                    Level.text = "Lv"+wkchara.level.ToString();
                    // The rebirth count shows as +N only once the member has been reborn at least
                    // once.
                    if(wkchara.tensei > 0)
                    {
                        Tensei.text = "+"+wkchara.tensei.ToString();
                    }else{
                        Tensei.text = string.Empty;
                    }
                    // Rank 0 has no rank icon, so a placeholder image is loaded instead.
                    if(wkchara.rank > 0)
                    {
                        Rank.sprite = Resources.Load<Sprite>("Icon/rank"+wkchara.rank);
                    }else{
                        Rank.sprite = Resources.Load<Sprite>("Others/NoneImage");
                    }
                    if(DataSto.language == "Japanese")
                    {
                        Name.text = "名前："+wkchara.name;
                        Job.text = "職業："+DataSto.GetJobName(wkchara.job);
                        Hp.text = "HP：";
                        Atk.text = "攻撃力：";
                        Def.text = "防御力：";
                        Spd.text = "速度：";
                    }else{
                        Name.text = "Name : "+wkchara.name;
                        Job.text = "Job : "+DataSto.GetJobName(wkchara.job);
                        Hp.text = "HP : ";
                        Atk.text = "ATK : ";
                        Def.text = "DEF : ";
                        Spd.text = "SPD : ";
                    }

                    // rato holds a bonus fraction for HP, ATK, DEF and SPD in that order. A skill
                    // number from 1 to 4 picks the stat, and that skill's level divided by 100 is
                    // the fraction; if two skills share a number, the later slot wins. Example:
                    // skill2 = 1 with sLv2 = 25 gives rato[0] = 0.25.
                    float[] rato = new float[4];
                    for (var ind2 = 0; ind2 < 4; ind2++)
                    {
                        if (wkchara.skill1 == ind2 + 1) { rato[ind2] = wkchara.sLv1 / 100.0f; }
                        if (wkchara.skill2 == ind2 + 1) { rato[ind2] = wkchara.sLv2 / 100.0f; }
                        if (wkchara.skill3 == ind2 + 1) { rato[ind2] = wkchara.sLv3 / 100.0f; }
                    }
                    // A boosted stat is shown with its bonus included and tinted cyan; with hp 200
                    // and rato[0] 0.25 the label reads HP : 250, and the int cast drops any
                    // fraction.
                    if(rato[0] > 0)
                    {
                        Hp.text += (wkchara.hp+ (int)(wkchara.hp * rato[0])).ToString();
                        Hp.color = new Color(0.0f, 1.0f, 1.0f, 1.0f);
                    }else{
                        Hp.text += wkchara.hp.ToString();
                    }
                    if(rato[1] > 0)
                    {
                        Atk.text += (wkchara.atk+ (int)(wkchara.atk * rato[1])).ToString();
                        Atk.color = new Color(0.0f, 1.0f, 1.0f, 1.0f);
                    }else{
                        Atk.text += wkchara.atk.ToString();
                    }
                    if(rato[2] > 0)
                    {
                        Def.text += (wkchara.def+ (int)(wkchara.def * rato[2])).ToString();
                        Def.color = new Color(0.0f, 1.0f, 1.0f, 1.0f);
                    }else{
                        Def.text += wkchara.def.ToString();
                    }
                    if(rato[3] > 0)
                    {
                        Spd.text += (wkchara.spd+ (int)(wkchara.spd * rato[3])).ToString();
                        Spd.color = new Color(0.0f, 1.0f, 1.0f, 1.0f);
                    }else{
                        Spd.text += wkchara.spd.ToString();
                    }
                    // Jobs 0 to 6 choose the weapon and armor icons; any other job leaves the
                    // prefab's images unchanged.
                    switch(wkchara.job)
                    {
                        case 0:Equip1.sprite = Resources.Load<Sprite>("Icon/weapon1");
                               Equip2.sprite = Resources.Load<Sprite>("Icon/armor1");break;
                        case 1:Equip1.sprite = Resources.Load<Sprite>("Icon/weapon1");
                               Equip2.sprite = Resources.Load<Sprite>("Icon/armor1");break;
                        case 2:Equip1.sprite = Resources.Load<Sprite>("Icon/weapon2");
                               Equip2.sprite = Resources.Load<Sprite>("Icon/armor1");break;
                        case 3:Equip1.sprite = Resources.Load<Sprite>("Icon/weapon3");
                               Equip2.sprite = Resources.Load<Sprite>("Icon/armor2");break;
                        case 4:Equip1.sprite = Resources.Load<Sprite>("Icon/weapon4");
                               Equip2.sprite = Resources.Load<Sprite>("Icon/armor2");break;
                        case 5:Equip1.sprite = Resources.Load<Sprite>("Icon/weapon5");
                               Equip2.sprite = Resources.Load<Sprite>("Icon/armor3");break;
                        case 6:Equip1.sprite = Resources.Load<Sprite>("Icon/weapon6");
                               Equip2.sprite = Resources.Load<Sprite>("Icon/armor3");break;
                    }
                    Equip1L.text = "Lv"+wkchara.weapon.ToString();
                    Equip2L.text = "Lv"+wkchara.armor.ToString();

                }
            }

        }
    }

    /// <summary>
    /// Receives the guild list index of the tapped row. It opens the dialog first because the
    /// following Finds only see active objects, stores the index in SelectNode for BtnConfAccept,
    /// and fills the texts from the saved member.
    /// </summary>
    public void BtnSelectConf(int ind)
    {
        ConfPanel.SetActive(true);
        Text textTitle = GameObject.Find("/Canvas/ConfPanel/Window/MsgTitle").GetComponent<Text>();
        Text textInfo = GameObject.Find("/Canvas/ConfPanel/Window/InfoText").GetComponent<Text>();
        Text textPrice = GameObject.Find("/Canvas/ConfPanel/Window/Price").GetComponent<Text>();
        Text textButtonYes = GameObject.Find("/Canvas/ConfPanel/Window/BtnYES/Text").GetComponent<Text>();
        Text textButtonNo = GameObject.Find("/Canvas/ConfPanel/Window/BtnNo/Text").GetComponent<Text>();

        SelectNode = ind;

        if(ES3.KeyExists("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString()))
        {
            string json = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString());
            StrongestGuildClass.MemberData wkchara = JsonUtility.FromJson<StrongestGuildClass.MemberData>(json);

            // The percentage of stats that will be kept, matching the ratio BtnConfAccept applies:
            // 10 at the first rebirth, 40 with tensei 3, and capped at 100 from tensei 9 on.
            int wkpercent = wkchara.tensei * 10 + 10;
            if(wkpercent > 100){wkpercent=100;}
            // The cost is one item, shown against the count owned; the count turns red when none
            // are left, although the dialog still opens.
            textPrice.text = "1 / "+DataSto.ItemList[15].ToString();
            if(DataSto.ItemList[15]>0)
            {
                textPrice.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }else{
                textPrice.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
            }

            if(DataSto.language == "Japanese")
            {
                textTitle.text = "- 転生 -";
                textInfo.text = "全ステータスが"+wkpercent.ToString()+"％になり、\nレベルが１になります。";
                textButtonYes.text = "転生する";
                textButtonYes.fontSize = 28;
                textButtonNo.text = "しない";
            }else{
                textTitle.text = "- Reincarnation -";
                textInfo.text = "All status will be "+wkpercent.ToString()+"% \nand the level will be 1.";
                textButtonYes.text = "To reincarnation";
                textButtonYes.fontSize = 22;
                textButtonNo.text = "Close";
            }
        }
    }

    /// <summary>
    /// Does nothing unless at least one of item 15 is owned and the selected member's record
    /// exists, and in that case the dialog stays open. Otherwise it rewrites the member, spends the
    /// item, removes the row and shows the result window.
    /// </summary>
    public void BtnConfAccept()
    {
        if(DataSto.ItemList[15]>0)
        {
            if(ES3.KeyExists("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString()))
            {
                string json = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString());
                StrongestGuildClass.MemberData wkchara = JsonUtility.FromJson<StrongestGuildClass.MemberData>(json);
                // Uses the count before the increment below: tensei 0 keeps 10% and tensei 3 keeps
                // 40%. The cap holds the ratio at 1 once tensei reaches 9 or more.
                float tenseiRato = 0.1f*wkchara.tensei + 0.1f;
                if(tenseiRato>1.0f){tenseiRato=1.0f;}

                wkchara.tensei++;
                // The int cast truncates, so hp 503 at a ratio of 0.1 becomes 50.
                wkchara.hp = (int)(wkchara.hp * tenseiRato);
                wkchara.atk = (int)(wkchara.atk * tenseiRato);
                wkchara.def = (int)(wkchara.def * tenseiRato);
                wkchara.spd = (int)(wkchara.spd * tenseiRato);
                // exp 8 is the same value a new MemberData starts with.
                wkchara.level = 1;
                wkchara.exp = 8;
                json = JsonUtility.ToJson(wkchara);
                // The member is saved before the item count changes, and both are written to the
                // same ES3 store.
                ES3.Save("MemberData"+DataSto.Guild_Member_ID[SelectNode].ToString(),json);
                DataSto.ItemList[15] -= 1;
                ES3.Save("ItemList", DataSto.ItemList);
                Text textItemNum = GameObject.Find("/Canvas/ItemPanel/Text").GetComponent<Text>();
                textItemNum.text = DataSto.ItemList[15].ToString();

                // Removes only the row built for this index; the other rows keep their names, so
                // later selections still match them.
                GameObject destroyobj =
                    GameObject.Find("/Canvas/TenseiList/Scroll View/Viewport/Content/CharaNode"+SelectNode.ToString("00"));
                Destroy(destroyobj);

                SelectNode = 0;
                ConfPanel.SetActive(false);
                // The window is activated before the lookups below, because Find skips inactive
                // objects.
                RebornPanel.SetActive(true);

                Image reborn_charaimage = 
                    GameObject.Find("/Canvas/RebornPanel/CharaImage").GetComponent<Image>();
                Text reborn_title = 
                    GameObject.Find("/Canvas/RebornPanel/Window/MsgTitle").GetComponent<Text>();
                Text reborn_level = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Level").GetComponent<Text>();
                Text reborn_tensei = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Tensei").GetComponent<Text>();
                Image reborn_rank = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Rank").GetComponent<Image>();
                Text reborn_name = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Name").GetComponent<Text>();
                Text reborn_job = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Job").GetComponent<Text>();
                Text reborn_hp = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Hp").GetComponent<Text>();
                Text reborn_spd = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Spd").GetComponent<Text>();
                Text reborn_atk = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Atk").GetComponent<Text>();
                Text reborn_def = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Def").GetComponent<Text>();
                Image reborn_equip1 = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Equip1").GetComponent<Image>();
                Text reborn_equip1l = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Equip1/Text").GetComponent<Text>();
                Image reborn_equip2 = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Equip2").GetComponent<Image>();
                Text reborn_equip2l = 
                    GameObject.Find("/Canvas/RebornPanel/Window/Equip2/Text").GetComponent<Text>();
                Text reborn_exp =
                    GameObject.Find("/Canvas/RebornPanel/Window/Exp").GetComponent<Text>();
                if(wkchara.rank > 0)
                {
                    reborn_rank.sprite = Resources.Load<Sprite>("Icon/rank"+wkchara.rank);
                }else{
                    reborn_rank.sprite = Resources.Load<Sprite>("Others/NoneImage");
                }
                reborn_charaimage.sprite = 
                    Resources.Load<Sprite>("Member/chara"+wkchara.charaNo.ToString("00"));
                switch(wkchara.job)
                {
                    case 0:reborn_equip1.sprite = Resources.Load<Sprite>("Icon/weapon1");
                           reborn_equip2.sprite = Resources.Load<Sprite>("Icon/armor1");break;
                    case 1:reborn_equip1.sprite = Resources.Load<Sprite>("Icon/weapon1");
                           reborn_equip2.sprite = Resources.Load<Sprite>("Icon/armor1");break;
                    case 2:reborn_equip1.sprite = Resources.Load<Sprite>("Icon/weapon2");
                           reborn_equip2.sprite = Resources.Load<Sprite>("Icon/armor1");break;
                    case 3:reborn_equip1.sprite = Resources.Load<Sprite>("Icon/weapon3");
                           reborn_equip2.sprite = Resources.Load<Sprite>("Icon/armor2");break;
                    case 4:reborn_equip1.sprite = Resources.Load<Sprite>("Icon/weapon4");
                           reborn_equip2.sprite = Resources.Load<Sprite>("Icon/armor2");break;
                    case 5:reborn_equip1.sprite = Resources.Load<Sprite>("Icon/weapon5");
                           reborn_equip2.sprite = Resources.Load<Sprite>("Icon/armor3");break;
                    case 6:reborn_equip1.sprite = Resources.Load<Sprite>("Icon/weapon6");
                           reborn_equip2.sprite = Resources.Load<Sprite>("Icon/armor3");break;
                }
                reborn_equip1l.text = "Lv"+wkchara.weapon.ToString();
                reborn_equip2l.text = "Lv"+wkchara.armor.ToString();
                if(DataSto.language == "Japanese")
                {
                    reborn_title.text = "- ステータス -";
                    reborn_level.text = "Lv："+wkchara.level.ToString();
                    reborn_tensei.text = "転生回数："+wkchara.tensei.ToString()+"回";
                    reborn_name.text = "名前："+wkchara.name;
                    reborn_job.text = "職業："+DataSto.GetJobName(wkchara.job);
                    reborn_hp.text = "HP：";
                    reborn_atk.text = "攻撃力：";
                    reborn_def.text = "守備力：";
                    reborn_spd.text = "速度：";
                    reborn_exp.text = "次のLvまで："+wkchara.exp.ToString()+" Exp";
                }else{
                    reborn_title.text = "- Status -";
                    reborn_level.text = "Lv:"+wkchara.level.ToString();
                    reborn_tensei.text = "Reincarnation:"+wkchara.tensei.ToString();
                    reborn_name.text = "Name : "+wkchara.name;
                    reborn_job.text = "Job : "+DataSto.GetJobName(wkchara.job);
                    reborn_hp.text = "HP : ";
                    reborn_atk.text = "ATK : ";
                    reborn_def.text = "DEF : ";
                    reborn_spd.text = "SPD : ";
                    reborn_exp.text = "Next Lv : "+wkchara.exp.ToString()+" Exp";
                }

                // Applies the same bonus rule as the list rows to the reduced stats; the bonus is
                // only displayed and is not saved.
                float[] rato = new float[4];
                for (var ind2 = 0; ind2 < 4; ind2++)
                {
                    if (wkchara.skill1 == ind2 + 1) { rato[ind2] = wkchara.sLv1 / 100.0f; }
                    if (wkchara.skill2 == ind2 + 1) { rato[ind2] = wkchara.sLv2 / 100.0f; }
                    if (wkchara.skill3 == ind2 + 1) { rato[ind2] = wkchara.sLv3 / 100.0f; }
                }
                if(rato[0] > 0)
                {
                    reborn_hp.text += (wkchara.hp+ (int)(wkchara.hp * rato[0])).ToString();
                    reborn_hp.color = new Color(0.0f, 1.0f, 1.0f, 1.0f);
                }else{
                    reborn_hp.text += wkchara.hp.ToString();
                    // White is set explicitly because the window is reused, and an earlier rebirth
                    // may have left the label cyan.
                    reborn_hp.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
                if(rato[1] > 0)
                {
                    reborn_atk.text += (wkchara.atk+ (int)(wkchara.atk * rato[1])).ToString();
                    reborn_atk.color = new Color(0.0f, 1.0f, 1.0f, 1.0f);
                }else{
                    reborn_atk.text += wkchara.atk.ToString();
                    reborn_atk.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
                if(rato[2] > 0)
                {
                    reborn_def.text += (wkchara.def+ (int)(wkchara.def * rato[2])).ToString();
                    reborn_def.color = new Color(0.0f, 1.0f, 1.0f, 1.0f);
                }else{
                    reborn_def.text += wkchara.def.ToString();
                    reborn_def.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
                if(rato[3] > 0)
                {
                    reborn_spd.text += (wkchara.spd+ (int)(wkchara.spd * rato[3])).ToString();
                    reborn_spd.color = new Color(0.0f, 1.0f, 1.0f, 1.0f);
                }else{
                    reborn_spd.text += wkchara.spd.ToString();
                    reborn_spd.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }

                // Plays the AudioSource's assigned clip once, at the volume set in Start.
                SoundBGM.PlayOneShot(SoundBGM.clip);
            }
        }
    }

    public void BtnConfClose()
    {
        ConfPanel.SetActive(false);
    }

    public void BtnRebornClose()
    {
        RebornPanel.SetActive(false);
    }

}
