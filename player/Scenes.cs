// The host's scene table: what each scene of the game holds, as its .unity file would. Each
// entry makes the objects with their components (as many AudioSources as the script indexes);
// Engine.Wiring gives the inspector fields the objects at the paths the scripts also find them
// by, and Engine.Prefabs what a prefab holds. Other objects come into being when a script
// finds them (shared/host.md).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	static GameObject Obj(string path) { return Engine.Obj(path); }

	static T Add<T>(string path) where T : Component { return Obj(path).AddComponent<T>(); }

	static void Audio(string path, int count)
	{
		for (int i = 0; i < count; i++) Add<AudioSource>(path);
	}

	static void Wire(string field, params string[] paths) { Engine.Wiring[field] = paths; }

	/// The bar of every screen but the title and the story: ButtonController on /Canvas/BtnPanel, and StateLocalize.
	static void Bar()
	{
		Add<ButtonController>("/Canvas/BtnPanel");
		Audio("/Canvas/BtnPanel", 1);
		Add<StateLocalize>("/Canvas/StatePanel");
	}

	static void Dropdown(string path, int options)
	{
		Add<Dropdown>(path).options = Enumerable.Range(0, options).Select(i => new Dropdown.OptionData("")).ToList();
	}

	public static void Register()
	{
		Wire("ButtonController.image_Fade", "/Canvas/FadeImage");
		Wire("ButtonController.EscapePanel", "/Canvas/EscapePanel");
		Engine.Prefabs["PopAddText"] = p => { p.AddComponent<AddTextCntroller>(); };
		Wire("AddTextCntroller.AddText", "./Text");

		Engine.Scenes["MainTitle"] = () =>
		{
			Add<DataStorage>("/DataStorage");
			Wire("MainTitle.image_Title", "/Canvas/TitleImage");
			Wire("MainTitle.button_Start", "/Canvas/BtnStart");
			Wire("MainTitle.image_Start", "/Canvas/StartImage");
			Wire("MainTitle.image_load", "/Canvas/LoadImage");
			Wire("MainTitle.image_Fade", "/Canvas/FadeImage");
			Add<MainTitle>("/MainTitle");
			Audio("/MainTitle", 1);
			Audio("/Main Camera", 1);
			Add<Text>("/Canvas/BtnStart/Text").text = "Start";
			Add<Text>("/Canvas/LoadImage/Text").text = "Now Loading...";
			Add<AdMobManager>("/AdMobManager");
		};

		Engine.Scenes["EventForm"] = () =>
		{
			Wire("EventController.CharaPanel", "/Canvas/CharaPanel");
			Wire("EventController.TextWindow", "/Canvas/TextWindow");
			Wire("EventController.InputPanel", "/Canvas/InputPanel");
			Wire("EventController.FadeImage", "/Canvas/FadeImage");
			Wire("EventController.MainText", "/Canvas/TextWindow/MainText");
			Add<EventController>("/EventController");
			Audio("/EventController", 3);
			Add<InputField>("/Canvas/InputPanel/Window/InputField");
		};

		Engine.Scenes["Guild_Home"] = () =>
		{
			Bar();
			Wire("Guild_Home_Controller.charaList", Enumerable.Range(0, 11).Select(i => "/GuildHomeView/Chara" + i).ToArray());
			Wire("Guild_Home_Controller.moveBtnList", "/Canvas/BtnBonus", "/Canvas/BtnForest", "/Canvas/BtnMine", "/Canvas/BtnTraining", "/Canvas/BtnLucky", "/Canvas/BtnGuildShop");
			foreach (string panel in new[] { "EndConfPanel", "AdsConfPanel", "AdsEndPanel", "LoadingPanel", "MaidPanel", "GuildInfoPanel", "ItemList", "HelpPanel" })
				Wire("Guild_Home_Controller." + panel, "/Canvas/" + panel);
			Dropdown("/Canvas/ItemList/DbSort", 5);
			Add<Guild_Home_Controller>("/Guild_Home_Controller");
			Add<MaioController>("/Guild_Home_Controller");
			Audio("/Guild_Home_Controller", 2);
		};

		Engine.Scenes["QuestForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["DayEndForm"] = () =>
		{
			Bar();
			Add<MonsterData>("/DayEndController");
			Add<DayEndController>("/DayEndController");
		};

		Engine.Scenes["BarForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["ShopForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["ShopBuildForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["ShopGeneralForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["ShopKajiForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["ShopPawnForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["ShopExchangeForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["ShopRebornForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["ForestForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["MineForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["GuildShopForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["MemberForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["LuckyStatueForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["TrainingForm"] = () =>
		{
			Bar();
		};

		Engine.Scenes["SystemForm"] = () =>
		{
			Bar();
		};
	}
}
