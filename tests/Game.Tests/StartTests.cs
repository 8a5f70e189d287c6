/*
 * Walks a fresh save from the title screen through the opening story: the title's Start button,
 * the name form's checks on empty and over-long names, and the return to Guild_Home with eventName
 * cleared. It also covers how text-window taps finish and advance lines, a Japanese locale, and
 * the starting figures on the home screen. ToNameForm is the shared route up to the name form.
 */
using StrongestGuildClass;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// From the title through the opening story up to its name form.
	static void ToNameForm(Play p)
	{
		p.Start();
		p.Do("wait 1");
		// Four rounds of two taps, eight in all, step the story to the form; the wait lets the
		// first line begin.
		for (int i = 0; i < 4; i++) p.Do("tap BtnTextWin", "tap BtnTextWin");
	}

	[Fact]
	public void TitleShowsStartOnceReadAndLeadsToTheStoryOnAFirstRun()
	{
		using Play p = new Play();
		Assert.Contains("/Canvas/BtnStart/Text: Start", Program.Start());
		Assert.Contains("== EventForm", p.Do("tap BtnStart"));
	}

	[Fact]
	public void OpeningStoryNamesTheMasterEndsAtHomeAndIsNotReplayed()
	{
		using Play p = new Play();
		ToNameForm(p);
		Assert.Contains("The name is not entered.", p.Do("tap BtnInputName"));
		// Thirteen letters are rejected as too long.
		p.Do("set /Canvas/InputPanel/Window/InputField ABCDEFGHIJKLM");
		Assert.Contains("The name is too long.", p.Do("tap BtnInputName"));
		p.Do("set /Canvas/InputPanel/Window/InputField Taro");
		Assert.Contains("Congratulations Taro", p.Do("tap BtnInputName", "tap BtnTextWin"));
		Assert.Equal("Taro", JsonUtility.FromJson<MemberData>(p.Load<string>("MemberData0")).name);
		// The story's length is not fixed here, so it taps up to 40 times until home appears.
		for (int i = 0; i < 40 && !p.Screen.Contains("== Guild_Home"); i++) p.Do("tap BtnTextWin");
		Assert.Contains("== Guild_Home", p.Screen);
		Assert.Equal("", p.Load<string>("eventName"));

		// A second Start skips the story now that eventName is empty, and the chosen name stays.
		Assert.Contains("== Guild_Home", p.Start());
		Assert.Equal("Taro", JsonUtility.FromJson<MemberData>(p.Load<string>("MemberData0")).name);
	}

	[Fact]
	public void TwoTapsInOneFrameShowTheLineThenTypeTheNextOneWhole()
	{
		using Play p = new Play();
		p.Start();
		p.Do("wait 1");
		EventController story = GameObject.Find("/EventController").GetComponent<EventController>();
		// Two calls in one frame: the first completes the line being typed and the second starts
		// the next, which is shown whole after ten waits.
		story.BtnTextWin();
		story.BtnTextWin();
		Assert.Contains("MainText: Bruno : / I am the guild master Bruno. / We welcome you! Please think that this is your house!", p.Do("wait 10"));
	}

	[Fact]
	public void JapaneseDeviceGetsTheJapaneseStory()
	{
		using Play p = new Play("ja_JP.UTF-8");
		ToNameForm(p);
		Assert.Contains("名前を入力してください。", p.Screen);
		Assert.Contains("名前が入力されていません。", p.Do("tap BtnInputName"));
	}

	[Fact]
	public void FirstHomeVisitShowsTheStartingState()
	{
		using Play p = new Play();
		// An empty eventName skips the story and lands straight on Guild_Home.
		p.Save("eventName", "");
		string home = p.Start();
		foreach (string line in new[] { "MoneyText: 0", "FoodText: 300", "ManaText: 100", "WaitText: 1 / 1", "CostText: 0" })
			Assert.Contains(line, home);
	}
}
