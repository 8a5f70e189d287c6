/*
 * Shows the guild's members as a scrolling list of cards and lets the player inspect, rename or
 * dismiss one. Each member is stored through Easy Save (ES3) as a JSON string under the key
 * "MemberData" plus its ID from DataSto.Guild_Member_ID, and every handler reloads that string
 * instead of keeping a copy in memory. Awake finds the shared DataStorage object, Start fills the
 * status texts and builds the list, and a card's button calls BtnSelectChara, which records the
 * chosen list index in SelectNode. The rename and dismiss handlers then act on that index, so they
 * rely on a card having been selected first. Dismissing deletes the record, shrinks and saves the
 * ID and state lists, and rebuilds the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

public class MemberController : MonoBehaviour
{
	/// <summary>
	/// Template card that CreateMemberList clones once per stored member. Each clone must have the
	/// child paths looked up there, such as CharaMask/CharaImage, Name and Equip1/Text.
	/// </summary>
	public RectTransform CharaNode;
	/// <summary>
	/// Parent of the cloned cards. BtnInputName reaches a card through the scene path
	/// ".../Viewport/Content/CharaNodeNN", so this must be that Content object.
	/// </summary>
	public RectTransform Content;
	public GameObject ConfPanel;
	public GameObject InputPanel;
	public GameObject BreakConfPanel;
	public GameObject EndPanel;
	
	private DataStorage DataSto;
	/// <summary>
	/// Index into DataSto.Guild_Member_ID of the member last opened in the details panel.
	/// BtnInputConf, BtnInputName and BtnBreakYes all read it, and it stays 0 until a card is
	/// pressed.
	/// </summary>
	private int SelectNode;

	// Use this for initialization
	void Awake()
	{
		// データストレージ呼び出し
		DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
		
		// Anchors from 0 to 1 on both axes stretch the viewport over the whole scroll view.
		RectTransform rt = GameObject.Find("/Canvas/MemberList/Scroll View/Viewport").GetComponent<RectTransform>();
		rt.anchorMin = new Vector2(0f, 0f);
		rt.anchorMax = new Vector2(1f, 1f);
	}
	
	void Start()
	{
		// Runs after Awake, so DataSto is already set. When AdsCancel is positive, the button
		// panel takes the bottom 11% of the canvas height and the member list starts just above
		// it, at 0.11.
		if(DataSto.AdsCancel > 0)
		{
			RectTransform rt1 = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
			rt1.anchorMin = new Vector2(0f, 0f);
			rt1.anchorMax = new Vector2(1f, 0.11f);
			
			RectTransform rt2 = GameObject.Find("/Canvas/MemberList").GetComponent<RectTransform>();
			rt2.anchorMin = new Vector2(0f, 0.11f);
		}
		
		Text _MoneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();//所持金テキスト呼び出し
		Text _FoodText = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();//食料テキスト呼び出し
		Text _ManaText = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();//魔法力テキスト呼び出し
		Text _WaitText = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();//待機メンバー呼び出し
		Text _CostText = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();//ZENI消費量呼び出し
		
		// The "N0" format adds the current culture's group separators and drops decimals, so
		// 1234567 can show as 1,234,567.
		_MoneyText.text = DataSto.money.ToString("N0");
		_FoodText.text = DataSto.food.ToString();
		_ManaText.text = DataSto.mana.ToString();
		// Waiting members over all members, for example "3 / 8".
		_WaitText.text = DataSto.GetWaitMember().ToString()+" / "+DataSto.Guild_Member_ID.Count.ToString();
		_CostText.text = DataSto.GetQuestTotalFood().ToString();
		
		// 宿舎レベル表示
		Text text_Place = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
		Text text_ScrollHead = GameObject.Find("/Canvas/MemberList/ListTitle").GetComponent<Text>();
		Text text_RoomStatus = GameObject.Find("/Canvas/RoomText").GetComponent<Text>();
		
		if(DataSto.language == "Japanese")
		{
			text_Place.text = "宿舎";
			text_ScrollHead.text = "ギルドメンバー";
			// The room status compares the member count with Max_Member, for example 8 members in
			// a room limit of 10 shows as 8/10.
			text_RoomStatus.text = "宿舎Lv"+DataSto.DormitoryLevel.ToString() + "\n部屋状況（" + DataSto.Guild_Member_ID.Count.ToString() + "/" + DataSto.Max_Member.ToString() + "）";
		}
		else
		{
			text_Place.text = "Dormitory";
			text_ScrollHead.text = "Guild member";
			text_RoomStatus.text = "Dormitory Lv"+DataSto.DormitoryLevel.ToString() + "\nRoom status(" + DataSto.Guild_Member_ID.Count.ToString() + "/" + DataSto.Max_Member.ToString() + ")";
		}
		
		// Both the background music on the camera and the sound effects on this object follow the
		// one stored volume.
		AudioSource _bgm = GameObject.Find("/Main Camera").GetComponent<AudioSource>();
		_bgm.volume = DataSto.sound_volume;
		
		AudioSource _se = GetComponent<AudioSource>();
		_se.volume = DataSto.sound_volume;
	
		// All four panels start hidden, and each is opened only by its own button handler.
		ConfPanel.SetActive(false);	//確認パネルOFF
		InputPanel.SetActive(false);//入力パネルOFF
		BreakConfPanel.SetActive(false);//別れる確認パネルOFF
		EndPanel.SetActive(false);//お別れパネル
		
		//仲間リストを作成する
		CreateMemberList();
		
		SelectNode = 0;
	}
	
	// 仲間リストを作成する
	private void CreateMemberList()
	{
		StrongestGuildClass.MemberData _MemberData;
		// Builds one card per ID whose record exists. An ID without a stored key gets no card, but
		// the loop index still advances, so card names follow positions in Guild_Member_ID rather
		// than child order.
		for(int i = 0; i < DataSto.Guild_Member_ID.Count; i++)
		{
			if(ES3.KeyExists("MemberData"+DataSto.Guild_Member_ID[i].ToString()))//仲間リスト存在する？
			{
				string _json = ES3.Load<string>("MemberData"+DataSto.Guild_Member_ID[i].ToString());
				_MemberData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(_json);
				
				// SetParent with worldPositionStays false keeps the template's local layout inside
				// Content instead of its world position.
				RectTransform rt = GameObject.Instantiate(CharaNode);
				rt.SetParent(Content, false);
				// The node name carries the list index as two digits, such as CharaNode03.
				// BtnInputName finds the node by this exact path, so the format must match its.
				rt.name = "CharaNode" + i.ToString("00");
				// Copying i into a fresh local gives each listener its own index. A lambda that
				// captured the for-loop variable itself would see its final value, Count, in every
				// handler.
				int index = i;
				
				// The first Button found among the card's children receives the click handler.
				Button _btnDekki = rt.GetComponentInChildren<Button>();
				_btnDekki.onClick.AddListener(() => BtnSelectChara(index));//ボタンを押したとき
				
				Image _CharaImage = rt.transform.Find("CharaMask/CharaImage").gameObject.GetComponent<Image>();//キャラのイメージ
				Text _Level = rt.transform.Find("CharaMask/Level").gameObject.GetComponent<Text>();//Lvのテキスト
				Text _Tensei = rt.transform.Find("CharaMask/Tensei").gameObject.GetComponent<Text>();//転生回数のテキスト
				Image _RankImage = rt.transform.Find("Rank").gameObject.GetComponent<Image>();//ランクのイメージ
				Text _Name = rt.transform.Find("Name").gameObject.GetComponent<Text>();//名前のテキスト
				Text _Job = rt.transform.Find("Job").gameObject.GetComponent<Text>();//職業のテキスト
				Text _HP = rt.transform.Find("Hp").gameObject.GetComponent<Text>();//HPのテキスト
				Text _SPD = rt.transform.Find("Spd").gameObject.GetComponent<Text>();//速度のテキスト
				Text _ATK = rt.transform.Find("Atk").gameObject.GetComponent<Text>();//攻撃力のテキスト
				Text _DEF = rt.transform.Find("Def").gameObject.GetComponent<Text>();//防御力のテキスト
				Image _imgEquip1 = rt.transform.Find("Equip1").gameObject.GetComponent<Image>();//武器のイメージ
				Text _Equip1 = rt.transform.Find("Equip1/Text").gameObject.GetComponent<Text>();//武器のテキスト
				Image _imgEquip2 = rt.transform.Find("Equip2").gameObject.GetComponent<Image>();//防具のイメージ
				Text _Equip2 = rt.transform.Find("Equip2/Text").gameObject.GetComponent<Text>();//防具のテキスト
				
				// A record with level 0 or less still gets a card, but its texts and images stay
				// as the template has them.
				if(_MemberData.level > 0)
				{
					_CharaImage.sprite = Resources.Load<Sprite>("Member/chara" + _MemberData.charaNo.ToString("00"));
					_Level.text = "Lv" + _MemberData.level.ToString();
					
					// A tensei count of 2 shows as "+2"; 0 leaves the text empty.
					if(_MemberData.tensei > 0)
						_Tensei.text = "+" + _MemberData.tensei.ToString();
					else
						_Tensei.text = string.Empty;
					
					// Ranks above 0 load "Icon/rankN"; otherwise a placeholder image is shown.
					if(_MemberData.rank > 0)
						_RankImage.sprite = Resources.Load<Sprite>("Icon/rank" + _MemberData.rank.ToString());
					else
						_RankImage.sprite = Resources.Load<Sprite>("Others/NoneImage");
					
					if(DataSto.language == "Japanese")
					{
						_Name.text = "名前：" + _MemberData.name;
						_Job.text = "職業：" + DataSto.GetJobName(_MemberData.job);
						_HP.text = "HP：";
						_ATK.text = "攻撃力：";
						_DEF.text = "防御力：";
						_SPD.text = "速度：";
					}
					else
					{
						_Name.text = "Name : " + _MemberData.name;
						_Job.text = "Job : " + DataSto.GetJobName(_MemberData.job);
						_HP.text = "HP : ";
						_ATK.text = "ATK : ";
						_DEF.text = "DEF : ";
						_SPD.text = "SPD : ";
					}
					
					// スキルボーナス付与を確認。パラメータに表示する
					float[] _fBonus = new float[4]{ 0f, 0f, 0f, 0f };
					// Skill IDs 1 to 4 raise HP, ATK, DEF and SPD in that order by sLv percent.
					// When several slots match one stat, the last matching slot sets it, so skill3
					// wins over skill2 and skill2 over skill1.
					for(int j = 0; j < 4; ++j)
					{
						if(_MemberData.skill1 == (j + 1))
							_fBonus[j] = _MemberData.sLv1 / 100f;
						
						if(_MemberData.skill2 == (j + 1))
							_fBonus[j] = _MemberData.sLv2 / 100f;
						
						if(_MemberData.skill3 == (j + 1))
							_fBonus[j] = _MemberData.sLv3 / 100f;
					}
					
					// A boosted value is base plus the truncated product of base and bonus, drawn
					// in cyan. Example: hp 205 with an HP skill of sLv 10 gives 205 + (int)20.5 =
					// 225.
					if(_fBonus[0] > 0f)
					{
						_HP.text += (_MemberData.hp + (int)(_MemberData.hp * _fBonus[0])).ToString();
						_HP.color = new Color(0f, 1f, 1f, 1f);
					}
					else
						_HP.text += _MemberData.hp.ToString();
					
					if(_fBonus[1] > 0f)
					{
						_ATK.text += (_MemberData.atk + (int)(_MemberData.atk * _fBonus[1])).ToString();
						_ATK.color = new Color(0f, 1f, 1f, 1f);
					}
					else
						_ATK.text += _MemberData.atk.ToString();
					
					if(_fBonus[2] > 0f)
					{
						_DEF.text += (_MemberData.def + (int)(_MemberData.def * _fBonus[2])).ToString();
						_DEF.color = new Color(0f, 1f, 1f, 1f);
					}
					else
						_DEF.text += _MemberData.def.ToString();
					
					if(_fBonus[3] > 0f)
					{
						_SPD.text += (_MemberData.spd + (int)(_MemberData.spd * _fBonus[3])).ToString();
						_SPD.color = new Color(0f, 1f, 1f, 1f);
					}
					else
						_SPD.text += _MemberData.spd.ToString();
						
					// Jobs 0 and 1 share the same icons; a job outside 0 to 6 leaves both icons as
					// the template has them.
					switch(_MemberData.job)
					{
						case 0://ごつい盾、ごつい服
						case 1://ごつい盾、ごつい服
							_imgEquip1.sprite = Resources.Load<Sprite>("Icon/weapon1" );//盾
							_imgEquip2.sprite = Resources.Load<Sprite>("Icon/armor1" );//服
							break;
						case 2://剣、ごつい服
							_imgEquip1.sprite = Resources.Load<Sprite>("Icon/weapon2" );//剣
							_imgEquip2.sprite = Resources.Load<Sprite>("Icon/armor1" );//服
							break;
						case 3://杖、いしのよろい
							_imgEquip1.sprite = Resources.Load<Sprite>("Icon/weapon3" );//杖
							_imgEquip2.sprite = Resources.Load<Sprite>("Icon/armor2" );//鎧
							break;
						case 4://ムチ、いしのよろい
							_imgEquip1.sprite = Resources.Load<Sprite>("Icon/weapon4" );//ムチ
							_imgEquip2.sprite = Resources.Load<Sprite>("Icon/armor2" );//鎧
							break;
						case 5:
							_imgEquip1.sprite = Resources.Load<Sprite>("Icon/weapon5" );
							_imgEquip2.sprite = Resources.Load<Sprite>("Icon/armor3" );//ローブ
							break;
						case 6:
							_imgEquip1.sprite = Resources.Load<Sprite>("Icon/weapon6" );
							_imgEquip2.sprite = Resources.Load<Sprite>("Icon/armor3" );//ローブ
							break;
					}
					
					// Weapon and armour levels show as "Lv3" under their icons.
					_Equip1.text = "Lv" + _MemberData.weapon.ToString();
					_Equip2.text = "Lv" + _MemberData.armor.ToString();
				}
			}
		}//for i
	}
	
	//選択された仲間
	public void BtnSelectChara(int ind)
	{
		// Fills the details panel for the card at list index ind. Every text is rewritten on each
		// call because the same panel serves all members.
		ConfPanel.SetActive(true);	// 確認パネルを表示する
		
		Image _img = GameObject.Find("/Canvas/ConfPanel/CharaImage").GetComponent<Image>(); // キャラのイメージ
		Text _status = GameObject.Find("/Canvas/ConfPanel/Window/MsgTitle").GetComponent<Text>(); // ステータス
		Text _LV = GameObject.Find("/Canvas/ConfPanel/Window/Level").GetComponent<Text>(); // LV
		Image _RankImage = GameObject.Find("/Canvas/ConfPanel/Window/Rank").GetComponent<Image>(); // ランク
		Text _tensei = GameObject.Find("/Canvas/ConfPanel/Window/Tensei").GetComponent<Text>(); // 転生回数
		Text _name = GameObject.Find("/Canvas/ConfPanel/Window/Name").GetComponent<Text>();// なまえ
		
		Image _imgEquip1 = GameObject.Find("/Canvas/ConfPanel/Window/Equip1").GetComponent<Image>();//武器
		Text _Equip1 = GameObject.Find("/Canvas/ConfPanel/Window/Equip1/Text").GetComponent<Text>();//武器
		Image _imgEquip2 = GameObject.Find("/Canvas/ConfPanel/Window/Equip2").GetComponent<Image>();//防具
		Text _Equip2 = GameObject.Find("/Canvas/ConfPanel/Window/Equip2/Text").GetComponent<Text>();//防具
		
		Text _job = GameObject.Find("/Canvas/ConfPanel/Window/Job").GetComponent<Text>();// 職業
		Text _hp = GameObject.Find("/Canvas/ConfPanel/Window/Hp").GetComponent<Text>();// HP
		Text _atk = GameObject.Find("/Canvas/ConfPanel/Window/Atk").GetComponent<Text>();// こうげきりょく
		Text _spd = GameObject.Find("/Canvas/ConfPanel/Window/Spd").GetComponent<Text>();// そくど
		Text _def = GameObject.Find("/Canvas/ConfPanel/Window/Def").GetComponent<Text>();// ぼうぎょりょく
		Text _exp = GameObject.Find("/Canvas/ConfPanel/Window/Exp").GetComponent<Text>();// けいけんち
		
		// スキル表示関連
		Text _jSkill = GameObject.Find("/Canvas/ConfPanel/Window/JobSkill").GetComponent<Text>();// 必殺技
		Text _jSkillText = GameObject.Find("/Canvas/ConfPanel/Window/JobSkillText").GetComponent<Text>();// 必殺技説明
		Text _skill01 = GameObject.Find("/Canvas/ConfPanel/Window/Skill1").GetComponent<Text>();// スキル１
		Text _skill01Text = GameObject.Find("/Canvas/ConfPanel/Window/Skill1Text").GetComponent<Text>();// スキル１説明
		Text _skill02 = GameObject.Find("/Canvas/ConfPanel/Window/Skill2").GetComponent<Text>();// スキル２
		Text _skill02Text = GameObject.Find("/Canvas/ConfPanel/Window/Skill2Text").GetComponent<Text>();// スキル２説明
		Text _skill03 = GameObject.Find("/Canvas/ConfPanel/Window/Skill3").GetComponent<Text>();// スキル３
		Text _skill03Text = GameObject.Find("/Canvas/ConfPanel/Window/Skill3Text").GetComponent<Text>();// スキル３説明
		
		Text _break = ConfPanel.transform.Find("Window/BtnBreak/Text").GetComponent<Text>();// お別れボタンテキスト
		Text _close = GameObject.Find("/Canvas/ConfPanel/Window/BtnClose/Text").GetComponent<Text>();// 閉じるボタンテキスト
		Text _name_BTN = GameObject.Find("/Canvas/ConfPanel/Window/BtnName/Text").GetComponent<Text>();// 名前テキスト
		
		GameObject _break_BTN = ConfPanel.transform.Find("Window/BtnBreak").gameObject;//お別れボタン
		// The break button is switched back on for every selection, because choosing index 0 hides
		// it and the panel is reused. It is reached through ConfPanel, as GameObject.Find skips it while hidden.
		_break_BTN.SetActive(true);
		
		// Stored before loading, so a later rename or dismissal acts on this member.
		SelectNode = ind;
		
		StrongestGuildClass.MemberData _MemberData;
		// If no record exists for this ID, a new MemberData with its type's default values is
		// shown.
		if(ES3.KeyExists("MemberData"+DataSto.Guild_Member_ID[ind].ToString()))//仲間リスト存在する？
		{
			string _json = ES3.Load<string>("MemberData"+DataSto.Guild_Member_ID[ind].ToString());
			_MemberData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(_json);
		}
		else
			_MemberData = new StrongestGuildClass.MemberData();
		
		if(_MemberData.rank > 0)
			_RankImage.sprite = Resources.Load<Sprite>("Icon/rank" + _MemberData.rank.ToString());
		else
			_RankImage.sprite = Resources.Load<Sprite>("Others/NoneImage");
		
		// キャラ顔画像を表示
		_img.sprite = Resources.Load<Sprite> ("Member/chara" + _MemberData.charaNo.ToString("00"));
		
		// Same job-to-icon mapping as the list; an unknown job keeps the icons of the previously
		// shown member.
		switch(_MemberData.job)
		{
			case 0://ごつい盾、ごつい服
			case 1://ごつい盾、ごつい服
				_imgEquip1.sprite = Resources.Load<Sprite>("Icon/weapon1" );//盾
				_imgEquip2.sprite = Resources.Load<Sprite>("Icon/armor1" );//服
				break;
			case 2://剣、ごつい服
				_imgEquip1.sprite = Resources.Load<Sprite>("Icon/weapon2" );//剣
				_imgEquip2.sprite = Resources.Load<Sprite>("Icon/armor1" );//服
				break;
			case 3://杖、いしのよろい
				_imgEquip1.sprite = Resources.Load<Sprite>("Icon/weapon3" );//杖
				_imgEquip2.sprite = Resources.Load<Sprite>("Icon/armor2" );//鎧
				break;
			case 4://ムチ、いしのよろい
				_imgEquip1.sprite = Resources.Load<Sprite>("Icon/weapon4" );//ムチ
				_imgEquip2.sprite = Resources.Load<Sprite>("Icon/armor2" );//鎧
				break;
			case 5:
				_imgEquip1.sprite = Resources.Load<Sprite>("Icon/weapon5" );
				_imgEquip2.sprite = Resources.Load<Sprite>("Icon/armor3" );//ローブ
				break;
			case 6:
				_imgEquip1.sprite = Resources.Load<Sprite>("Icon/weapon6" );
				_imgEquip2.sprite = Resources.Load<Sprite>("Icon/armor3" );//ローブ
				break;
		}
		
		_Equip1.text = "Lv" + _MemberData.weapon.ToString();
		_Equip2.text = "Lv" + _MemberData.armor.ToString();
		
		// Labels and skill texts come from DataSto by job and skill ID, and only the wording of
		// the prefixes differs by language.
		if(DataSto.language == "Japanese")
		{
			_status.text = "- ステータス -";
			_LV.text = "Lv：" + _MemberData.level.ToString();
			
			if(_MemberData.tensei > 0)
				_tensei.text = "転生回数：" + _MemberData.tensei.ToString() + "回";
			else
				_tensei.text = string.Empty;
			
			_name.text = "名前：" + _MemberData.name;
			_job.text = "職業：" + DataSto.GetJobName(_MemberData.job);
			_hp.text = "HP：";
			_atk.text = "攻撃力：";
			_def.text = "守備力：";
			_spd.text = "速度：";
			// The label presents exp as the Exp left until the next level.
			_exp.text = "次のLvまで：" + _MemberData.exp.ToString() + " Exp";
			//-- スキル表示関連
			_jSkill.text = "必殺技：" + DataSto.GetJobSkillName(_MemberData.job);
			_jSkillText.text = DataSto.GetJobSkillText(_MemberData.job);
			// GetSkillName receives the slot's level along with its ID, while GetSkillText
			// receives only the ID.
			_skill01.text = "スキル１：" + DataSto.GetSkillName(_MemberData.skill1, _MemberData.sLv1);
			_skill01Text.text = DataSto.GetSkillText(_MemberData.skill1);
			_skill02.text = "スキル２：" + DataSto.GetSkillName(_MemberData.skill2, _MemberData.sLv2);
			_skill02Text.text = DataSto.GetSkillText(_MemberData.skill2);
			_skill03.text = "スキル３：" + DataSto.GetSkillName(_MemberData.skill3, _MemberData.sLv3);
			_skill03Text.text = DataSto.GetSkillText(_MemberData.skill3);
			_break.text = "別れる";
			_close.text = "とじる";
			_name_BTN.text = "名前変更";
		}
		else
		{
			_status.text = "- Status -";
			_LV.text = "Lv:" + _MemberData.level.ToString();
			
			if(_MemberData.tensei > 0)
				_tensei.text = "Reincarnation:" + _MemberData.tensei.ToString();
			else
				_tensei.text = string.Empty;
				
			_name.text = "Name : " + _MemberData.name;
			_job.text = "Job : " + DataSto.GetJobName(_MemberData.job);
			_hp.text = "HP : ";
			_atk.text = "ATK : ";
			_def.text = "DEF : ";
			_spd.text = "SPD : ";
			_exp.text = "Next Lv : " + _MemberData.exp.ToString() + " Exp";
			//-- スキル表示関連
			_jSkill.text = "Special move : " + DataSto.GetJobSkillName(_MemberData.job);
			_jSkillText.text = DataSto.GetJobSkillText(_MemberData.job);
			_skill01.text = "Skill[1] : " + DataSto.GetSkillName(_MemberData.skill1, _MemberData.sLv1);
			_skill01Text.text = DataSto.GetSkillText(_MemberData.skill1);
			_skill02.text = "Skill[2] : " + DataSto.GetSkillName(_MemberData.skill2, _MemberData.sLv2);
			_skill02Text.text = DataSto.GetSkillText(_MemberData.skill2);
			_skill03.text = "Skill[3] : " + DataSto.GetSkillName(_MemberData.skill3, _MemberData.sLv3);
			_skill03Text.text = DataSto.GetSkillText(_MemberData.skill3);
			_break.text = "Break up";
			_close.text = "Close";
			_name_BTN.text = "Change\nname";
		}
		
		// スキルボーナス付与を確認。パラメータに表示する
		float[] _fBonus = new float[4]{ 0f, 0f, 0f, 0f };
		// Same bonus rule as in CreateMemberList: the last slot whose ID is 1 to 4 sets the
		// percentage for HP, ATK, DEF or SPD.
		for(int i = 0; i < 4; ++i)
		{
			if(_MemberData.skill1 == (i + 1))
				_fBonus[i] = _MemberData.sLv1 / 100f;
			
			if(_MemberData.skill2 == (i + 1))
				_fBonus[i] = _MemberData.sLv2 / 100f;
			
			if(_MemberData.skill3 == (i + 1))
				_fBonus[i] = _MemberData.sLv3 / 100f;
		}
		
		if(_fBonus[0] > 0f)
		{
			_hp.text += (_MemberData.hp + (int)(_MemberData.hp * _fBonus[0])).ToString();
			_hp.color = new Color(0f, 1f, 1f, 1f);
		}
		else
		{
			_hp.text += _MemberData.hp.ToString();
			// Unlike the fresh list cards, the reused panel resets each stat to white, since a
			// previous member may have left it cyan.
			_hp.color = new Color(1f, 1f, 1f, 1f);
		}
		
		if(_fBonus[1] > 0f)
		{
			_atk.text += (_MemberData.atk + (int)(_MemberData.atk * _fBonus[1])).ToString();
			_atk.color = new Color(0f, 1f, 1f, 1f);
		}
		else
		{
			_atk.text += _MemberData.atk.ToString();
			_atk.color = new Color(1f, 1f, 1f, 1f);
		}
		
		if( _fBonus[2] > 0f)
		{
			_def.text += (_MemberData.def + (int)(_MemberData.def * _fBonus[2])).ToString();
			_def.color = new Color(0f, 1f, 1f, 1f);
		}
		else
		{
			_def.text += _MemberData.def.ToString();
			_def.color = new Color(1f, 1f, 1f, 1f);
		}
		
		if( _fBonus[3] > 0f)
		{
			_spd.text += (_MemberData.spd + (int)(_MemberData.spd * _fBonus[3])).ToString();
			_spd.color = new Color(0f, 1f, 1f, 1f);
		}
		else
		{
			_spd.text += _MemberData.spd.ToString();
			_spd.color = new Color(1f, 1f, 1f, 1f);
		}
		// 0番プレイヤーのお別れボタンを非表示に
		if(ind == 0)	{_break_BTN.SetActive(false);}
	}
	
	//閉じる
	public void BtnConfClose()
	{
		// Only hides the panel; SelectNode keeps its value.
		ConfPanel.SetActive(false);	// 確認パネルを閉じる
	}
	
	//名前入力
	public void BtnInputConf()
	{
		// Opens the rename panel for the member at SelectNode.
		InputPanel.SetActive(true);//入力パネル表示
		
		Text _name = GameObject.Find("/Canvas/InputPanel/Window/TitleText").GetComponent<Text>();// なまえ入力してください。
		Text _text = GameObject.Find("/Canvas/InputPanel/Window/SubText").GetComponent<Text>();//※名前が長すぎると表示が切れます。
		Text _err = GameObject.Find("/Canvas/InputPanel/Window/ErrText").GetComponent<Text>();//エラーテキスト
		Text _nameOK = GameObject.Find("/Canvas/InputPanel/Window/BtnNameOK/Text").GetComponent<Text>();//決定テキスト
		
		if(DataSto.language == "Japanese")
		{
			_name.text = "名前を入力してください。";
			_text.text = "※名前が長すぎると表示が切れます。";
			_nameOK.text = "決定";
		}
		else
		{
			_name.text = "Please enter the name.";
			_text.text = "If the name is too long,\nit will not display properly.";
			_nameOK.text = "OK";
		}
		// Cleared so a message left by an earlier rejected entry does not show on reopening.
		_err.text = string.Empty;
		
		StrongestGuildClass.MemberData _MemberData;
		if(ES3.KeyExists("MemberData"+DataSto.Guild_Member_ID[SelectNode].ToString()))//仲間リスト存在する？
		{
			string _json = ES3.Load<string>("MemberData"+DataSto.Guild_Member_ID[SelectNode].ToString());
			_MemberData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(_json);
		}
		else
			_MemberData = new StrongestGuildClass.MemberData();
		
		// Prefilled with the stored name so the player edits it instead of retyping it.
		InputField _input = GameObject.Find("/Canvas/InputPanel/Window/InputField").GetComponent<InputField>();
        _input.text = _MemberData.name; // 現在の名前を初期表示
	}
	
	//名前設定
	public void BtnInputName()
	{
		// An empty name or one longer than 12 characters shows an error and leaves the panel open;
		// otherwise the name is saved and shown in both places.
		InputField _input = GameObject.Find("/Canvas/InputPanel/Window/InputField").GetComponent<InputField>();
		if(_input.text == string.Empty)
		{
			Text _err = GameObject.Find("/Canvas/InputPanel/Window/ErrText").GetComponent<Text>();//エラーテキスト
			if(DataSto.language == "Japanese")
				_err.text = "名前が入力されていません。";
			else
				_err.text = "A name has not been entered.";
		}
		else if(_input.text.Length > 12)
		{
			Text _err = GameObject.Find("/Canvas/InputPanel/Window/ErrText").GetComponent<Text>();//エラーテキスト
			if(DataSto.language == "Japanese")
				_err.text = "名前が長すぎます。";
			else
				_err.text = "The name is too long.";
		}
		else
		{
			StrongestGuildClass.MemberData _MemberData;
			string _json;
			//名前を保存
			if(ES3.KeyExists("MemberData"+DataSto.Guild_Member_ID[SelectNode].ToString()))//仲間リスト存在する？
			{
				_json = ES3.Load<string>("MemberData"+DataSto.Guild_Member_ID[SelectNode].ToString());
				_MemberData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(_json);
			}
			else
				_MemberData = new StrongestGuildClass.MemberData();
			
			_MemberData.name = _input.text;
			
			_json = JsonUtility.ToJson(_MemberData);
			ES3.Save<string>("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString(), _json);
			
			//名前表示
			Text _text = GameObject.Find("/Canvas/ConfPanel/Window/Name").GetComponent<Text>();//名前
			// The card is found by the name CreateMemberList gave it, SelectNode with two digits,
			// such as CharaNode03 for index 3.
			Text _tmpText = GameObject.Find("/Canvas/MemberList/Scroll View/Viewport/Content/CharaNode" + SelectNode.ToString("00") + "/Name").GetComponent<Text>();//リスト名前
			
			if(DataSto.language == "Japanese")
			{
				_text.text = "名前：" + _input.text;
				_tmpText.text = "名前：" + _input.text;
			}
			else
			{
				_text.text = "Name : " + _input.text;
				_tmpText.text = "Name : " + _input.text;
			}
			
			// The panel closes only on success, so a validation message stays visible for
			// correction.
			InputPanel.SetActive(false);//入力パネル消す
		}
	}
	
	//入力パネルを閉じる
	public void BtnInputClose()
	{
		InputPanel.SetActive(false);	// 入力パネルを閉じる
	}
	
	// 別れるボタン
	public void BtnBreakConf()
	{
		// Only asks for confirmation; BtnBreakYes does the removal.
		BreakConfPanel.SetActive(true);	//別れる確認パネル表示
		
		Text _title = GameObject.Find("/Canvas/BreakConfPanel/Window/MsgTitle").GetComponent<Text>();

		
		Text _text = GameObject.Find("/Canvas/BreakConfPanel/Window/MsgText").GetComponent<Text>();
		Text _Button_Yes = GameObject.Find("/Canvas/BreakConfPanel/Window/BtnYES/Text").GetComponent<Text>();
		Text _Button_No = GameObject.Find("/Canvas/BreakConfPanel/Window/BtnNo/Text").GetComponent<Text>();
		
		if(DataSto.language == "Japanese")
		{
			_title.text = "- 仲間と別れる -";
			_text.text = "本当にお別れしますか？";
			_Button_Yes.text = "別れる";
			_Button_No.text = "やめる";
		}
		else
		{
			_title.text = "- Break up with fellow -" ;
			_text.text = "Do you really want to\nbreak up with fellow?";
			_Button_Yes.text = "Break up";
			_Button_No.text = "Quit";
		}
	}
	//別れるボタン
	public void BtnBreakYes()
	{
		// Dismisses the member at SelectNode. The record is loaded before its key is deleted, so
		// the farewell panel can still show the face and name.
		StrongestGuildClass.MemberData _MemberData;
		if(ES3.KeyExists("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString()))//仲間リスト存在する？
		{
			string _json = ES3.Load<string>("MemberData" + DataSto.Guild_Member_ID[SelectNode].ToString());
			_MemberData = JsonUtility.FromJson<StrongestGuildClass.MemberData>(_json);
		}
		else
			_MemberData = new StrongestGuildClass.MemberData();
		
		EndPanel.SetActive(true);	//別れるお別れパネル表示
		
		// キャラ顔画像を表示
		Image _img = GameObject.Find("/Canvas/EndPanel/CharaImage").GetComponent<Image>();
		_img.sprite = Resources.Load<Sprite> ("Member/chara" + _MemberData.charaNo.ToString("00"));
		
		Text _text = GameObject.Find("/Canvas/EndPanel/Window/Text").GetComponent<Text>();
		
		// 宿舎レベル表示
		Text text_RoomStatus = GameObject.Find("/Canvas/RoomText").GetComponent<Text>();
		
		// An even charaNo gives 0 and an odd one gives 1; GetEndText chooses the first wording of
		// a line when this is above 0.
		int sex = _MemberData.charaNo % 2;
		
		if(DataSto.language == "Japanese")
		{
			_text.text = _MemberData.name + "：\n" + GetEndText(sex);
			// Count - 1 because the ID is removed further down; with 8 of 10 rooms used this
			// already shows 7/10.
			text_RoomStatus.text = "宿舎レベル" + DataSto.DormitoryLevel.ToString() + "\n部屋状況（" + (DataSto.Guild_Member_ID.Count - 1).ToString() + "/" + DataSto.Max_Member.ToString() + "）";
		}
		else
		{
			_text.text = _MemberData.name + ":\n" + GetEndText(sex);
			text_RoomStatus.text = "Dormitory Lv" + DataSto.DormitoryLevel.ToString() + "\nRoom status(" + (DataSto.Guild_Member_ID.Count - 1).ToString() + "/" + DataSto.Max_Member.ToString() + ")";
		}
		
		//リストから削除する
		ES3.DeleteKey("MemberData"+DataSto.Guild_Member_ID[SelectNode].ToString());//キー削除
		
		// Both lists are removed at the same index so they stay parallel, then both are saved.
		DataSto.Guild_Member_ID.RemoveAt(SelectNode);			//除外
		DataSto.Guild_Member_State.RemoveAt(SelectNode);		//除外
		
		ES3.Save<List<int>>("Guild_Member_ID",DataSto.Guild_Member_ID);
		ES3.Save<List<int>>("Guild_Member_State",DataSto.Guild_Member_State);
		
		BreakConfPanel.SetActive(false);	//別れる確認パネル消す
		ConfPanel.SetActive(false);			//確認パネル消す
		// The list is made again, so every node's name and button carry its new list index.
		for(int i = Content.childCount - 1; i >= 0; i--)
		{
			// Children are destroyed from the end, so removing one does not shift the indices
			// still to visit. DestroyImmediate removes the old cards at once, so no old
			// CharaNodeNN with the same name remains beside the new cards until the frame ends.
			DestroyImmediate(Content.GetChild(i).gameObject);
		}
		CreateMemberList();
		
		// Reset because the old index now points at another member or past the end of the list.
		SelectNode = 0;
		
		//SE
		AudioSource _se = GetComponent<AudioSource>();
		// The effect plays with the source's own clip and volume.
		_se.PlayOneShot(_se.clip);
		
		// Only the waiting count changes here; money, food and mana texts are left as they are.
		Text _WaitText = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();//待機メンバー呼び出し
		_WaitText.text = DataSto.GetWaitMember().ToString()+" / "+DataSto.Guild_Member_ID.Count.ToString();
	}
	
	//別れるキャンセル
	public void BtnBreakNo()
	{
		BreakConfPanel.SetActive(false);//別れる確認パネル消す
	}
	// お別れパネルを閉じる
	public void BtnEndClose()
	{
		EndPanel.SetActive(false);//お別れパネル消す
	}
	
	/// <summary>
	/// Returns a random farewell line in the current language.
	/// </summary>
	string GetEndText(int sex)
	{
		string text = string.Empty;

		// With int bounds Random.Range excludes 13, so rand is 0 to 12. Case 0 falls to the
		// default, making the default line as likely as each numbered case.
		int rand = UnityEngine.Random.Range(0, 13);

		// Japanese cases 2, 4, 5, 8, 11 and 12 choose wording by sex; the English branch ignores
		// it.
		if( DataSto.language == "Japanese" )
		switch(rand)
		{
		case 1:
			text = "え？お別れ？\nドッキリじゃないの？";
			break;
		case 2:
			if(sex > 0)
				text = "またどこかで会おう！";
			else
				text = "またどこかで会いましょう！";
			break;
		case 3:
			text = "さようなら。";
			break;
		case 4:
			if(sex > 0)
				text = "そうか、残念だ。\nまた機会があれば仲間に誘ってくれよ。";
			else
				text = "そうですか。残念です。\nまた機会があれば仲間に誘ってください。";
			break;
		case 5:
			if(sex > 0)
				text = "俺では力不足だったか？\nいい機会だ。修行の旅にでるかな。";
			else
				text = "私では力不足でしたか？\nもっと鍛えなおしてきます。";
			break;
		case 6:
			text = "・・・・・・・・・・・・・";
			break;
		case 7:
			text = "明日から宿無しですか...。\nえ？今から？！";
			break;
		case 8:
			if(sex > 0)
				text = "本当にいいのか？\n後悔しても知らないぞ！";
			else
				text = "本当にいいの？\n後悔しても知らないよ！";
			break;
		case 9:
			text = "(´；ω；｀)ﾉｼ";
			break;
		case 10:
			text = "このギルド居心地良かったのに残念だなぁ・・・。";
			break;
		case 11:
			if(sex > 0)
				text = "別れの言葉はいらない。\nじゃあな。";
			else
				text = "別れの言葉はいりません。\nさようなら。";
			break;
		case 12:
			if(sex > 0)
				text = "何度でもよみがえるさ！";
			else
				text = "何度でもよみがえるわ！";
			break;
		default:
			text = "いままでありがとうございました。";
			break;
		}
		else
		switch(rand)
		{
		case 1:
			text = "Huh? Farewell?\nIs that a joke?";
			break;
		case 2:
			text = "Let's meet again somewhere!";
			break;
		case 3:
			text = "Goodbye.";
			break;
		case 4:
			text = "Let's meet again if we have the chance.";
			break;
		case 5:
			text = "Did I lack the power?\nI will do more training.";
			break;
		case 6:
			text = ".....................";
			break;
		case 7:
			text = "I do not have a place to live from today.";
			break;
		case 8:
			text = "You'd regret it if you did that.";
			break;
		case 9:
			text = "(´；ω；｀)ﾉｼ";
			break;
		case 10:
			text = "The guild here was comfortable.\nIt's a shame.";
			break;
		case 11:
			text = "I do not need words of parting.";
			break;
		case 12:
			text = "I'll be back.";
			break;
		default:
			text = "Thank you for everything.";
			break;
		}
			
		return text;
	}
}
