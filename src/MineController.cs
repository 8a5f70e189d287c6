using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mine screen (scene MineForm). Ore seeds are planted in the mine's places and grow once a
/// day has ended; a harvest gives metals (or mana from the manastone seed). Ore souls expand the
/// mine by one place a level.
/// </summary>
public class MineController : MonoBehaviour {

	public GameObject[] PlaceList;
	public GameObject PopMine;
	public GameObject LevelUpPanel;
	public GameObject HelpPanel;

	private DataStorage DataSto;
	private AudioSource SoundBGM;
	/// <summary>
	/// The number of places, 1 to 5, saved as "MineLevel".
	/// </summary>
	private int MineLevel;
	/// <summary>
	/// The seed in each place (0 = empty) and the Total_Day it was planted on, saved as
	/// "MineSeed" and "MineDay".
	/// </summary>
	private List<int> MineSeed;
	private List<int> MineDay;

	void Awake () {
		SoundBGM = GetComponent<AudioSource>();
		DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
	}

	void Start () {
		SoundBGM.volume = DataSto.sound_volume;
		SoundBGM.Play();

		StateText ();

		Text fieldText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text> ();
		if( DataSto.language == "Japanese" ) {
			fieldText.text = "モエレ鉱山";
		} else {
			fieldText.text = "Mine";
		}

		MineLevel = ES3.Load<int>("MineLevel", 1);
		MineSeed = ES3.Load<List<int>>("MineSeed", new List<int>{0, 0, 0, 0, 0});
		MineDay = ES3.Load<List<int>>("MineDay", new List<int>{0, 0, 0, 0, 0});

		LevelUpPanel.SetActive(false);
		HelpPanel.SetActive(false);
		ShowPlace ();

		// The "[Mine]" marker in HelpFlg shows the help once, as the forest does with "[Forest]".
		if (DataSto.HelpFlg.IndexOf("[Mine]") >= 0) {
			DataSto.HelpFlg = DataSto.HelpFlg.Replace("[Mine]","");
			ES3.Save<string>("HelpFlg", DataSto.HelpFlg);
			BtnHelpOpen ();
		}
	}

	void StateText () {
		Text text1 = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text> ();
		Text text2 = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text> ();
		Text text3 = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text> ();
		Text text4 = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
		Text text5 = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();
		text1.text = DataSto.money.ToString("N0");
		text2.text = DataSto.food.ToString();
		text3.text = DataSto.mana.ToString();
		text4.text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
		text5.text = DataSto.GetQuestTotalFood().ToString();
	}

	/// <summary>
	/// Shows the places the mine level opens, each empty, growing or ready to harvest.
	/// </summary>
	void ShowPlace () {
		for (int i = 0; i < PlaceList.Length; i++) {
			PlaceList[i].SetActive(i < MineLevel);
			if (i >= MineLevel) {
				continue;
			}
			Text PlaceText = PlaceList[i].transform.Find("Text").GetComponent<Text> ();
			if (MineSeed[i] == 0) {
				PlaceText.text = GetTextLanguage ("空き", "Empty");
			} else if (DataSto.Total_Day > MineDay[i]) {
				PlaceText.text = DataSto.GetItemName(MineSeed[i]) + GetTextLanguage ("\n収穫できます", "\nReady to harvest");
			} else {
				PlaceText.text = DataSto.GetItemName(MineSeed[i]) + GetTextLanguage ("\n成長中", "\nGrowing");
			}
		}
	}

	/// <summary>
	/// Plants an owned ore seed (22 to 28) in the first empty place. Without a free place or the
	/// seed nothing happens.
	/// </summary>
	public void BtnPlant (int seedNo) {
		int place = MineSeed.IndexOf(0);
		if (seedNo < 22 || seedNo > 28 || DataSto.ItemList[seedNo] <= 0 || place < 0 || place >= MineLevel) {
			return;
		}
		MineSeed[place] = seedNo;
		MineDay[place] = DataSto.Total_Day;
		DataSto.ItemList[seedNo]--;
		ES3.Save<List<int>>("ItemList", DataSto.ItemList);
		ES3.Save<List<int>>("MineSeed", MineSeed);
		ES3.Save<List<int>>("MineDay", MineDay);
		SoundBGM.PlayOneShot (SoundBGM.clip);
		ShowPlace ();
	}

	/// <summary>
	/// Every grown place gives its yield: the seeds 22/24/26 three of iron or copper, silver or
	/// gold, mithril or orichalcum; the "(L)" seeds 23/25/27 six of the same; the manastone seed
	/// 28 ten mana. Each is shown by a PopMine clone over its place.
	/// </summary>
	public void BtnHarvest () {
		for (int i = 0; i < MineLevel; i++) {
			if (MineSeed[i] == 0 || DataSto.Total_Day <= MineDay[i]) {
				continue;
			}
			int MineNo;
			if (MineSeed[i] == 28) {
				MineNo = 201;
				DataSto.mana += 10;
				if (DataSto.mana > 9999) {
					DataSto.mana = 9999;
				}
			} else {
				MineNo = 16 + (MineSeed[i] - 22) / 2 * 2 + UnityEngine.Random.Range(0, 2);
				if (MineSeed[i] % 2 == 0) {
					DataSto.ItemList[MineNo] += 3;
				} else {
					DataSto.ItemList[MineNo] += 6;
				}
				if (DataSto.ItemList[MineNo] > 99999) {
					DataSto.ItemList[MineNo] = 99999;
				}
			}
			GameObject MineIns = Instantiate (PopMine, this.transform.position, this.transform.rotation);
			MineIns.transform.SetParent (PlaceList[i].transform, false);
			MineIns.GetComponent<PopMineController> ().MineNo = MineNo;
			MineSeed[i] = 0;
		}
		ES3.Save<List<int>>("ItemList", DataSto.ItemList);
		ES3.Save<int>("mana", DataSto.mana);
		ES3.Save<List<int>>("MineSeed", MineSeed);
		StateText ();
		ShowPlace ();
	}

	/// <summary>
	/// The next level costs 10 ore souls (item 14) for each level the mine has; 5 is the maximum.
	/// </summary>
	int GetLevelSoul () {
		return 10 * MineLevel;
	}

	public void BtnLevelUp () {
		LevelUpPanel.SetActive (true);

		Text TitleText = GameObject.Find ("/Canvas/LevelUpPanel/Window/MsgTitle").GetComponent<Text> ();
		Text itemTitle = GameObject.Find ("/Canvas/LevelUpPanel/Window/itemTitle").GetComponent<Text> ();
		Text itemText = GameObject.Find ("/Canvas/LevelUpPanel/Window/itemText").GetComponent<Text> ();

		if (DataSto.language == "Japanese") {
			TitleText.text = "- モエレ鉱山の拡張 -";
		} else {
			TitleText.text = "- Extension of Mine -";
		}
		itemTitle.text = DataSto.GetItemName (14) + " : ";
		if (MineLevel < 5) {
			itemText.text = GetLevelSoul ().ToString ("N0") + " / " + DataSto.ItemList[14].ToString ("N0");
		} else {
			itemText.text = "-----";
		}
		// Red marks a cost the player cannot yet pay.
		if (MineLevel < 5 && GetLevelSoul () > DataSto.ItemList[14]) {
			itemText.color = new Color (1f, 0f, 0f, 1f);
		} else {
			itemText.color = new Color (1f, 1f, 1f, 1f);
		}
	}

	public void BtnLevelUpAccept () {
		if (MineLevel < 5 && GetLevelSoul () <= DataSto.ItemList[14]) {
			DataSto.ItemList[14] -= GetLevelSoul ();
			MineLevel++;
			ES3.Save<List<int>>("ItemList", DataSto.ItemList);
			ES3.Save<int>("MineLevel", MineLevel);
			SoundBGM.PlayOneShot (SoundBGM.clip);
			LevelUpPanel.SetActive (false);
			ShowPlace ();
		}
	}

	public void BtnLevelUpClose () {
		LevelUpPanel.SetActive (false);
	}

	public void BtnHelpOpen () {
		HelpPanel.SetActive (true);

		Text TitleText = GameObject.Find ("/Canvas/HelpPanel/Window/MsgTitle").GetComponent<Text> ();
		Text HelpText = GameObject.Find ("/Canvas/HelpPanel/Window/InfoText/Text").GetComponent<Text> ();

		if( DataSto.language == "Japanese" ) {
			TitleText.text = "- ヘルプ -";
			HelpText.text = "モエレ鉱山画面では鉱石の種を植える事ができます。\n";
			HelpText.text += "植えた種は1日が終わると育ち、収穫すると様々な金属が手に入ります。鉱石の魂を使うと鉱山を拡張できます。";
		} else {
			TitleText.text = "- Help -";
			HelpText.text = "On the mine screen you can plant ore seeds.\n";
			HelpText.text += "A planted seed grows when the day ends, and harvesting it gives various metals. Ore souls expand the mine.";
		}
	}
	public void BtnHelpClose () {
		HelpPanel.SetActive (false);
	}

	// 日本語・英語の切替
	private string GetTextLanguage (string text1, string text2) {
		if (DataSto.language == "Japanese") {
			return text1;
		} else {
			return text2;
		}
	}
}
