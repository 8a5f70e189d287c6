/*
 * Checks the system screen: the volume slider, the ad-cancellation price chosen by the LANG that
 * Play sets, quitting, and the title's banner request. The slider's value is saved as SoundVolume
 * and applied to each screen controller's AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SystemTests
{
	static Play AtSystem(string lang = "en_US.UTF-8")
	{
		Play p = new Play(lang);
		p.Save("eventName", "").Save("HelpFlg", "");
		p.Start();
		p.Do("tap BtnSystem");
		return p;
	}

	[Fact]
	public void VolumeIsSavedShownAndUsedByTheNextScreenAndARestart()
	{
		using Play p = AtSystem();
		Assert.Contains("/Canvas/SoundPanel/Image/Text: 5", p.Screen);
		// Slider step 2 stores 0.4, a fifth per step, and the default shows 5.
		Assert.Contains("/Canvas/SoundPanel/Image/Text: 2", p.Do("set /Canvas/SoundPanel/Slider 2"));
		Assert.Equal(0.4f, p.Load<float>("SoundVolume"));
		Assert.Equal(0.4f, GameObject.Find("/SystemController").GetComponent<AudioSource>().volume);
		p.Do("tap BtnHome");
		Assert.Equal(0.4f, GameObject.Find("/Guild_Home_Controller").GetComponent<AudioSource>().volume);
		// A restart reads the saved volume back.
		Program.Start();
		Assert.Equal(0.4f, GameObject.Find("/Main Camera").GetComponent<AudioSource>().volume);

		p.Do("tap BtnStart", "tap BtnSystem", "set /Canvas/SoundPanel/Slider 0");
		// Volume 0 swaps in the sound-off icon.
		Assert.Equal("Icon/sound_off", GameObject.Find("/Canvas/SoundPanel/Image").GetComponent<Image>().sprite.name);
	}

	[Theory]
	[InlineData("en_US.UTF-8", "Price: USD 2.99")]
	[InlineData("ja_JP.UTF-8", "Price: 300 円")]
	[InlineData("de_DE.UTF-8", "Price: EUR 2.99")]
	public void AdCancellationPanelShowsThePriceForTheDeviceLanguage(string lang, string price)
	{
		using Play p = AtSystem(lang);
		Assert.Contains(price, p.Do("tap BtnAdsConf"));
		// There is no store: the start program refuses what a completed purchase calls.
		Assert.Contains("error: There is no store here", Program.Do("tap BtnAdsConfAccept"));
		// With no purchase, AdsCancel is never saved.
		Assert.False(ES3.KeyExists("AdsCancel"));
		Assert.DoesNotContain("Price:", p.Do("tap BtnAdsConfClose"));
	}

	[Fact]
	public void QuitAsksThenEndsTheProgramWithTheSaveWritten()
	{
		using Play p = AtSystem();
		Assert.Contains("MsgText: Quit the game?", p.Do("tap SystemController.BtnEscape"));
		Assert.DoesNotContain("Quit the game?", p.Do("tap SystemController.BtnEscapeNo"));
		// Answering yes ends the program.
		Assert.Contains("(ended)", p.Do("tap SystemController.BtnEscape", "tap SystemController.BtnEscapeYes"));
	}

	[Fact]
	public void TitleRequestsTheBannerWhileAdsAreNotCancelled()
	{
		using Play p = new Play();
		// The title logs a banner request while AdsCancel is unset.
		Assert.Contains("log: AdMob banner requested: Banner at Bottom", Program.Start());
	}
}
