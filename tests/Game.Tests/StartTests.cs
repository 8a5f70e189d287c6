using System.Collections.Generic;
using StrongestGuildClass;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TitleShowsStartOnceReadAndLeadsToTheStoryOnAFirstRun()
	{
		using Play p = new Play();
		Assert.Contains("/Canvas/BtnStart/Text: Start", Program.Start());
		Assert.Contains("== EventForm", p.Do("tap BtnStart"));
	}

	[Fact]
	public void OpeningStoryNamesTheMasterAndEndsAtHome()
	{
		using Play p = new Play();
		p.Start();
		p.Do("wait 1");
		for (int i = 0; i < 4; i++) p.Do("tap BtnTextWin", "tap BtnTextWin");
		Assert.Contains("The name is not entered.", p.Do("tap BtnInputName"));
		p.Do("set /Canvas/InputPanel/Window/InputField ABCDEFGHIJKLM");
		Assert.Contains("The name is too long.", p.Do("tap BtnInputName"));
		p.Do("set /Canvas/InputPanel/Window/InputField Taro");
		Assert.Contains("Congratulations Taro", p.Do("tap BtnInputName", "tap BtnTextWin"));
		Assert.Equal("Taro", JsonUtility.FromJson<MemberData>(p.Load<string>("MemberData0")).name);
		for (int i = 0; i < 40 && !p.Screen.Contains("== Guild_Home"); i++) p.Do("tap BtnTextWin");
		Assert.Contains("== Guild_Home", p.Screen);
		Assert.Equal("", p.Load<string>("eventName"));
	}
}
