/*
 * Opens the dormitory on a save of four members who share stats but differ in name, job and level.
 * It checks the list rows, the detail panel, renaming, dismissal and the lucky statue. Rows are
 * named CharaNode plus a two-digit position in the list, not the member id. This is why a row
 * opens a different member after a dismissal.
 */
using System.Collections.Generic;
using StrongestGuildClass;
using UnityEngine;
using Xunit;

public class DormitoryTests
{
	const string Rows = "/Canvas/MemberList/Scroll View/Viewport/Content/CharaNode";

	/// <summary>
	/// exp 30 is shown as the EXP still needed, "Next Lv : 30 Exp".
	/// </summary>
	static string Member(string name, int job, int level)
	{
		return JsonUtility.ToJson(new MemberData { name = name, job = job, level = level, exp = 30, skill1 = 2, sLv1 = 10, hp = 100, atk = 50, def = 40, spd = 30 });
	}

	static Play AtDormitory()
	{
		Play p = new Play();
		p.Save("eventName", "").Save("HelpFlg", "").Save("Max_Member", 4).Save("LuckyStatue", 1)
			.Save("Guild_Member_ID", new List<int> { 0, 1, 2, 3 }).Save("Guild_Member_State", new List<int> { 0, 0, 0, 0 })
			.Save("MemberData0", Member("Taro", 0, 5)).Save("MemberData1", Member("Anna", 1, 3))
			.Save("MemberData2", Member("Bob", 2, 4)).Save("MemberData3", Member("Cid", 3, 6));
		p.Start();
		p.Do("tap BtnMember");
		return p;
	}

	[Fact]
	public void ListAndDetailsShowEachMemberAndTheDismissButtonAgainAfterTheMaster()
	{
		using Play p = AtDormitory();
		Assert.Contains(Rows + "02/Name: Name : Bob", p.Screen);
		// The saved ATK is 50, but the row shows 55 in cyan, so the list does not show the raw
		// stat.
		Assert.Contains(Rows + "02/Atk: ATK : 55", p.Screen);
		Assert.Equal(new Color(0f, 1f, 1f, 1f), GameObject.Find(Rows + "02/Atk").GetComponent<UnityEngine.UI.Text>().color);
		// The first member's detail has no dismiss button, while the fourth member's detail has
		// one.
		Assert.DoesNotContain("BtnBreak/Text", p.Do("click " + Rows + "00"));
		p.Do("click " + Rows + "03");
		Assert.Contains("/Canvas/ConfPanel/Window/Name: Name : Cid", p.Screen);
		Assert.Contains("/Canvas/ConfPanel/Window/Exp: Next Lv : 30 Exp", p.Screen);
		Assert.Contains("/Canvas/ConfPanel/Window/BtnBreak/Text: Break up", p.Screen);
	}

	[Fact]
	public void RenameRefusesEmptyAndLongNamesThenSaves()
	{
		using Play p = AtDormitory();
		// set with no value leaves the field empty.
		p.Do("click " + Rows + "01", "tap BtnInputConf", "set /Canvas/InputPanel/Window/InputField");
		Assert.Contains("A name has not been entered.", p.Do("tap BtnInputName"));
		// A thirteen-character name is refused.
		p.Do("set /Canvas/InputPanel/Window/InputField ABCDEFGHIJKLM");
		Assert.Contains("The name is too long.", p.Do("tap BtnInputName"));
		p.Do("set /Canvas/InputPanel/Window/InputField Annie", "tap BtnInputName");
		Assert.Contains(Rows + "01/Name: Name : Annie", p.Screen);
		Assert.Equal("Annie", JsonUtility.FromJson<MemberData>(p.Load<string>("MemberData1")).name);
	}

	[Fact]
	public void DismissRemovesTheMemberAndEveryRowStillOpensItsOwn()
	{
		using Play p = AtDormitory();
		// Answering no keeps all four ids.
		p.Do("click " + Rows + "01", "tap BtnBreakConf", "tap BtnBreakNo");
		Assert.Equal(4, p.Load<List<int>>("Guild_Member_ID").Count);
		p.Do("tap BtnBreakConf", "tap BtnBreakYes");
		Assert.Contains("/Canvas/EndPanel/Window/Text: Anna:", p.Screen);
		Assert.Contains("Room status(3/4)", p.Screen);
		Assert.Contains("WaitText: 3 / 3", p.Screen);
		// The remaining ids keep their numbers, and the dismissed member's save key is deleted.
		Assert.Equal(new List<int> { 0, 2, 3 }, p.Load<List<int>>("Guild_Member_ID"));
		Assert.Equal(3, p.Load<List<int>>("Guild_Member_State").Count);
		Assert.False(ES3.KeyExists("MemberData1"));
		p.Do("tap BtnEndClose");
		// After the removal, row 02 holds id 3, so it opens that member.
		Assert.Contains("Window/Name: Name : Cid", p.Do("click " + Rows + "02"));
		p.Do("tap BtnBreakConf", "tap BtnBreakYes");
		Assert.Equal(new List<int> { 0, 2 }, p.Load<List<int>>("Guild_Member_ID"));
	}

	[Fact]
	public void StatueTogglesTheWishesAndSavesThem()
	{
		using Play p = AtDormitory();
		// Node 1 adds 1 and node 3 adds 4 to LuckyFlg, giving 5. Turning node 1 off leaves 4.
		p.Do("tap BtnLuckyStatue", "tap BtnSelectNode 1", "tap BtnSelectNode 3");
		Assert.Equal(5, p.Load<int>("LuckyFlg"));
		Assert.True(GameObject.Find("/Canvas/LuckyList/Scroll View/Viewport/Content/LuckyNode3/Check").activeSelf);
		p.Do("tap BtnSelectNode 1");
		Assert.Equal(4, p.Load<int>("LuckyFlg"));
		// GameObject.Find skips inactive objects, so a hidden check mark reads as null.
		Assert.Null(GameObject.Find("/Canvas/LuckyList/Scroll View/Viewport/Content/LuckyNode1/Check"));
	}
}
