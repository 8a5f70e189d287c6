// The host's scene table: what each scene of the game holds, as its .unity file would. Each
// entry makes the objects with their components (as many AudioSources as the script indexes);
// Engine.Wiring gives the inspector fields the objects at the paths the scripts also find them
// by, and Engine.Prefabs what a prefab holds. Other objects come into being when a script
// finds them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Gives the object at an absolute path, making it and any missing parents; an existing
	/// inactive object is returned as it is.
	/// </summary>
	static GameObject Obj(string path) { return Engine.Obj(path); }

	static T Add<T>(string path) where T : Component { return Obj(path).AddComponent<T>(); }

	/// <summary>
	/// Each call adds further AudioSources to those already on the object.
	/// </summary>
	static void Audio(string path, int count)
	{
		for (int i = 0; i < count; i++) Add<AudioSource>(path);
	}

	/// <summary>
	/// A later Wire of the same field replaces its paths; nothing removes entries, so the wiring of
	/// every scene loaded so far stays in the table.
	/// </summary>
	static void Wire(string field, params string[] paths) { Engine.Wiring[field] = paths; }

	/// Wires each panel field of a controller to the object of the same name under /Canvas.
	static void Panels(string controller, params string[] fields)
	{
		// For example Panels("BarController", "ConfPanel") wires BarController.ConfPanel to
		// /Canvas/ConfPanel.
		foreach (string field in fields) Wire(controller + "." + field, "/Canvas/" + field);
	}

	/// The bar of every screen but the title and the story: ButtonController on /Canvas/BtnPanel, its five buttons calling the tabs, and StateLocalize.
	static void Bar()
	{
		// The controller is added first because the five listeners below are delegates bound to
		// this instance; inside a scene build its Awake still waits until the wiring is done.
		ButtonController bar = Add<ButtonController>("/Canvas/BtnPanel");
		UnityEngine.Events.UnityAction[] tabs = { bar.BtnHome, bar.BtnQuest, bar.BtnBar, bar.BtnShop, bar.BtnSystem };
		// Button1 to Button5 call BtnHome, BtnQuest, BtnBar, BtnShop and BtnSystem, in that order.
		for (int i = 0; i < 5; i++) Add<Button>("/Canvas/BtnPanel/Button" + (i + 1)).onClick.AddListener(tabs[i]);
		Audio("/Canvas/BtnPanel", 1);
		Add<StateLocalize>("/Canvas/StatePanel");
	}

	/// A sort Dropdown whose OnValueChanged calls the script's handler with the Dropdown, as its inspector entry does.
	static void Dropdown(string path, int options, Action<Dropdown> changed)
	{
		Dropdown dropdown = Add<Dropdown>(path);
		// Only the number of options is given; their labels are empty.
		dropdown.options = Enumerable.Range(0, options).Select(i => new Dropdown.OptionData("")).ToList();
		// The listener drops the new index and hands over the Dropdown itself, so the handler
		// receives the Dropdown rather than the index.
		dropdown.onValueChanged.AddListener(v => changed(dropdown));
	}

	public static void Register()
	{
		// Set outside any scene entry because every Bar shares this ButtonController wiring.
		Wire("ButtonController.image_Fade", "/Canvas/FadeImage");
		Wire("ButtonController.EscapePanel", "/Canvas/EscapePanel");
		// A prefab field is one with no Wiring entry: Engine.Wire gives it Prefab(field name), a
		// detached asset object that this builder fills.
		Engine.Prefabs["PopAddText"] = p => { p.AddComponent<AddTextCntroller>(); };
		// Resolved when the prefab's component is added, to a child named Text that Transform.Find
		// makes under the asset.
		Wire("AddTextCntroller.AddText", "./Text");
		// List rows whose Button a script finds with GetComponentInChildren and gives a listener.
		foreach (string row in new[] { "CharaNode", "PawnNode", "ItemNode" })
			Engine.Prefabs[row] = p => { p.AddComponent<Button>(); };

		// Each entry runs inside Engine.DoLoad while behaviours are collected, and they are wired
		// and awoken only after it returns, so Wire calls may come before or after the Add of the
		// behaviour they serve.
		Engine.Scenes["MainTitle"] = () =>
		{
			// Only this scene adds a DataStorage.
			Add<DataStorage>("/DataStorage");
			Wire("MainTitle.image_Title", "/Canvas/TitleImage");
			Wire("MainTitle.button_Start", "/Canvas/BtnStart");
			Wire("MainTitle.image_Start", "/Canvas/StartImage");
			Wire("MainTitle.image_load", "/Canvas/LoadImage");
			Wire("MainTitle.image_Fade", "/Canvas/FadeImage");
			Add<MainTitle>("/MainTitle");
			Audio("/MainTitle", 1);
			Audio("/Main Camera", 1);
			// Texts given here show on the printed screen from the first frame.
			Add<Text>("/Canvas/BtnStart/Text").text = "Start";
			Add<Text>("/Canvas/LoadImage/Text").text = "Now Loading...";
			Add<AdMobManager>("/AdMobManager");
		};

		Engine.Scenes["EventForm"] = () =>
		{
			Panels("EventController", "CharaPanel", "TextWindow", "InputPanel", "FadeImage");
			Wire("EventController.MainText", "/Canvas/TextWindow/MainText");
			Add<EventController>("/EventController");
			Audio("/EventController", 3);
			Add<InputField>("/Canvas/InputPanel/Window/InputField");
		};

		Engine.Scenes["Guild_Home"] = () =>
		{
			Bar();
			// Range(0, 11) gives the eleven paths Chara0 to Chara10.
			Wire("Guild_Home_Controller.charaList", Enumerable.Range(0, 11).Select(i => "/GuildHomeView/Chara" + i).ToArray());
			Wire("Guild_Home_Controller.moveBtnList", "/Canvas/BtnBonus", "/Canvas/BtnForest", "/Canvas/BtnMine", "/Canvas/BtnTraining", "/Canvas/BtnLucky", "/Canvas/BtnGuildShop");
			Panels("Guild_Home_Controller", "EndConfPanel", "AdsConfPanel", "AdsEndPanel", "LoadingPanel", "MaidPanel", "GuildInfoPanel", "ItemList", "HelpPanel");
			Guild_Home_Controller home = Add<Guild_Home_Controller>("/Guild_Home_Controller");
			Dropdown("/Canvas/ItemList/DbSort", 5, home.DdChange);
			// BtnBonus gets its listener here, so it is listed as clickable; the other move
			// buttons are only wired.
			Add<Button>("/Canvas/BtnBonus").onClick.AddListener(home.BtnBonus);
			Add<Text>("/Canvas/BtnGuildShop/Text").text = "Guild shop";
			Add<MaioController>("/Guild_Home_Controller");
			Audio("/Guild_Home_Controller", 2);
		};

		Engine.Scenes["QuestForm"] = () =>
		{
			Bar();
			Wire("QuestController.Content", "/Canvas/QuestList/Scroll View/Viewport/Content");
			Wire("QuestController.ConfContent", "/Canvas/ConfPanel/Window/Scroll View/Viewport/Content");
			Panels("QuestController", "ButtonBoss", "ConfPanel", "QuestInfoPanel", "EventPanel", "HelpPanel");
			// The QuestNode and SelectNode builders are set only once QuestForm has loaded, and
			// nothing removes them later; Transform.Find makes the BtnInfo child on the asset.
			Engine.Prefabs["QuestNode"] = p => { p.AddComponent<Button>(); p.transform.Find("BtnInfo").gameObject.AddComponent<Button>(); };
			Engine.Prefabs["SelectNode"] = p => { for (int i = 1; i <= 4; i++) p.transform.Find("Panel" + i).gameObject.AddComponent<Button>(); };
			// QuestNode50 to QuestNode52 exist in the scene as empty objects under Content.
			for (int i = 50; i <= 52; i++) Obj("/Canvas/QuestList/Scroll View/Viewport/Content/QuestNode" + i);
			Add<Text>("/Canvas/ButtonBoss/Text").text = "BOSS";
			Add<TextColor_Boss>("/Canvas/ButtonBoss/Text");
			Add<QuestController>("/QuestController");
			Audio("/QuestController", 3);
		};

		Engine.Scenes["DayEndForm"] = () =>
		{
			Bar();
			// MonsterData shares the object with DayEndController, so GetComponent on either finds
			// the other.
			Add<MonsterData>("/DayEndController");
			Add<DayEndController>("/DayEndController");
		};

		Engine.Scenes["BarForm"] = () =>
		{
			Bar();
			// CharaNode1 to CharaNode3, as Range(1, 3) starts at 1.
			Wire("BarController.NodeList", Enumerable.Range(1, 3).Select(i => "/Canvas/MemberList/Scroll View/Viewport/Content/CharaNode" + i).ToArray());
			Panels("BarController", "ReloadPanel", "ConfPanel", "EndPanel", "ChangePanel", "HelpPanel");
			Add<BarController>("/BarController");
			Audio("/BarController", 1);
			Audio("/Main Camera", 1);
		};

		Engine.Scenes["ShopForm"] = () =>
		{
			Bar();
			Add<ShopController>("/ShopController");
			Add<ShopSound>("/ShopSound");
			Audio("/ShopSound", 1);
		};

		Engine.Scenes["ShopBuildForm"] = () =>
		{
			Bar();
			Wire("ShopBuildController.BuildNode", Enumerable.Range(1, 5).Select(i => "/Canvas/BuildList/Scroll View/Viewport/Content/BuildNode" + i).ToArray());
			Panels("ShopBuildController", "ConfPanel");
			Add<ShopBuildController>("/ShopBuildController");
			Audio("/ShopBuildController", 1);
		};

		Engine.Scenes["ShopGeneralForm"] = () =>
		{
			Bar();
			Panels("ShopGeneralController", "ConfPanel", "InputPanel");
			Add<ShopGeneralController>("/ShopGeneralController");
			Audio("/ShopGeneralController", 2);
			Add<InputField>("/Canvas/InputPanel/Window/InputField");
		};

		Engine.Scenes["ShopKajiForm"] = () =>
		{
			Bar();
			Panels("ShopKajiController", "ConfPanel");
			Add<ShopKajiController>("/ShopKajiController");
			Audio("/ShopKajiController", 1);
		};

		Engine.Scenes["ShopPawnForm"] = () =>
		{
			Bar();
			Panels("ShopPawnController", "ConfPanel");
			// The controller is added while the argument is evaluated, before the Dropdown, and
			// its DdSortChange is bound to that instance.
			Dropdown("/Canvas/PawnList/DbSort", 3, Add<ShopPawnController>("/ShopPawnController").DdSortChange);
			Audio("/ShopPawnController", 1);
		};

		Engine.Scenes["ShopExchangeForm"] = () =>
		{
			Bar();
			Panels("ShopExchangeController", "ConfPanel", "InputPanel");
			// The panel starts inactive, so GameObject.Find gives null for it and its InputField,
			// and set fails there until a script shows it.
			Obj("/Canvas/InputPanel").SetActive(false);
			Add<InputField>("/Canvas/InputPanel/Window/InputField");
			Add<ShopExchangeController>("/ShopExchangeController");
			Audio("/ShopExchangeController", 2);
		};

		Engine.Scenes["ShopRebornForm"] = () =>
		{
			Bar();
			Panels("ShopRebornController", "ConfPanel", "RebornPanel");
			// RebornPanel starts hidden, and its Texts and Buttons stay off the printed screen
			// until it is shown.
			Obj("/Canvas/RebornPanel").SetActive(false);
			Add<ShopRebornController>("/ShopRebornController");
			Audio("/ShopRebornController", 1);
		};

		Engine.Scenes["ForestForm"] = () =>
		{
			Bar();
			// BtnPantry1 to BtnPantry5 under the PantryPanel object.
			Wire("ForestController.PantryPanel", Enumerable.Range(1, 5).Select(i => "/Canvas/PantryPanel/BtnPantry" + i).ToArray());
			Panels("ForestController", "BtnAds", "AdsConfPanel", "LoadingPanel", "LevelUpPanel", "LevelUpConfPanel", "HelpPanel");
			Wire("ForestController.LeafPar", "/LeafPar");
			Wire("ForestController.Anime04", "/Anime04");
			Engine.Prefabs["PopFood"] = p => { p.AddComponent<PopFoodController>(); p.AddComponent<Image>(); };
			// The Button is added before the ForestController, since the receiver is evaluated
			// before the argument.
			Add<Button>("/Canvas/BtnAds").onClick.AddListener(Add<ForestController>("/ForestController").BtnAdsFood);
			Add<MaioController>("/ForestController");
			Audio("/ForestController", 4);
			Add<Anime04Controller>("/Anime04");
		};

		Engine.Scenes["MineForm"] = () =>
		{
			Bar();
			Wire("MineController.PlaceList", Enumerable.Range(1, 5).Select(i => "/Canvas/PlaceList/Place" + i).ToArray());
			Panels("MineController", "LevelUpPanel", "HelpPanel");
			Engine.Prefabs["PopMine"] = p => { p.AddComponent<PopMineController>(); };
			Add<MineController>("/MineController");
			Audio("/MineController", 1);
			Add<Anime05Controller>("/MineView/Anime05");
		};

		Engine.Scenes["GuildShopForm"] = () =>
		{
			Bar();
			const string content = "/Canvas/ShelfList/Scroll View/Viewport/Content";
			// ShelfNode0 to ShelfNode9, ten rows counted from 0.
			Wire("GuildShopController.ShelfNode", Enumerable.Range(0, 10).Select(i => content + "/ShelfNode" + i).ToArray());
			Wire("GuildShopController.EmptyNode", content + "/EmptyNode");
			// BtnBack, BtnSort and DbSort sit under /Canvas/ShelfList; DbSort also gets its
			// Dropdown below, at the same path.
			foreach (string field in new[] { "BtnBack", "BtnSort", "DbSort" })
				Wire("GuildShopController." + field, "/Canvas/ShelfList/" + field);
			Panels("GuildShopController", "SalePanel", "ConfPanel", "LevelConfPanel", "BtnReplenish", "BtnLevelup");
			Add<Text>("/Canvas/LevelConfPanel/Window/Price").text = "10,000";
			Dropdown("/Canvas/ShelfList/DbSort", 3, Add<GuildShopController>("/GuildShopController").DdSortChange);
			Audio("/GuildShopController", 3);
			Audio("/Main Camera", 1);
		};

		Engine.Scenes["MemberForm"] = () =>
		{
			Bar();
			Audio("/Main Camera", 1);
			Wire("MemberController.Content", "/Canvas/MemberList/Scroll View/Viewport/Content");
			Panels("MemberController", "ConfPanel", "InputPanel", "BreakConfPanel", "EndPanel");
			Add<InputField>("/Canvas/InputPanel/Window/InputField");
			Add<MemberController>("/MemberController");
			Audio("/MemberController", 1);
		};

		Engine.Scenes["LuckyStatueForm"] = () =>
		{
			Bar();
			Audio("/Main Camera", 1);
			// The Check children of LuckyNode1 to LuckyNode3.
			Wire("LuckyStatueController.CheckImage", Enumerable.Range(1, 3).Select(i => "/Canvas/LuckyList/Scroll View/Viewport/Content/LuckyNode" + i + "/Check").ToArray());
			Add<LuckyStatueController>("/LuckyStatueController");
		};

		Engine.Scenes["TrainingForm"] = () =>
		{
			Bar();
			Wire("TraningController.KunrenNode", Enumerable.Range(1, 4).Select(i => "/Canvas/KunrenList/Scroll View/Viewport/Content/KunrenNode" + i).ToArray());
			Panels("TraningController", "BtnBack", "LevelUpPanel", "SkillPanel", "SkillConfPanel", "RankConfPanel", "ResultPanel");
			Add<TraningController>("/TraningController");
			Audio("/TraningController", 4);
		};

		Engine.Scenes["SystemForm"] = () =>
		{
			Bar();
			Panels("SystemController", "EscapePanel", "AdsConfPanel", "QuitPanel");
			Slider slider = Add<Slider>("/Canvas/SoundPanel/Slider");
			// maxValue 5 with whole numbers; the listener below drops the new value and calls
			// MoveSlider with no argument.
			slider.maxValue = 5;
			slider.wholeNumbers = true;
			SystemController system = Add<SystemController>("/SystemController");
			slider.onValueChanged.AddListener(v => system.MoveSlider());
			Audio("/SystemController", 1);
		};
	}
}
