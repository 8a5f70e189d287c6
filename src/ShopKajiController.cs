/*
 * Runs the blacksmith screen, where a guild member's weapon or armor level is raised by paying
 * materials and money. Start fills the status bar and builds one list row per saved member. A
 * row's button calls BtnSelectConf, which reloads that member from ES3, fills the panel and caches
 * the next step's costs in the itemNo, itemCnt and itemPrice fields. BtnConfAccept checks those
 * cached costs, deducts them, saves items, money and member, and starts kajiEffect, which redraws
 * the panel after a sound and a short wait. kajiFlg is false for the whole effect, so no panel
 * refresh or second upgrade can start meanwhile; the three GetRequired methods are fixed tables
 * keyed by job, kind (1 weapon, 2 armor) and current level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 武器・防具を強化する鍛冶屋のサブシーン
/// </summary>
public class ShopKajiController : MonoBehaviour
{
	/// <summary>
	/// 項目のひな形
	/// </summary>
	public RectTransform CharaNode;
	/// <summary>
	/// 鍛冶屋のパネル
	/// </summary>
	public GameObject ConfPanel;
	/// <summary>
	/// 獲得情報表示のひな形
	/// </summary>
	public GameObject PopAddText;
	/// <summary>
	/// データストレージのクラス
	/// </summary>
	private DataStorage DataSto;
	/// <summary>
	/// BGMのオーディオソース
	/// </summary>
	private AudioSource SoundBGM;
	/// <summary>
	/// 選択したメンバーのインデックス
	/// </summary>
	private int SelectNode;
	/// <summary>
	/// 武器の必要素材のアイテム番号１
	/// </summary>
	private int itemNoA1;
	/// <summary>
	/// 武器の必要素材のアイテム番号２
	/// </summary>
	private int itemNoA2;
	/// <summary>
	/// 武器の必要素材のアイテム個数１
	/// </summary>
	private int itemCntA1;
	/// <summary>
	/// 武器の必要素材のアイテム個数２
	/// </summary>
	private int itemCntA2;
	/// <summary>
	/// 武器の必要金額
	/// </summary>
	private int itemPriceA;
	/// <summary>
	/// 防具の必要素材のアイテム番号１
	/// </summary>
	private int itemNoB1;
	/// <summary>
	/// 防具の必要素材のアイテム番号２
	/// </summary>
	private int itemNoB2;
	/// <summary>
	/// 防具の必要素材のアイテム個数１
	/// </summary>
	private int itemCntB1;
	/// <summary>
	/// 防具の必要素材のアイテム個数２
	/// </summary>
	private int itemCntB2;
	/// <summary>
	/// 防具の必要金額
	/// </summary>
	private int itemPriceB;
	/// <summary>
	/// 強化の可否フラグ
	/// </summary>
	private bool kajiFlg;

    /// <summary>
    /// 初期化処理
    /// </summary>
    void Awake()
    {
		// The storage object is looked up by name, so the scene must hold an active object called
		// DataStorage carrying the component. Every later method reads money, items, language and
		// levels through DataSto.
		DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
		// The AudioSource on this same object serves two uses: its volume is set from the stored
		// setting in Start, and its clip is played once by kajiEffect for each upgrade.
		SoundBGM = GetComponent<AudioSource>();
		// Stretching the viewport's anchors over its whole parent makes the list area follow the
		// Scroll View's size, which Start may shrink when it moves the list's bottom edge.
		RectTransform scrollViewsize = GameObject.Find("/Canvas/KajiList/Scroll View/Viewport").GetComponent<RectTransform>();
		scrollViewsize.anchorMin = new Vector2(0, 0);
		scrollViewsize.anchorMax = new Vector2(1, 1);
	}

    /// <summary>
    /// 表示前処理
    /// </summary>
    void Start()
    {
		// With AdsCancel positive, the bottom button panel takes the lowest 11% of the canvas and
		// the list's bottom anchor is raised to the same 0.11, so the list sits directly above the
		// panel. Otherwise the scene's own layout stays.
		if (DataSto.AdsCancel > 0)
		{
			RectTransform rectBottomPanel = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
			rectBottomPanel.anchorMin = new Vector2(0, 0);
			rectBottomPanel.anchorMax = new Vector2(1f, 0.11f);
			RectTransform rectKajiList = GameObject.Find("/Canvas/KajiList").GetComponent<RectTransform>();
			rectKajiList.anchorMin = new Vector2(0f, 0.11f);
		}

		Text textMoney = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
		Text textFood = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();
		Text textMana = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
		Text textWait = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
		Text textCost = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();
		// N0 adds group separators for the current culture, so 12345 shows as "12,345" under an
		// English culture.
		textMoney.text = DataSto.money.ToString("N0");
		textFood.text = DataSto.food.ToString();
		textMana.text = DataSto.mana.ToString();
		// Shows waiting members over the whole guild size, for example "3 / 8".
		textWait.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
		textCost.text = DataSto.GetQuestTotalFood().ToString();

		Text textPlaceTitle = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
		Text textWndTitle = GameObject.Find("/Canvas/KajiList/ListTitle").GetComponent<Text>();
		Text textKajiLevel = GameObject.Find("/Canvas/KajiLevel").GetComponent<Text>();
		// Only the exact value "Japanese" selects Japanese text; any other language value falls
		// through to English.
		if (DataSto.language == "Japanese")
		{
			textPlaceTitle.text = "鍛冶屋";
			textWndTitle.text = "武器・防具を強化する";
			textKajiLevel.text = "鍛冶屋レベル：" + DataSto.BlacksmithLevel.ToString();
		}
		else
		{
			textPlaceTitle.text = "Blacksmith";
			textWndTitle.text = "Strengthen weapon and armor";
			textKajiLevel.text = "Blacksmith Lv" + DataSto.BlacksmithLevel.ToString();
		}

		SoundBGM.volume = DataSto.sound_volume;

		//強化用パネル設定
		ConfPanel.SetActive(false);
		// Selection and all cached costs start at zero, and kajiFlg starts true so the first row
		// press can open the panel.
		SelectNode = 0;
		itemNoA1 = 0;
		itemNoA2 = 0;
		itemCntA1 = 0;
		itemCntA2 = 0;
		itemPriceA = 0;
		itemNoB1 = 0;
		itemNoB2 = 0;
		itemCntB1 = 0;
		itemCntB2 = 0;
		itemPriceB = 0;
		kajiFlg = true;
		//メンバーリストの作成
		CreateMemberList();
	}

    /// <summary>
    /// メンバーリストの作成
    /// </summary>
    private void CreateMemberList()
    {
		RectTransform viewRect = GameObject.Find("/Canvas/KajiList/Scroll View/Viewport/Content").GetComponent<RectTransform>();
		// The loop index i is the position in Guild_Member_ID, and that index, not a count of
		// shown rows, is what names each row and is passed to BtnSelectConf.
		for (int i = 0; i < DataSto.Guild_Member_ID.Count; i++)
		{
			// Members with no saved key, and those whose level is 0 or below, get no row. Later
			// rows still keep their own i, so row names can skip numbers.
			if (ES3.KeyExists("MemberData" + DataSto.Guild_Member_ID[i].ToString()))
			{
				string data_string = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[i].ToString());
				StrongestGuildClass.MemberData memberData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(data_string);
				if (memberData.level > 0)
				{
					// SetParent with worldPositionStays false keeps the template's local layout
					// values under Content instead of preserving its world position.
					RectTransform viewMember = Instantiate(CharaNode);
					viewMember.SetParent(viewRect, false);
					// For i = 7 the row is named "CharaNode07". BtnConfAccept builds a path from
					// SelectNode in the same format to update the row, so both formats must stay
					// in step.
					viewMember.name = "CharaNode" + i.ToString("00");
					// The loop variable of a C# for statement is one shared variable, so the
					// lambda captures this per-iteration copy; capturing i itself would hand every
					// button the loop's final value.
					int memberIndex = i;
					Button btn = viewMember.GetComponentInChildren<Button>();
					btn.onClick.AddListener(() => { BtnSelectConf(memberIndex); });
					// All child lookups use fixed relative paths, so the CharaNode template must
					// contain each of these children.
					Image imgCharaIcon = viewMember.transform.Find("CharaMask/CharaImage").gameObject.GetComponent<Image>();
					Text textLevel = viewMember.transform.Find("CharaMask/Level").gameObject.GetComponent<Text>();
					Text textTensei = viewMember.transform.Find("CharaMask/Tensei").gameObject.GetComponent<Text>();
					Image imgRank = viewMember.transform.Find("Rank").gameObject.GetComponent<Image>();
					Text textName = viewMember.transform.Find("Name").gameObject.GetComponent<Text>();
					Text textJob = viewMember.transform.Find("Job").gameObject.GetComponent<Text>();
					Text textHp = viewMember.transform.Find("Hp").gameObject.GetComponent<Text>();
					Text textSpeed = viewMember.transform.Find("Spd").gameObject.GetComponent<Text>();
					Text textAtk = viewMember.transform.Find("Atk").gameObject.GetComponent<Text>();
					Text textDef = viewMember.transform.Find("Def").gameObject.GetComponent<Text>();
					Image iconWeapon = viewMember.transform.Find("Equip1").gameObject.GetComponent<Image>();
					Text textWeapon = viewMember.transform.Find("Equip1/Text").gameObject.GetComponent<Text>();
					Image iconArmor = viewMember.transform.Find("Equip2").gameObject.GetComponent<Image>();
					Text textArmor = viewMember.transform.Find("Equip2/Text").gameObject.GetComponent<Text>();
					// The portrait path pads charaNo to two digits, so charaNo 3 loads
					// "Member/chara03".
					imgCharaIcon.sprite = Resources.Load<Sprite>("Member/chara" + memberData.charaNo.ToString("00"));
					textLevel.text = "Lv" + memberData.level.ToString();
					// Rebirth count shows as "+n" only when positive; otherwise the text is
					// blanked.
					if (memberData.tensei > 0)
					{
						textTensei.text = "+" + memberData.tensei.ToString();
					}
					else
					{
						textTensei.text = string.Empty;
					}
					// Rank 0 or below shows the placeholder image instead of a rank icon.
					if (memberData.rank > 0)
					{
						imgRank.sprite = Resources.Load<Sprite>("Icon/rank" + memberData.rank.ToString());
					}
					else
					{
						imgRank.sprite = Resources.Load<Sprite>("Others/NoneImage");
					}
					if (DataSto.language == "Japanese")
					{
						textName.text = "名前：" + memberData.name;
						textJob.text = "職業：" + DataSto.GetJobName(memberData.job);
						textHp.text = "HP：";
						textAtk.text = "攻撃力：";
						textDef.text = "防御力：";
						textSpeed.text = "速度：";
					}
					else
					{
						textName.text = "Name : " + memberData.name;
						textJob.text = "Job : " + DataSto.GetJobName(memberData.job);
						textHp.text = "HP : ";
						textAtk.text = "ATK : ";
						textDef.text = "DEF : ";
						textSpeed.text = "SPD : ";
					}
					// Slot n holds the bonus fraction for skill number n + 1, which the blocks
					// below apply to HP, ATK, DEF and SPD in that order. Skill numbers outside 1
					// to 4 add nothing.
					float[] skillLv = new float[4] { 0f, 0f, 0f, 0f };
					for (int n = 0; n < 4; n++)
					{
						// The three checks run in order, so if two skill slots hold the same skill
						// number the later slot's level overwrites the earlier one.
						if (memberData.skill1 == (n + 1))
						{
							// The skill level is read as a percentage: sLv1 = 15 gives 0.15.
							skillLv[n] = (float)memberData.sLv1 / 100;
						}
						if (memberData.skill2 == (n + 1))
						{
							skillLv[n] = (float)memberData.sLv2 / 100;
						}
						if (memberData.skill3 == (n + 1))
						{
							skillLv[n] = (float)memberData.sLv3 / 100;
						}
					}
					// The boosted value is the base plus the truncated product: HP 200 with 0.15
					// gives 200 + 30 = 230, and HP 7 gives 7 + (int)1.05 = 8. Cyan text marks a
					// stat that includes a bonus.
					if (skillLv[0] > 0)
					{
						textHp.text += (memberData.hp + (int)(memberData.hp * skillLv[0])).ToString();
						textHp.color = new Color(0, 1, 1, 1);
					}
					else
					{
						textHp.text += memberData.hp.ToString();
					}
					if (skillLv[1] > 0)
					{
						textAtk.text += (memberData.atk + (int)(memberData.atk * skillLv[1])).ToString();
						textAtk.color = new Color(0, 1, 1, 1);
					}
					else
					{
						textAtk.text += memberData.atk.ToString();
					}
					if (skillLv[2] > 0)
					{
						textDef.text += (memberData.def + (int)(memberData.def * skillLv[2])).ToString();
						textDef.color = new Color(0, 1, 1, 1);
					}
					else
					{
						textDef.text += memberData.def.ToString();
					}
					if (skillLv[3] > 0)
					{
						textSpeed.text += (memberData.spd + (int)(memberData.spd * skillLv[3])).ToString();
						textSpeed.color = new Color(0, 1, 1, 1);
					}
					else
					{
						textSpeed.text += memberData.spd.ToString();
					}
					// Jobs 0 and 1 share one icon pair. A job value outside 0 to 6 matches no case
					// and keeps whatever sprites the template carries.
					switch (memberData.job)
					{
						case 0:
							iconWeapon.sprite = Resources.Load<Sprite>("Icon/weapon1");
							iconArmor.sprite = Resources.Load<Sprite>("Icon/armor1");
							break;
						case 1:
							iconWeapon.sprite = Resources.Load<Sprite>("Icon/weapon1");
							iconArmor.sprite = Resources.Load<Sprite>("Icon/armor1");
							break;
						case 2:
							iconWeapon.sprite = Resources.Load<Sprite>("Icon/weapon2");
							iconArmor.sprite = Resources.Load<Sprite>("Icon/armor1");
							break;
						case 3:
							iconWeapon.sprite = Resources.Load<Sprite>("Icon/weapon3");
							iconArmor.sprite = Resources.Load<Sprite>("Icon/armor2");
							break;
						case 4:
							iconWeapon.sprite = Resources.Load<Sprite>("Icon/weapon4");
							iconArmor.sprite = Resources.Load<Sprite>("Icon/armor2");
							break;
						case 5:
							iconWeapon.sprite = Resources.Load<Sprite>("Icon/weapon5");
							iconArmor.sprite = Resources.Load<Sprite>("Icon/armor3");
							break;
						case 6:
							iconWeapon.sprite = Resources.Load<Sprite>("Icon/weapon6");
							iconArmor.sprite = Resources.Load<Sprite>("Icon/armor3");
							break;
					}
					// Rows show the current levels; the panel instead shows the level an upgrade
					// would reach.
					textWeapon.text = "Lv" + memberData.weapon.ToString();
					textArmor.text = "Lv" + memberData.armor.ToString();
				}

			}

		}

	}

    /// <summary>
    /// 項目を選択
    /// </summary>
    public void BtnSelectConf(int ind)
    {
		// While kajiEffect runs the panel stays shut, since the effect redraws it with the
		// upgraded member's level and costs when its wait ends.
		if (!kajiFlg)
		{
			return;
		}
		// The panel is activated before the lookups because GameObject.Find returns only active
		// objects, so the window's children can't be found while it is hidden.
		ConfPanel.SetActive(true);
		Text textMsgTitle = GameObject.Find("/Canvas/ConfPanel/Window/MsgTitle").GetComponent<Text>();
		Image weaponIcon = GameObject.Find("/Canvas/ConfPanel/Window/BtnWeapon/Icon").GetComponent<Image>();
		Text weaponLv = GameObject.Find("/Canvas/ConfPanel/Window/BtnWeapon/Icon/Text").GetComponent<Text>();
		Text weaponItemTitle = GameObject.Find("/Canvas/ConfPanel/Window/BtnWeapon/ItemTitle").GetComponent<Text>();
		Image weaponItemIcon1 = GameObject.Find("/Canvas/ConfPanel/Window/BtnWeapon/Image1").GetComponent<Image>();
		Text weaponItemName1 = GameObject.Find("/Canvas/ConfPanel/Window/BtnWeapon/ItemName1").GetComponent<Text>();
		Image weaponItemIcon2 = GameObject.Find("/Canvas/ConfPanel/Window/BtnWeapon/Image2").GetComponent<Image>();
		Text weaponItemName2 = GameObject.Find("/Canvas/ConfPanel/Window/BtnWeapon/ItemName2").GetComponent<Text>();
		Image weaponItemIcon3 = GameObject.Find("/Canvas/ConfPanel/Window/BtnWeapon/Image3").GetComponent<Image>();
		Text weaponItemName3 = GameObject.Find("/Canvas/ConfPanel/Window/BtnWeapon/ItemName3").GetComponent<Text>();
		Image armorIcon = GameObject.Find("/Canvas/ConfPanel/Window/BtnArmor/Icon").GetComponent<Image>();
		Text armorLv = GameObject.Find("/Canvas/ConfPanel/Window/BtnArmor/Icon/Text").GetComponent<Text>();
		Text armorItemTitle = GameObject.Find("/Canvas/ConfPanel/Window/BtnArmor/ItemTitle").GetComponent<Text>();
		Image armorItemIcon1 = GameObject.Find("/Canvas/ConfPanel/Window/BtnArmor/Image1").GetComponent<Image>();
		Text armorItemName1 = GameObject.Find("/Canvas/ConfPanel/Window/BtnArmor/ItemName1").GetComponent<Text>();
		Image armorItemIcon2 = GameObject.Find("/Canvas/ConfPanel/Window/BtnArmor/Image2").GetComponent<Image>();
		Text armorItemName2 = GameObject.Find("/Canvas/ConfPanel/Window/BtnArmor/ItemName2").GetComponent<Text>();
		Image armorItemIcon3 = GameObject.Find("/Canvas/ConfPanel/Window/BtnArmor/Image3").GetComponent<Image>();
		Text armorItemName3 = GameObject.Find("/Canvas/ConfPanel/Window/BtnArmor/ItemName3").GetComponent<Text>();
		// SelectNode keeps the Guild_Member_ID index, which BtnConfAccept uses both to reload the
		// member and to find the row to update.
		SelectNode = ind;
		// The check at the top keeps this from clearing the busy flag while kajiEffect is still
		// running.
		kajiFlg = true;
		if (ES3.KeyExists("MemberData" + DataSto.Guild_Member_ID[ind].ToString()))
		{
			string data_string = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[ind].ToString());
			StrongestGuildClass.MemberData memberData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(data_string);
			// Same job-to-icon mapping as the list rows, so the panel shows the icons of the
			// member's row.
			switch (memberData.job)
			{
				case 0:
					weaponIcon.sprite = Resources.Load<Sprite>("Icon/weapon1");
					armorIcon.sprite = Resources.Load<Sprite>("Icon/armor1");
					break;
				case 1:
					weaponIcon.sprite = Resources.Load<Sprite>("Icon/weapon1");
					armorIcon.sprite = Resources.Load<Sprite>("Icon/armor1");
					break;
				case 2:
					weaponIcon.sprite = Resources.Load<Sprite>("Icon/weapon2");
					armorIcon.sprite = Resources.Load<Sprite>("Icon/armor1");
					break;
				case 3:
					weaponIcon.sprite = Resources.Load<Sprite>("Icon/weapon3");
					armorIcon.sprite = Resources.Load<Sprite>("Icon/armor2");
					break;
				case 4:
					weaponIcon.sprite = Resources.Load<Sprite>("Icon/weapon4");
					armorIcon.sprite = Resources.Load<Sprite>("Icon/armor2");
					break;
				case 5:
					weaponIcon.sprite = Resources.Load<Sprite>("Icon/weapon5");
					armorIcon.sprite = Resources.Load<Sprite>("Icon/armor3");
					break;
				case 6:
					weaponIcon.sprite = Resources.Load<Sprite>("Icon/weapon6");
					armorIcon.sprite = Resources.Load<Sprite>("Icon/armor3");
					break;
			}
			if (DataSto.language == "Japanese")
			{
				textMsgTitle.text = "- 武器・防具を強化する -";
				// The title font is 32 for Japanese and 26 for the longer English title.
				textMsgTitle.fontSize = 32;
				weaponItemTitle.text = "必要な素材：";
				armorItemTitle.text = "必要な素材：";
			}
			else
			{
				textMsgTitle.text = "- Strengthen weapon and armor -";
				textMsgTitle.fontSize = 26;
				weaponItemTitle.text = "Required material :";
				armorItemTitle.text = "Required material :";
			}
			//武器の強化
			itemNoA1 = 0;
			// Both weapon and armor costs are cleared first, so a side at max level keeps all
			// zeros instead of the previous member's costs.
			itemNoA2 = 0;
			itemCntA1 = 0;
			itemCntA2 = 0;
			itemPriceA = 0;
			itemNoB1 = 0;
			itemNoB2 = 0;
			itemCntB1 = 0;
			itemCntB2 = 0;
			itemPriceB = 0;
			// Levels run from 0 to 10. Below 10 the panel shows the level to be reached while
			// costs are looked up by the current level: weapon 3 shows "Lv4" and uses the level 3
			// tables.
			if (memberData.weapon < 10)
			{
				weaponLv.text = "Lv" + (memberData.weapon + 1).ToString();
				// At level 0 every table returns 0, so the 0 to 1 step costs nothing: no material
				// in slot 1, and slot 2 shows the money icon with "0".
				itemPriceA = GetRequiredPrice(memberData.job, 1, memberData.weapon);
				itemNoA1 = GetRequiredItem(memberData.job, 1, memberData.weapon, 1);
				itemCntA1 = GetRequiredItemCnt(memberData.job, 1, memberData.weapon);
				// Red marks a level that has already reached BlacksmithLevel, which BtnConfAccept
				// refuses to raise: with BlacksmithLevel 4, weapon 4 shows red and cannot be
				// upgraded.
				if (memberData.weapon < DataSto.BlacksmithLevel)
				{
					weaponLv.color = new Color(1f, 1f, 1f, 1f);
				}
				else
				{
					weaponLv.color = new Color(1f, 0f, 0f, 1f);
				}
				// Slot 1 is filled only when a first material exists, which is true for every
				// level from 1 to 9.
				if (itemNoA1 > 0)
				{
					weaponItemIcon1.sprite = Resources.Load<Sprite>("Item/" + itemNoA1.ToString("000"));
					weaponItemName1.text = " " + DataSto.GetItemName(itemNoA1) + " × " + itemCntA1.ToString();
					// ItemList is indexed directly by item number. Holding 7 of an item that needs
					// 10 turns the line red.
					if (DataSto.ItemList[itemNoA1] < itemCntA1)
					{
						weaponItemName1.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						weaponItemName1.color = new Color(1f, 1f, 1f, 1f);
					}
				}
				// The second material's count is a fixed 5 whenever one exists, and item number 0
				// means this level needs none.
				itemNoA2 = GetRequiredItem(memberData.job, 1, memberData.weapon, 2);
				itemCntA2 = 5;
				// With a second material, money goes in slot 3. Without one, money moves up to
				// slot 2 and slot 3 is blanked, so the list has no gap.
				if (itemNoA2 > 0)
				{
					weaponItemIcon2.sprite = Resources.Load<Sprite>("Item/" + itemNoA2.ToString("000"));
					weaponItemName2.text = " " + DataSto.GetItemName(itemNoA2) + " × " + itemCntA2.ToString();
					if (DataSto.ItemList[itemNoA2] < itemCntA2)
					{
						weaponItemName2.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						weaponItemName2.color = new Color(1f, 1f, 1f, 1f);
					}
					weaponItemIcon3.sprite = Resources.Load<Sprite>("Icon/money");
					weaponItemName3.text = itemPriceA.ToString("N0");
					if (DataSto.money < itemPriceA)
					{
						weaponItemName3.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						weaponItemName3.color = new Color(1f, 1f, 1f, 1f);
					}
				}
				else
				{
					weaponItemIcon2.sprite = Resources.Load<Sprite>("Icon/money");
					weaponItemName2.text = itemPriceA.ToString("N0");
					if (DataSto.money < itemPriceA)
					{
						weaponItemName2.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						weaponItemName2.color = new Color(1f, 1f, 1f, 1f);
					}
					weaponItemIcon3.sprite = Resources.Load<Sprite>("Others/NoneImage");
					weaponItemName3.text = string.Empty;
				}
			}
			else
			{
				// At level 10 no costs apply: slot 1 shows dashes by the money icon, the other
				// slots are blank, and the cached weapon costs stay at the zeros set above.
				weaponLv.text = "LvMax";
				weaponItemIcon1.sprite = Resources.Load<Sprite>("Icon/money");
				weaponItemName1.text = "----------";
				weaponItemName1.color = new Color(1f, 1f, 1f, 1f);
				weaponItemIcon2.sprite = Resources.Load<Sprite>("Others/NoneImage");
				weaponItemName2.text = string.Empty;
				weaponItemIcon3.sprite = Resources.Load<Sprite>("Others/NoneImage");
				weaponItemName3.text = string.Empty;
			}
			//防具の強化
			if (memberData.armor < 10)
			{
				// Armor follows the same steps as the weapon, with kind 2 in the tables and the B
				// fields as its cache.
				armorLv.text = "Lv" + (memberData.armor + 1).ToString();
				itemPriceB = GetRequiredPrice(memberData.job, 2, memberData.armor);
				itemNoB1 = GetRequiredItem(memberData.job, 2, memberData.armor, 1);
				itemCntB1 = GetRequiredItemCnt(memberData.job, 2, memberData.armor);
				// Armor is capped by the same BlacksmithLevel rule as the weapon.
				if (memberData.armor < DataSto.BlacksmithLevel)
				{
					armorLv.color = new Color(1f, 1f, 1f, 1f);
				}
				else
				{
					armorLv.color = new Color(1f, 0f, 0f, 1f);
				}
				if (itemNoB1 > 0)
				{
					armorItemIcon1.sprite = Resources.Load<Sprite>("Item/" + itemNoB1.ToString("000"));
					armorItemName1.text = " " + DataSto.GetItemName(itemNoB1) + " × " + itemCntB1.ToString();
					if (DataSto.ItemList[itemNoB1] < itemCntB1)
					{
						armorItemName1.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						armorItemName1.color = new Color(1f, 1f, 1f, 1f);
					}
				}
				// Second armor material, again a fixed count of 5 when the table gives a nonzero
				// item.
				itemNoB2 = GetRequiredItem(memberData.job, 2, memberData.armor, 2);
				itemCntB2 = 5;
				if (itemNoB2 > 0)
				{
					armorItemIcon2.sprite = Resources.Load<Sprite>("Item/" + itemNoB2.ToString("000"));
					armorItemName2.text = " " + DataSto.GetItemName(itemNoB2) + " × " + itemCntB2.ToString();
					if (DataSto.ItemList[itemNoB2] < itemCntB2)
					{
						armorItemName2.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						armorItemName2.color = new Color(1f, 1f, 1f, 1f);
					}
					armorItemIcon3.sprite = Resources.Load<Sprite>("Icon/money");
					armorItemName3.text = itemPriceB.ToString("N0");
					if (DataSto.money < itemPriceB)
					{
						armorItemName3.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						armorItemName3.color = new Color(1f, 1f, 1f, 1f);
					}
				}
				else
				{
					armorItemIcon2.sprite = Resources.Load<Sprite>("Icon/money");
					armorItemName2.text = itemPriceB.ToString("N0");
					if (DataSto.money < itemPriceB)
					{
						armorItemName2.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						armorItemName2.color = new Color(1f, 1f, 1f, 1f);
					}
					armorItemIcon3.sprite = Resources.Load<Sprite>("Others/NoneImage");
					armorItemName3.text = string.Empty;
				}
			}
			else
			{
				// Armor at level 10 gets the same max-level display as the weapon.
				armorLv.text = "LvMax";
				armorItemIcon1.sprite = Resources.Load<Sprite>("Icon/money");
				armorItemName1.text = "----------";
				armorItemName1.color = new Color(1f, 1f, 1f, 1f);
				armorItemIcon2.sprite = Resources.Load<Sprite>("Others/NoneImage");
				armorItemName2.text = string.Empty;
				armorItemIcon3.sprite = Resources.Load<Sprite>("Others/NoneImage");
				armorItemName3.text = string.Empty;
			}
		}
	}


	/// <summary>
	/// 武器・防具の強化を実行する
	/// </summary>
	public void BtnConfAccept(int equip)
	{
		// kajiFlg is false while an upgrade effect runs, so presses during that time do nothing.
		if (kajiFlg)
		{
			// The member is reloaded from ES3 so the level check uses the saved level rather than
			// what the panel shows.
			if (ES3.KeyExists("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString()))
			{
				string data_string = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString());
				StrongestGuildClass.MemberData memberData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(data_string);
				// Here 0 means weapon and any other value means armor, while the table methods and
				// kajiEffect use 1 for weapon and 2 for armor.
				if (equip == 0)
				{
					// BlacksmithLevel caps each step: with BlacksmithLevel 3, the weapon can go 0
					// to 1, 1 to 2 and 2 to 3, but not 3 to 4. The costs checked next are the ones
					// cached by BtnSelectConf or by the last upgrade of this member.
					if (memberData.weapon < DataSto.BlacksmithLevel)
					{
						// The first material is checked without a guard because its item number
						// and count are both 0 at the same levels (0 and 10), so that check
						// compares against 0 there.
						bool kajiOk = true;
						//アイテムチェック
						if (DataSto.ItemList[itemNoA1] < itemCntA1)
						{
							kajiOk = false;
						}
						// The second material needs the item guard because its count is 5 even
						// when the item number is 0.
						if (itemNoA2 > 0 && DataSto.ItemList[itemNoA2] < itemCntA2)
						{
							kajiOk = false;
						}
						if (DataSto.money < itemPriceA)
						{
							kajiOk = false;
						}
						if (kajiOk)
						{
							// The flag is cleared before anything is deducted and stays cleared
							// until kajiEffect's last step.
							kajiFlg = false;
							//アイテム削除
							DataSto.ItemList[itemNoA1] -= itemCntA1;
							// ItemList is saved as a whole list after both deductions.
							if (itemNoA2 > 0)
								DataSto.ItemList[itemNoA2] -= itemCntA2;
							ES3.Save<List<int>>("ItemList", DataSto.ItemList);
							//所持金を減らす
							DataSto.money -= itemPriceA;
							// Money is saved right after the deduction, though the shown amount
							// updates only when kajiEffect finishes waiting.
							ES3.Save<int>("money", DataSto.money);
							//武器レベルを上げる
							memberData.weapon++;
							// The raised level is written back under the same key, so the row, the
							// panel and later presses all see it.
							data_string = JsonUtility.ToJson(memberData);
							ES3.Save<string>("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString(), data_string);
							//必要素材
							itemPriceA = GetRequiredPrice(memberData.job, 1, memberData.weapon);
							itemNoA1 = GetRequiredItem(memberData.job, 1, memberData.weapon, 1);
							itemCntA1 = GetRequiredItemCnt(memberData.job, 1, memberData.weapon);
							itemNoA2 = GetRequiredItem(memberData.job, 1, memberData.weapon, 2);
							itemCntA2 = 5;
							//リストにも反映
							Text textLevel = GameObject.Find("/Canvas/KajiList/Scroll View/Viewport/Content/" + "CharaNode" + SelectNode.ToString("00") + "/Equip1/Text").GetComponent<Text>();
							textLevel.text = "Lv" + memberData.weapon.ToString();
							// kajiEffect receives the new level and subtracts one to show the
							// price just paid.
							StartCoroutine(kajiEffect(memberData.job, 1, memberData.weapon));
						}
					}
				}
				else
				{
					if (memberData.armor < DataSto.BlacksmithLevel)
					{
						// The armor branch runs the same checks, deductions and saves as the
						// weapon branch, using the B fields.
						bool kajiOk = true;
						//アイテムチェック
						if (DataSto.ItemList[itemNoB1] < itemCntB1)
						{
							kajiOk = false;
						}
						if (itemNoB2 > 0 && DataSto.ItemList[itemNoB2] < itemCntB2)
						{
							kajiOk = false;
						}
						if (DataSto.money < itemPriceB)
						{
							kajiOk = false;
						}
						if (kajiOk)
						{
							// Clearing the flag here blocks both BtnSelectConf and a second
							// upgrade until the effect ends.
							kajiFlg = false;
							//アイテム削除
							DataSto.ItemList[itemNoB1] -= itemCntB1;
							// Again the second material is taken only when it exists.
							if (itemNoB2 > 0)
								DataSto.ItemList[itemNoB2] -= itemCntB2;
							ES3.Save<List<int>>("ItemList", DataSto.ItemList);
							//所持金を減らす
							DataSto.money -= itemPriceB;
							ES3.Save<int>("money", DataSto.money);
							//防具レベルを上げる
							memberData.armor++;
							// The armor level is written back under the member's key.
							data_string = JsonUtility.ToJson(memberData);
							ES3.Save<string>("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString(), data_string);
							//必要素材
							itemPriceB = GetRequiredPrice(memberData.job, 2, memberData.armor);
							itemNoB1 = GetRequiredItem(memberData.job, 2, memberData.armor, 1);
							itemCntB1 = GetRequiredItemCnt(memberData.job, 2, memberData.armor);
							itemNoB2 = GetRequiredItem(memberData.job, 2, memberData.armor, 2);
							itemCntB2 = 5;
							//リストにも反映
							Text textLevel = GameObject.Find("/Canvas/KajiList/Scroll View/Viewport/Content/" + "CharaNode" + SelectNode.ToString("00") + "/Equip2/Text").GetComponent<Text>();
							textLevel.text = "Lv" + memberData.armor.ToString();
							// Kind 2 selects the armor redraw in kajiEffect.
							StartCoroutine(kajiEffect(memberData.job, 2, memberData.armor));
						}
					}
				}

			}
		}
	}

    /// <summary>
    /// 鍛冶屋のウインドウを閉じる
    /// </summary>
    public void BtnConfClose()
	{
		// Closing only hides the panel. A running kajiEffect still finishes and redraws the hidden
		// panel, because it reaches the children through Transform.Find.
		ConfPanel.SetActive(false);
	}

    /// <summary>
    /// 鍛冶屋のウインドウ操作とカウントの演出処理
    /// </summary>
    private IEnumerator kajiEffect(int job, int equip, int level)
	{
		// The source's clip plays once over whatever else is playing, scaled by the volume Start
		// set.
		SoundBGM.PlayOneShot(SoundBGM.clip);
		// For these 2.5 seconds the panel keeps its old text and kajiFlg stays false.
		yield return new WaitForSeconds(2.5f);
		// Kind 1 redraws the weapon side. Any other value redraws the armor side; BtnConfAccept
		// passes 1 or 2.
		if (equip == 1)
		{

			//金額
			RectTransform rectMoneyPanel = GameObject.Find("/Canvas/StatePanel/MoneyPanel").GetComponent<RectTransform>();
			// The popup shows the amount just paid, the price of the level before the upgrade.
			GameObject itemAddPoint = Instantiate(PopAddText, transform.position, transform.rotation);
			// worldPositionStays false places the popup by its own local layout under the money
			// panel.
			itemAddPoint.transform.SetParent(rectMoneyPanel.transform, false);
			// For job 2 going from weapon 3 to 4, level is 4, GetRequiredPrice(2, 1, 3) = 2500,
			// and the popup shows "-2,500".
			itemAddPoint.GetComponent<AddTextCntroller>().AddPoint = "-" + GetRequiredPrice(job, 1, level - 1).ToString("N0");
			Text textMoney = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
			// The money shown lags behind the deduction and updates only here, after the wait.
			textMoney.text = DataSto.money.ToString("N0");

			//武器
			Text weaponLv = ConfPanel.transform.Find("Window/BtnWeapon/Icon/Text").GetComponent<Text>();
			// These lookups go through ConfPanel.transform.Find rather than GameObject.Find,
			// because Transform.Find also reaches inactive children, so the redraw works even if
			// the panel was closed during the wait.
			Image weaponItemIcon1 = ConfPanel.transform.Find("Window/BtnWeapon/Image1").GetComponent<Image>();
			Text weaponItemName1 = ConfPanel.transform.Find("Window/BtnWeapon/ItemName1").GetComponent<Text>();
			Image weaponItemIcon2 = ConfPanel.transform.Find("Window/BtnWeapon/Image2").GetComponent<Image>();
			Text weaponItemName2 = ConfPanel.transform.Find("Window/BtnWeapon/ItemName2").GetComponent<Text>();
			Image weaponItemIcon3 = ConfPanel.transform.Find("Window/BtnWeapon/Image3").GetComponent<Image>();
			Text weaponItemName3 = ConfPanel.transform.Find("Window/BtnWeapon/ItemName3").GetComponent<Text>();
			// The same display rules as BtnSelectConf, using the level passed in and the costs
			// BtnConfAccept already recomputed for it.
			if (level < 10)
			{
				weaponLv.text = "Lv" + (level + 1).ToString();
				// With BlacksmithLevel 4 and a new level of 4, the next level shows red because
				// another upgrade is now blocked.
				if (level < DataSto.BlacksmithLevel)
				{
					weaponLv.color = new Color(1f, 1f, 1f, 1f);
				}
				else
				{
					weaponLv.color = new Color(1f, 0f, 0f, 1f);
				}
				if (itemNoA1 > 0)
				{
					weaponItemIcon1.sprite = Resources.Load<Sprite>("Item/" + itemNoA1.ToString("000"));
					weaponItemName1.text = " " + DataSto.GetItemName(itemNoA1) + " × " + itemCntA1.ToString();
					if (DataSto.ItemList[itemNoA1] < itemCntA1)
					{
						weaponItemName1.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						weaponItemName1.color = new Color(1f, 1f, 1f, 1f);
					}
				}
				if (itemNoA2 > 0)
				{
					weaponItemIcon2.sprite = Resources.Load<Sprite>("Item/" + itemNoA2.ToString("000"));
					weaponItemName2.text = " " + DataSto.GetItemName(itemNoA2) + " × " + itemCntA2.ToString();
					if (DataSto.ItemList[itemNoA2] < itemCntA2)
					{
						weaponItemName2.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						weaponItemName2.color = new Color(1f, 1f, 1f, 1f);
					}
					weaponItemIcon3.sprite = Resources.Load<Sprite>("Icon/money");
					weaponItemName3.text = itemPriceA.ToString("N0");
					if (DataSto.money < itemPriceA)
					{
						weaponItemName3.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						weaponItemName3.color = new Color(1f, 1f, 1f, 1f);
					}
				}
				else
				{
					weaponItemIcon2.sprite = Resources.Load<Sprite>("Icon/money");
					weaponItemName2.text = itemPriceA.ToString("N0");
					if (DataSto.money < itemPriceA)
					{
						weaponItemName2.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						weaponItemName2.color = new Color(1f, 1f, 1f, 1f);
					}
					weaponItemIcon3.sprite = Resources.Load<Sprite>("Others/NoneImage");
					weaponItemName3.text = string.Empty;
				}
			}
			else
			{
				// This branch is reached when the upgrade just took the weapon to level 10.
				weaponLv.text = "LvMax";
				weaponItemIcon1.sprite = Resources.Load<Sprite>("Icon/money");
				weaponItemName1.text = "----------";
				weaponItemName1.color = new Color(1f, 1f, 1f, 1f);
				weaponItemIcon2.sprite = Resources.Load<Sprite>("Others/NoneImage");
				weaponItemName2.text = string.Empty;
				weaponItemIcon3.sprite = Resources.Load<Sprite>("Others/NoneImage");
				weaponItemName3.text = string.Empty;
			}
		}
		else
		{

			//金額
			RectTransform rectMoneyPanel = GameObject.Find("/Canvas/StatePanel/MoneyPanel").GetComponent<RectTransform>();
			// Armor popup, built the same way under the money panel.
			GameObject itemAddPoint = Instantiate(PopAddText, transform.position, transform.rotation);
			itemAddPoint.transform.SetParent(rectMoneyPanel.transform, false);
			// The price for the armor level before the upgrade, the amount just taken.
			itemAddPoint.GetComponent<AddTextCntroller>().AddPoint = "-" + GetRequiredPrice(job, 2, level - 1).ToString("N0");
			Text textMoney = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
			textMoney.text = DataSto.money.ToString("N0");

			//防具
			Text armorLv = ConfPanel.transform.Find("Window/BtnArmor/Icon/Text").GetComponent<Text>();
			// Transform-relative lookups again, so the redraw also reaches a closed panel.
			Image armorItemIcon1 = ConfPanel.transform.Find("Window/BtnArmor/Image1").GetComponent<Image>();
			Text armorItemName1 = ConfPanel.transform.Find("Window/BtnArmor/ItemName1").GetComponent<Text>();
			Image armorItemIcon2 = ConfPanel.transform.Find("Window/BtnArmor/Image2").GetComponent<Image>();
			Text armorItemName2 = ConfPanel.transform.Find("Window/BtnArmor/ItemName2").GetComponent<Text>();
			Image armorItemIcon3 = ConfPanel.transform.Find("Window/BtnArmor/Image3").GetComponent<Image>();
			Text armorItemName3 = ConfPanel.transform.Find("Window/BtnArmor/ItemName3").GetComponent<Text>();
			// The armor redraw follows the same rules, with the B cache filled for the new level.
			if (level < 10)
			{
				armorLv.text = "Lv" + (level + 1).ToString();
				if (level < DataSto.BlacksmithLevel)
				{
					armorLv.color = new Color(1f, 1f, 1f, 1f);
				}
				else
				{
					armorLv.color = new Color(1f, 0f, 0f, 1f);
				}
				if (itemNoB1 > 0)
				{
					armorItemIcon1.sprite = Resources.Load<Sprite>("Item/" + itemNoB1.ToString("000"));
					armorItemName1.text = " " + DataSto.GetItemName(itemNoB1) + " × " + itemCntB1.ToString();
					if (DataSto.ItemList[itemNoB1] < itemCntB1)
					{
						armorItemName1.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						armorItemName1.color = new Color(1f, 1f, 1f, 1f);
					}
				}
				if (itemNoB2 > 0)
				{
					armorItemIcon2.sprite = Resources.Load<Sprite>("Item/" + itemNoB2.ToString("000"));
					armorItemName2.text = " " + DataSto.GetItemName(itemNoB2) + " × " + itemCntB2.ToString();
					if (DataSto.ItemList[itemNoB2] < itemCntB2)
					{
						armorItemName2.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						armorItemName2.color = new Color(1f, 1f, 1f, 1f);
					}
					armorItemIcon3.sprite = Resources.Load<Sprite>("Icon/money");
					armorItemName3.text = itemPriceB.ToString("N0");
					if (DataSto.money < itemPriceB)
					{
						armorItemName3.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						armorItemName3.color = new Color(1f, 1f, 1f, 1f);
					}
				}
				else
				{
					armorItemIcon2.sprite = Resources.Load<Sprite>("Icon/money");
					armorItemName2.text = itemPriceB.ToString("N0");
					if (DataSto.money < itemPriceB)
					{
						armorItemName2.color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						armorItemName2.color = new Color(1f, 1f, 1f, 1f);
					}
					armorItemIcon3.sprite = Resources.Load<Sprite>("Others/NoneImage");
					armorItemName3.text = string.Empty;
				}
			}
			else
			{
				// This branch is reached when the upgrade just took the armor to level 10.
				armorLv.text = "LvMax";
				armorItemIcon1.sprite = Resources.Load<Sprite>("Icon/money");
				armorItemName1.text = "----------";
				armorItemName1.color = new Color(1f, 1f, 1f, 1f);
				armorItemIcon2.sprite = Resources.Load<Sprite>("Others/NoneImage");
				armorItemName2.text = string.Empty;
				armorItemIcon3.sprite = Resources.Load<Sprite>("Others/NoneImage");
				armorItemName3.text = string.Empty;
			}
		}
		// The flag is restored only after the redraw, so the panel and further upgrades stay
		// locked until the new costs are shown.
		kajiFlg = true;
	}

    /// <summary>
    /// 武器・防具の必要素材(アイテム番号)を取得して返す
    /// </summary>
    private int GetRequiredItem(int job, int equip, int level, int ind)
	{
		// 0 stands for "no material" and is returned whenever no case matches: level 0, level 10
		// or above, or a second material at a level that defines none.
		int itemNo = 0;
		if (equip == 1)
		{
			// Weapon tables exist for jobs 2 to 6 and a default. In every one the first material
			// is item 16 at levels 1 and 2, 17 at 3 and 4, 18 at 5 and 6, then 19, 20 and 21 at
			// levels 7, 8 and 9.
			switch (job)
			{
				case 2:
					switch (level)
					{
						// For job 2, levels 1 to 4 have no second material.
						case 1:
							if (ind == 1) itemNo = 16;
							break;
						case 2:
							if (ind == 1) itemNo = 16;
							break;
						case 3:
							if (ind == 1) itemNo = 17;
							break;
						case 4:
							if (ind == 1) itemNo = 17;
							break;
						case 5:
							if (ind == 1) itemNo = 18;
							else itemNo = 65;
							break;
						case 6:
							if (ind == 1) itemNo = 18;
							else itemNo = 69;
							break;
						case 7:
							if (ind == 1) itemNo = 19;
							else itemNo = 76;
							break;
						case 8:
							if (ind == 1) itemNo = 20;
							else itemNo = 89;
							break;
						case 9:
							if (ind == 1) itemNo = 21;
							else itemNo = 106;
							break;
					}
					break;
				case 3:
					switch (level)
					{
						// For job 3, only the even levels from 2 to 8 and level 9 name a second
						// material.
						case 1:
							if (ind == 1) itemNo = 16;
							break;
						case 2:
							if (ind == 1) itemNo = 16;
							else itemNo = 32;
							break;
						case 3:
							if (ind == 1) itemNo = 17;
							break;
						case 4:
							if (ind == 1) itemNo = 17;
							else itemNo = 42;
							break;
						case 5:
							if (ind == 1) itemNo = 18;
							break;
						case 6:
							if (ind == 1) itemNo = 18;
							else itemNo = 51;
							break;
						case 7:
							if (ind == 1) itemNo = 19;
							break;
						case 8:
							if (ind == 1) itemNo = 20;
							else itemNo = 83;
							break;
						case 9:
							if (ind == 1) itemNo = 21;
							else itemNo = 87;
							break;
					}
					break;
				case 4:
					switch (level)
					{
						case 1:
							if (ind == 1) itemNo = 16;
							break;
						case 2:
							if (ind == 1) itemNo = 16;
							else itemNo = 40;
							break;
						case 3:
							if (ind == 1) itemNo = 17;
							break;
						case 4:
							if (ind == 1) itemNo = 17;
							else itemNo = 46;
							break;
						case 5:
							if (ind == 1) itemNo = 18;
							break;
						case 6:
							if (ind == 1) itemNo = 18;
							else itemNo = 54;
							break;
						case 7:
							if (ind == 1) itemNo = 19;
							else itemNo = 63;
							break;
						case 8:
							if (ind == 1) itemNo = 20;
							else itemNo = 74;
							break;
						case 9:
							if (ind == 1) itemNo = 21;
							else itemNo = 84;
							break;
					}
					break;
				case 5:
					switch (level)
					{
						case 1:
							if (ind == 1) itemNo = 16;
							break;
						case 2:
							if (ind == 1) itemNo = 16;
							else itemNo = 36;
							break;
						case 3:
							if (ind == 1) itemNo = 17;
							break;
						case 4:
							if (ind == 1) itemNo = 17;
							else itemNo = 48;
							break;
						case 5:
							if (ind == 1) itemNo = 18;
							break;
						case 6:
							if (ind == 1) itemNo = 18;
							else itemNo = 61;
							break;
						case 7:
							if (ind == 1) itemNo = 19;
							break;
						case 8:
							if (ind == 1) itemNo = 20;
							else itemNo = 68;
							break;
						case 9:
							if (ind == 1) itemNo = 21;
							else itemNo = 73;
							break;
					}
					break;
				case 6:
					switch (level)
					{
						case 1:
							if (ind == 1) itemNo = 16;
							break;
						case 2:
							if (ind == 1) itemNo = 16;
							else itemNo = 31;
							break;
						case 3:
							if (ind == 1) itemNo = 17;
							break;
						case 4:
							if (ind == 1) itemNo = 17;
							else itemNo = 41;
							break;
						case 5:
							if (ind == 1) itemNo = 18;
							break;
						case 6:
							if (ind == 1) itemNo = 18;
							else itemNo = 59;
							break;
						case 7:
							if (ind == 1) itemNo = 19;
							else itemNo = 66;
							break;
						case 8:
							if (ind == 1) itemNo = 20;
							else itemNo = 85;
							break;
						case 9:
							if (ind == 1) itemNo = 21;
							else itemNo = 107;
							break;
					}
					break;
				// The default table covers jobs 0 and 1 and any other job value not listed above.
				default:
					switch (level)
					{
						case 1:
							if (ind == 1) itemNo = 16;
							break;
						case 2:
							if (ind == 1) itemNo = 16;
							else itemNo = 37;
							break;
						case 3:
							if (ind == 1) itemNo = 17;
							break;
						case 4:
							if (ind == 1) itemNo = 17;
							else itemNo = 45;
							break;
						case 5:
							if (ind == 1) itemNo = 18;
							break;
						case 6:
							if (ind == 1) itemNo = 18;
							break;
						case 7:
							if (ind == 1) itemNo = 19;
							break;
						case 8:
							if (ind == 1) itemNo = 20;
							else itemNo = 75;
							break;
						case 9:
							if (ind == 1) itemNo = 21;
							else itemNo = 93;
							break;
					}
					break;
			}
		}
		else
		{
			// Armor uses three tables: jobs 3 and 4 share one, jobs 5 and 6 share one, and every
			// other job uses the last. They follow the same first-material ladder as the weapons.
			if (job == 3 || job == 4)
			{
				switch (level)
				{
					case 1:
						if (ind == 1) itemNo = 16;
						break;
					case 2:
						if (ind == 1) itemNo = 16;
						else itemNo = 35;
						break;
					case 3:
						if (ind == 1) itemNo = 17;
						break;
					case 4:
						if (ind == 1) itemNo = 17;
						else itemNo = 43;
						break;
					case 5:
						if (ind == 1) itemNo = 18;
						break;
					case 6:
						if (ind == 1) itemNo = 18;
						else itemNo = 60;
						break;
					case 7:
						if (ind == 1) itemNo = 19;
						else itemNo = 88;
						break;
					case 8:
						if (ind == 1) itemNo = 20;
						else itemNo = 95;
						break;
					case 9:
						if (ind == 1) itemNo = 21;
						else itemNo = 99;
						break;
				}
			}
			else if (job == 5 || job == 6)
			{
				switch (level)
				{
					case 1:
						if (ind == 1) itemNo = 16;
						break;
					case 2:
						if (ind == 1) itemNo = 16;
						else itemNo = 33;
						break;
					case 3:
						if (ind == 1) itemNo = 17;
						break;
					case 4:
						if (ind == 1) itemNo = 17;
						else itemNo = 49;
						break;
					case 5:
						if (ind == 1) itemNo = 18;
						break;
					case 6:
						if (ind == 1) itemNo = 18;
						else itemNo = 67;
						break;
					case 7:
						if (ind == 1) itemNo = 19;
						break;
					case 8:
						if (ind == 1) itemNo = 20;
						else itemNo = 72;
						break;
					case 9:
						if (ind == 1) itemNo = 21;
						else itemNo = 91;
						break;
				}
			}
			else
			{
				// In the last armor table every level from 2 to 9 names a second material.
				switch (level)
				{
					case 1:
						if (ind == 1) itemNo = 16;
						break;
					case 2:
						if (ind == 1) itemNo = 16;
						else itemNo = 38;
						break;
					case 3:
						if (ind == 1) itemNo = 17;
						else itemNo = 44;
						break;
					case 4:
						if (ind == 1) itemNo = 17;
						else itemNo = 53;
						break;
					case 5:
						if (ind == 1) itemNo = 18;
						else itemNo = 56;
						break;
					case 6:
						if (ind == 1) itemNo = 18;
						else itemNo = 70;
						break;
					case 7:
						if (ind == 1) itemNo = 19;
						else itemNo = 86;
						break;
					case 8:
						if (ind == 1) itemNo = 20;
						else itemNo = 94;
						break;
					case 9:
						if (ind == 1) itemNo = 21;
						else itemNo = 104;
						break;
				}
			}
		}
		// Callers store this in itemNoA1/A2 or itemNoB1/B2 and treat a positive value as a
		// required item.
		return itemNo;
	}



	/// <summary>
	/// 武器・防具の必要素材(アイテム個数)を取得して返す
	/// </summary>
	private int GetRequiredItemCnt(int job, int equip, int level)
	{
		// The count applies to the first material only; callers fix the second at 5. Level 0 or 10
		// gives 0, which matches the 0 item number at those levels.
		int itemCnt = 0;
		if (equip == 1)
		{
			switch (job)
			{
				// For example, job 2 needs 20 of its first weapon material at level 2 and 15 at
				// level 9.
				case 2:
					switch (level)
					{
						case 1:
							itemCnt = 10;
							break;
						case 2:
							itemCnt = 20;
							break;
						case 3:
							itemCnt = 10;
							break;
						case 4:
							itemCnt = 20;
							break;
						case 5:
							itemCnt = 10;
							break;
						case 6:
							itemCnt = 15;
							break;
						case 7:
							itemCnt = 15;
							break;
						case 8:
							itemCnt = 15;
							break;
						case 9:
							itemCnt = 15;
							break;
					}
					break;
				case 3:
					switch (level)
					{
						case 1:
							itemCnt = 4;
							break;
						case 2:
							itemCnt = 8;
							break;
						case 3:
							itemCnt = 4;
							break;
						case 4:
							itemCnt = 8;
							break;
						case 5:
							itemCnt = 4;
							break;
						case 6:
							itemCnt = 8;
							break;
						case 7:
							itemCnt = 8;
							break;
						case 8:
							itemCnt = 8;
							break;
						case 9:
							itemCnt = 8;
							break;
					}
					break;
				case 4:
					switch (level)
					{
						case 1:
							itemCnt = 3;
							break;
						case 2:
							itemCnt = 5;
							break;
						case 3:
							itemCnt = 3;
							break;
						case 4:
							itemCnt = 5;
							break;
						case 5:
							itemCnt = 3;
							break;
						case 6:
							itemCnt = 5;
							break;
						case 7:
							itemCnt = 8;
							break;
						case 8:
							itemCnt = 8;
							break;
						case 9:
							itemCnt = 8;
							break;
					}
					break;
				case 5:
					switch (level)
					{
						case 1:
							itemCnt = 3;
							break;
						case 2:
							itemCnt = 3;
							break;
						case 3:
							itemCnt = 3;
							break;
						case 4:
							itemCnt = 3;
							break;
						case 5:
							itemCnt = 6;
							break;
						case 6:
							itemCnt = 6;
							break;
						case 7:
							itemCnt = 12;
							break;
						case 8:
							itemCnt = 12;
							break;
						case 9:
							itemCnt = 12;
							break;
					}
					break;
				case 6:
					switch (level)
					{
						case 1:
							itemCnt = 5;
							break;
						case 2:
							itemCnt = 8;
							break;
						case 3:
							itemCnt = 5;
							break;
						case 4:
							itemCnt = 8;
							break;
						case 5:
							itemCnt = 5;
							break;
						case 6:
							itemCnt = 10;
							break;
						case 7:
							itemCnt = 12;
							break;
						case 8:
							itemCnt = 13;
							break;
						case 9:
							itemCnt = 15;
							break;
					}
					break;
				// The default table covers jobs 0 and 1 and any job not listed.
				default:
					switch (level)
					{
						case 1:
							itemCnt = 5;
							break;
						case 2:
							itemCnt = 10;
							break;
						case 3:
							itemCnt = 5;
							break;
						case 4:
							itemCnt = 10;
							break;
						case 5:
							itemCnt = 5;
							break;
						case 6:
							itemCnt = 10;
							break;
						case 7:
							itemCnt = 10;
							break;
						case 8:
							itemCnt = 10;
							break;
						case 9:
							itemCnt = 10;
							break;
					}
					break;
			}
		}
		else
		{
			// Armor counts step up at level 7: from 5 to 10 for jobs 3 and 4, from 3 to 5 for jobs
			// 5 and 6, and from 10 to 20 for all other jobs.
			if (job == 3 || job == 4)
			{
				switch (level)
				{
					case 1:
						itemCnt = 5;
						break;
					case 2:
						itemCnt = 5;
						break;
					case 3:
						itemCnt = 5;
						break;
					case 4:
						itemCnt = 5;
						break;
					case 5:
						itemCnt = 5;
						break;
					case 6:
						itemCnt = 5;
						break;
					case 7:
						itemCnt = 10;
						break;
					case 8:
						itemCnt = 10;
						break;
					case 9:
						itemCnt = 10;
						break;
				}
			}
			else if (job == 5 || job == 6)
			{
				switch (level)
				{
					case 1:
						itemCnt = 3;
						break;
					case 2:
						itemCnt = 3;
						break;
					case 3:
						itemCnt = 3;
						break;
					case 4:
						itemCnt = 3;
						break;
					case 5:
						itemCnt = 3;
						break;
					case 6:
						itemCnt = 3;
						break;
					case 7:
						itemCnt = 5;
						break;
					case 8:
						itemCnt = 5;
						break;
					case 9:
						itemCnt = 5;
						break;
				}
			}
			else
			{
				switch (level)
				{
					case 1:
						itemCnt = 10;
						break;
					case 2:
						itemCnt = 10;
						break;
					case 3:
						itemCnt = 10;
						break;
					case 4:
						itemCnt = 10;
						break;
					case 5:
						itemCnt = 10;
						break;
					case 6:
						itemCnt = 10;
						break;
					case 7:
						itemCnt = 20;
						break;
					case 8:
						itemCnt = 20;
						break;
					case 9:
						itemCnt = 20;
						break;
				}
			}
		}
		return itemCnt;
	}

    /// <summary>
    /// 武器・防具の強化の必要金額を取得して返す
    /// </summary>
    private int GetRequiredPrice(int job, int equip, int level)
	{
		// Returns 0 outside levels 1 to 9. This is why the first upgrade is free and why the
		// cached price stays 0 at max level.
		int costPrice = 0;
		if (equip == 1)
		{
			// Each weapon table rises with level: job 2 goes from 500 at level 1 to 48100 at level
			// 9.
			switch (job)
			{
				case 2:
					switch (level)
					{
						case 1:
							costPrice = 500;
							break;
						case 2:
							costPrice = 1300;
							break;
						case 3:
							costPrice = 2500;
							break;
						case 4:
							costPrice = 4400;
							break;
						case 5:
							costPrice = 7600;
							break;
						case 6:
							costPrice = 12700;
							break;
						case 7:
							costPrice = 20300;
							break;
						case 8:
							costPrice = 31700;
							break;
						case 9:
							costPrice = 48100;
							break;
					}
					break;
				case 3:
					switch (level)
					{
						case 1:
							costPrice = 300;
							break;
						case 2:
							costPrice = 950;
							break;
						case 3:
							costPrice = 1850;
							break;
						case 4:
							costPrice = 3250;
							break;
						case 5:
							costPrice = 5500;
							break;
						case 6:
							costPrice = 9050;
							break;
						case 7:
							costPrice = 14400;
							break;
						case 8:
							costPrice = 22550;
							break;
						case 9:
							costPrice = 34300;
							break;
					}
					break;
				case 4:
					switch (level)
					{
						case 1:
							costPrice = 400;
							break;
						case 2:
							costPrice = 1100;
							break;
						case 3:
							costPrice = 2160;
							break;
						case 4:
							costPrice = 3900;
							break;
						case 5:
							costPrice = 6700;
							break;
						case 6:
							costPrice = 11100;
							break;
						case 7:
							costPrice = 17500;
							break;
						case 8:
							costPrice = 26700;
							break;
						case 9:
							costPrice = 40000;
							break;
					}
					break;
				case 5:
					switch (level)
					{
						case 1:
							costPrice = 350;
							break;
						case 2:
							costPrice = 1100;
							break;
						case 3:
							costPrice = 2100;
							break;
						case 4:
							costPrice = 3650;
							break;
						case 5:
							costPrice = 6380;
							break;
						case 6:
							costPrice = 10860;
							break;
						case 7:
							costPrice = 17450;
							break;
						case 8:
							costPrice = 27250;
							break;
						case 9:
							costPrice = 41480;
							break;
					}
					break;
				case 6:
					switch (level)
					{
						case 1:
							costPrice = 600;
							break;
						case 2:
							costPrice = 1600;
							break;
						case 3:
							costPrice = 3100;
							break;
						case 4:
							costPrice = 5400;
							break;
						case 5:
							costPrice = 8900;
							break;
						case 6:
							costPrice = 14200;
							break;
						case 7:
							costPrice = 22000;
							break;
						case 8:
							costPrice = 33300;
							break;
						case 9:
							costPrice = 49600;
							break;
					}
					break;
				// The default weapon prices apply to jobs 0 and 1 and any job not listed.
				default:
					switch (level)
					{
						case 1:
							costPrice = 400;
							break;
						case 2:
							costPrice = 1200;
							break;
						case 3:
							costPrice = 2300;
							break;
						case 4:
							costPrice = 4000;
							break;
						case 5:
							costPrice = 6700;
							break;
						case 6:
							costPrice = 10900;
							break;
						case 7:
							costPrice = 17100;
							break;
						case 8:
							costPrice = 26300;
							break;
						case 9:
							costPrice = 39500;
							break;
					}
					break;
			}
		}
		else
		{
			// Armor prices use the same three job groups as the material tables.
			if (job == 3 || job == 4)
			{
				switch (level)
				{
					case 1:
						costPrice = 500;
						break;
					case 2:
						costPrice = 1500;
						break;
					case 3:
						costPrice = 2900;
						break;
					case 4:
						costPrice = 4950;
						break;
					case 5:
						costPrice = 8100;
						break;
					case 6:
						costPrice = 13050;
						break;
					case 7:
						costPrice = 20200;
						break;
					case 8:
						costPrice = 30650;
						break;
					case 9:
						costPrice = 45600;
						break;
				}
			}
			else if (job == 5 || job == 6)
			{
				// The armor prices for jobs 5 and 6 hold the same values as the default weapon
				// table.
				switch (level)
				{
					case 1:
						costPrice = 400;
						break;
					case 2:
						costPrice = 1200;
						break;
					case 3:
						costPrice = 2300;
						break;
					case 4:
						costPrice = 4000;
						break;
					case 5:
						costPrice = 6700;
						break;
					case 6:
						costPrice = 10900;
						break;
					case 7:
						costPrice = 17100;
						break;
					case 8:
						costPrice = 26300;
						break;
					case 9:
						costPrice = 39500;
						break;
				}
			}
			else
			{
				switch (level)
				{
					case 1:
						costPrice = 600;
						break;
					case 2:
						costPrice = 1800;
						break;
					case 3:
						costPrice = 3500;
						break;
					case 4:
						costPrice = 6100;
						break;
					case 5:
						costPrice = 10000;
						break;
					case 6:
						costPrice = 15900;
						break;
					case 7:
						costPrice = 24600;
						break;
					case 8:
						costPrice = 37300;
						break;
					case 9:
						costPrice = 55500;
						break;
				}
			}
		}
		// BtnSelectConf and BtnConfAccept cache this value for the member's current level, and
		// kajiEffect calls it with the level before an upgrade to show the amount paid.
		return costPrice;
	}

}
