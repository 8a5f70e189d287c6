using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Day-end screen (DayEndForm). Start runs the whole day once: the food of the day, the day
/// counter, the quests of every dispatched member, the bonus quest and the boss, EXP and levels,
/// and writes the report. The bar's Home button leaves (to EventForm while eventName is set).
/// </summary>
public class DayEndController : MonoBehaviour
{
	/// <summary>
	/// One member in battle: the saved record, its index in Guild_Member_ID and the stats as the
	/// dormitory shows them. hp carries over between the encounters of one quest.
	/// </summary>
	private class Unit
	{
		public StrongestGuildClass.MemberData md;
		public int index;
		public int hp, maxHp, atk, def, spd, heal, kill;
	}

	private DataStorage DataSto;
	private MonsterData MonData;
	private string report;

	// 回復アイテム1～5の回復量（5は全回復）
	private readonly int[] HealPoint = { 0, 100, 300, 600, 1200, 99999999 };

	void Awake()
	{
		DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
		MonData = GetComponent<MonsterData>();
	}

	void Start()
	{
		// 1日の消費食料（何も変わる前に計算）
		int cost = DataSto.GetQuestTotalFood();
		DataSto.food -= cost;
		ES3.Save<int>("food", DataSto.food);

		// 経過日数：2日目から恵みの森のお知らせ
		DataSto.Total_Day++;
		ES3.Save<int>("Total_Day", DataSto.Total_Day);
		if(DataSto.Total_Day == 2)
		{
			DataSto.FirstFormFlg += "S01";
		}

		report = GetTextLanguage("経過日数：" + DataSto.Total_Day.ToString() + "日", "Elapsed days : " + DataSto.Total_Day.ToString()) + "\n";
		report += GetTextLanguage("消費食料：", "Consumed food : ") + cost.ToString() + "\n";

		// The wishes of the statue count for this day only.
		int lucky = DataSto.LuckyFlg;
		bool bonusOpen = DataSto.QuestBonusCnt <= 0;
		bool bonusRun = false;
		int regularKill = 0;
		List<Unit> party = new List<Unit>();

		for(int i = 0; i < DataSto.Guild_Member_State.Count; i++)
		{
			int state = DataSto.Guild_Member_State[i];
			string key = "MemberData" + DataSto.Guild_Member_ID[i].ToString();
			if(state <= 0 || ES3.KeyExists(key) == false)
			{
				continue;
			}
			Unit u = CreateUnit(JsonUtility.FromJson<StrongestGuildClass.MemberData>(ES3.Load<string>(key)), i);
			if(state >= 100)
			{
				//ボス（後でまとめて）
				party.Add(u);
			}
			else if(state < 50 || bonusOpen)
			{
				RunQuest(u, state, lucky);
				if(state < 50)
				{
					regularKill += u.kill;
				}
				else
				{
					//ボーナスクエストは1回で終了
					DataSto.Guild_Member_State[i] = 0;
					bonusRun = true;
				}
				DataSto.Total_Monster += u.kill;
				ES3.Save<string>(key, JsonUtility.ToJson(u.md));
			}
		}

		//ボス討伐
		if(DataSto.QuestBoss > 0 && party.Count > 0)
		{
			RunBoss(party);
		}

		//ボーナスクエスト：50 → 51 → 52 → 50
		if(bonusRun)
		{
			if(DataSto.QuestBonusNo >= 52)
			{
				DataSto.QuestBonusNo = 50;
			}
			else
			{
				DataSto.QuestBonusNo++;
			}
			DataSto.QuestBonusCnt = 100;
		}
		if(DataSto.QuestBonusCnt > 0)
		{
			DataSto.QuestBonusCnt = Mathf.Max(0, DataSto.QuestBonusCnt - regularKill);
			if(DataSto.QuestBonusCnt == 0)
			{
				DataSto.FirstFormFlg += "S" + DataSto.QuestBonusNo.ToString("00");
			}
		}
		DataSto.LuckyFlg = 0;

		// 保存
		ES3.Save<int>("money", DataSto.money);
		ES3.Save<int>("mana", DataSto.mana);
		ES3.Save<List<int>>("ItemList", DataSto.ItemList);
		ES3.Save<List<int>>("QuestClearList", DataSto.QuestClearList);
		ES3.Save<List<int>>("Guild_Member_State", DataSto.Guild_Member_State);
		ES3.Save<int>("Total_Monster", DataSto.Total_Monster);
		ES3.Save<int>("Total_Reward", DataSto.Total_Reward);
		ES3.Save<string>("FirstFormFlg", DataSto.FirstFormFlg);
		ES3.Save<int>("QuestBossMax", DataSto.QuestBossMax);
		ES3.Save<int>("QuestListMax", DataSto.QuestListMax);
		ES3.Save<int>("QuestBossID", DataSto.QuestBoss);
		ES3.Save<int>("QuestBonusNo", DataSto.QuestBonusNo);
		ES3.Save<int>("QuestBonusCnt", DataSto.QuestBonusCnt);
		ES3.Save<int>("LuckyFlg", DataSto.LuckyFlg);

		// 表示
		GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>().text = DataSto.money.ToString("N0");
		GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>().text = DataSto.food.ToString();
		GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>().text = DataSto.mana.ToString();
		GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>().text = DataSto.GetWaitMember().ToString() + " / " + DataSto.Guild_Member_ID.Count.ToString();
		GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>().text = DataSto.GetQuestTotalFood().ToString();
		GameObject.Find("/Canvas/ResultPanel/Text").GetComponent<Text>().text = report.TrimEnd();
	}

	// 日本語・英語の切替
	private string GetTextLanguage(string text1, string text2)
	{
		if(DataSto.language == "Japanese")
		{
			return text1;
		}
		else
		{
			return text2;
		}
	}

	// 成功・失敗の表示
	private string GetResultText(bool success)
	{
		if(success)
		{
			return GetTextLanguage("成功！", "Success!!");
		}
		else
		{
			return GetTextLanguage("失敗！", "Failure!!");
		}
	}

	/// <summary>
	/// Stats as the dormitory shows them: skills 1 to 4 add sLv% to HP/ATK/DEF/SPD (a later slot
	/// overwrites an earlier one), and each weapon and armor level above 1 adds 10% ATK and DEF.
	/// </summary>
	private Unit CreateUnit(StrongestGuildClass.MemberData md, int index)
	{
		float[] bonus = { 0f, 0f, 0f, 0f };
		int[] skill = { md.skill1, md.skill2, md.skill3 };
		int[] sLv = { md.sLv1, md.sLv2, md.sLv3 };
		for(int i = 0; i < 3; i++)
		{
			if(skill[i] >= 1 && skill[i] <= 4)
			{
				bonus[skill[i] - 1] = sLv[i] / 100f;
			}
		}
		Unit u = new Unit();
		u.md = md;
		u.index = index;
		u.maxHp = md.hp + (int)(md.hp * bonus[0]);
		u.hp = u.maxHp;
		u.atk = md.atk + (int)(md.atk * (bonus[1] + 0.1f * (md.weapon - 1)));
		u.def = md.def + (int)(md.def * (bonus[2] + 0.1f * (md.armor - 1)));
		u.spd = md.spd + (int)(md.spd * bonus[3]);
		return u;
	}

	// 通常クエストの敵の番号（quest*10 + 1..そのクエストの数）
	private int RandomMonster(int quest)
	{
		int cnt = 0;
		while(cnt < 4 && DataSto.GetMonsterName(quest * 10 + cnt + 1) != string.Empty)
		{
			cnt++;
		}
		return quest * 10 + Random.Range(1, cnt + 1);
	}

	// ドロップアイテムの番号。GetDropItemNameの名前をGetItemNameから探す（無ければ0）
	private int RandomDrop(int quest)
	{
		int cnt = 0;
		while(cnt < 4 && DataSto.GetDropItemName(quest * 10 + cnt + 1) != string.Empty)
		{
			cnt++;
		}
		int dropNo = quest * 10;
		if(quest < 50)
		{
			dropNo = quest * 10 + Random.Range(1, cnt + 1);
		}
		string name = DataSto.GetDropItemName(dropNo);
		for(int i = 1; i <= 201 && name != string.Empty; i++)
		{
			if(DataSto.GetItemName(i) == name)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// The monster hits the member for max(1, ATK - DEF/2). Below 30% HP the member uses the
	/// lowest-numbered healing item the guild owns, 3 at most a quest; a used item is gone.
	/// </summary>
	private void HitUnit(Unit u, StrongestGuildClass.Monster mon)
	{
		u.hp -= Mathf.Max(1, mon.atk - u.def / 2);
		if(u.hp <= 0 || u.hp * 10 >= u.maxHp * 3 || u.heal >= 3)
		{
			return;
		}
		for(int item = 1; item <= 5; item++)
		{
			if(DataSto.ItemList[item] > 0)
			{
				DataSto.ItemList[item]--;
				u.heal++;
				u.hp = Mathf.Min(u.maxHp, u.hp + HealPoint[item]);
				return;
			}
		}
	}

	// 1対1の戦闘：速い方から交互に攻撃（同じならメンバーから）
	private bool Battle(Unit u, StrongestGuildClass.Monster mon)
	{
		int monHp = mon.hp;
		bool turn = u.spd >= mon.spd;
		while(u.hp > 0 && monHp > 0)
		{
			if(turn)
			{
				monHp -= Mathf.Max(1, u.atk - mon.def / 2);
			}
			else
			{
				HitUnit(u, mon);
			}
			turn = !turn;
		}
		return u.hp > 0;
	}

	/// <summary>
	/// A regular quest (1-23) or the bonus quest (50-52), one member alone against three monsters
	/// in a row. Drops are kept only on success; a regular success pays the reward and raises the
	/// progress. LuckyFlg bits 1/2/4 double gold, drop chance and EXP of regular quests.
	/// </summary>
	private void RunQuest(Unit u, int quest, int lucky)
	{
		bool regular = quest < 50;
		int exp = 0;
		// 通常は30%（ラッキーで2倍）、ボーナスは毎回
		int dropRate = 30;
		if(lucky % 4 > 1)
		{
			dropRate = 60;
		}
		List<int> drops = new List<int>();
		for(int n = 0; n < 3 && u.hp > 0; n++)
		{
			int monNo = quest * 10;
			if(regular)
			{
				monNo = RandomMonster(quest);
			}
			else if(quest == 52)
			{
				monNo = RandomMonster(Random.Range(1, DataSto.QuestListMax + 1));
			}
			StrongestGuildClass.Monster mon = MonData.GetMonsterData(monNo);
			if(Battle(u, mon))
			{
				u.kill++;
				exp += mon.exp;
				if(regular == false || Random.Range(0, 100) < dropRate)
				{
					drops.Add(RandomDrop(quest));
				}
			}
		}
		for(int i = drops.Count - 1; i >= 0; i--)
		{
			if(drops[i] == 0)
			{
				drops.RemoveAt(i);
			}
		}
		bool success = u.hp > 0;
		if(regular && lucky > 3)
		{
			exp *= 2;
		}

		report += "\n" + u.md.name + GetTextLanguage("：", " : ") + DataSto.GetQuestName(quest) + " " + GetResultText(success) + "\n";
		report += GetTextLanguage("討伐数：", "Defeated : ") + u.kill.ToString() + "\n";
		AddExp(u, exp);

		if(success)
		{
			if(regular)
			{
				int reward = DataSto.GetQuestReward(quest);
				if(lucky % 2 == 1)
				{
					reward *= 2;
				}
				DataSto.money += reward;
				DataSto.Total_Reward += reward;
				DataSto.QuestClearList[quest - 1]++;
				report += GetTextLanguage("クエスト報酬：", "Reward : ") + reward.ToString("N0") + "G\n";
			}
			foreach(int d in drops)
			{
				if(d == 201)
				{
					DataSto.mana = Mathf.Min(9999, DataSto.mana + 1);
				}
				else
				{
					DataSto.ItemList[d] = Mathf.Min(99999, DataSto.ItemList[d] + 1);
				}
			}
			if(drops.Count > 0)
			{
				string names = string.Empty;
				for(int i = 0; i < drops.Count; i++)
				{
					if(i > 0)
					{
						names += ", ";
					}
					names += DataSto.GetItemName(drops[i]);
				}
				report += GetTextLanguage("アイテム：", "Items : ") + names + "\n";
			}
		}
		else if(drops.Count > 0)
		{
			report += GetTextLanguage("クエスト中に拾ったアイテムはすべて失います。", "All items picked up are lost.") + "\n";
		}
	}

	/// <summary>
	/// The boss party (at most 5) against GetMonsterData(QuestBoss*10) for up to 30 rounds: each
	/// round every living member strikes in SPD order, the boss at its SPD place hitting one living
	/// member at random. A win opens the next quest, queues the reward notice (and the mine at
	/// boss 3) and the story of bosses 1, 2, 3, 6, 12, 18 and 23; a loss changes nothing else.
	/// </summary>
	private void RunBoss(List<Unit> party)
	{
		StrongestGuildClass.Monster boss = MonData.GetMonsterData(DataSto.QuestBoss * 10);
		int bossHp = boss.hp;
		bool win = false;
		party.Sort((a, b) => b.spd - a.spd);
		int bossAt = 0;
		foreach(Unit u in party)
		{
			if(u.spd >= boss.spd)
			{
				bossAt++;
			}
		}
		for(int round = 0; round < 30 && win == false && GetAlive(party).Count > 0; round++)
		{
			for(int i = 0; i <= party.Count && win == false; i++)
			{
				List<Unit> alive = GetAlive(party);
				if(i == bossAt && alive.Count > 0)
				{
					HitUnit(alive[Random.Range(0, alive.Count)], boss);
				}
				if(i < party.Count && party[i].hp > 0)
				{
					bossHp -= Mathf.Max(1, party[i].atk - boss.def / 2);
					win = bossHp <= 0;
				}
			}
		}

		report += "\n" + GetTextLanguage("ボス：", "Boss : ") + boss.name + " " + GetResultText(win) + "\n";
		if(win == false)
		{
			return;
		}
		int bossNo = DataSto.QuestBoss;
		DataSto.QuestBossMax = bossNo;
		DataSto.QuestListMax = Mathf.Min(bossNo + 1, 23);
		DataSto.QuestBoss = 0;
		DataSto.FirstFormFlg += "Q" + bossNo.ToString("00");
		if(bossNo == 3)
		{
			DataSto.FirstFormFlg += "S02";
		}
		if(bossNo == 1 || bossNo == 2 || bossNo == 3 || bossNo == 6 || bossNo == 12 || bossNo == 18 || bossNo == 23)
		{
			DataSto.eventName = "Quest" + bossNo.ToString("00");
			ES3.Save<string>("eventName", DataSto.eventName);
		}
		DataSto.Total_Monster++;
		foreach(Unit u in party)
		{
			report += u.md.name + "\n";
			AddExp(u, boss.exp);
			DataSto.Guild_Member_State[u.index] = 0;
			ES3.Save<string>("MemberData" + DataSto.Guild_Member_ID[u.index].ToString(), JsonUtility.ToJson(u.md));
		}
	}

	// 生きているメンバー
	private List<Unit> GetAlive(List<Unit> party)
	{
		List<Unit> alive = new List<Unit>();
		foreach(Unit u in party)
		{
			if(u.hp > 0)
			{
				alive.Add(u);
			}
		}
		return alive;
	}

	/// <summary>
	/// exp is the EXP still needed for the next level: each level reached grows the stats as the
	/// training room does and adds the next level's EXP; at Lv99 it stays 0.
	/// </summary>
	private void AddExp(Unit u, int exp)
	{
		int level = u.md.level;
		u.md.exp -= exp;
		while(u.md.exp <= 0 && u.md.level < 99)
		{
			TraningController.LevelUp(u.md);
			u.md.exp += TraningController.GetNextLevelEXP(u.md.level);
		}
		if(u.md.level >= 99)
		{
			u.md.exp = 0;
		}
		report += GetTextLanguage("経験値：", "EXP : ") + exp.ToString() + "\n";
		if(u.md.level > level)
		{
			report += GetTextLanguage("レベルアップ！ Lv", "Level up!! Lv") + u.md.level.ToString() + "\n";
		}
	}
}
