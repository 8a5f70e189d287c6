// The start: does the host's part. It loads MainTitle, then reads typed
// commands, one a line, runs one simulated second after each and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Console.WriteLine(Start());
		string line;
		// The loop stops at end of input, on quit, or once Engine.ended is set, which happens when
		// a frame sees Application.Quit's request and calls Shutdown.
		while (!Engine.ended && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			if (line.Trim() == "") continue;
			Console.WriteLine(Do(line));
		}
		// Runs OnApplicationQuit and writes PlayerPrefs when input ran out or quit was typed;
		// after a quit from the game, Shutdown has already run and returns at once.
		Engine.Shutdown();
	}

	/// Starts the game at its first scene and gives the screen.
	public static string Start()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.Boot("MainTitle");
		// Thirty frames, so the first Start and Update calls have run before the first screen is
		// printed.
		Engine.Run(1);
		return Screen();
	}

	/// Runs one typed command, then one simulated second, and gives the screen.
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(' ');
		// Everything after the first word, inner spaces kept: "set
		// /Canvas/InputPanel/Window/InputField two words" gives the path and the value "two
		// words"; tap instead splits its arguments on spaces.
		string arg = line.Trim().Substring(words[0].Length).Trim();
		StringBuilder output = new StringBuilder();
		try
		{
			switch (words[0])
			{
				case "tap": Tap(words.Skip(1).ToArray()); break;
				case "click": Click(arg); break;
				case "set": Set(arg); break;
				// One frame with backKey set, so Updates that call Input.GetKeyDown see it once;
				// Frame clears it after the Updates.
				case "back": Engine.backKey = true; Engine.Frame(); break;
				case "wait": Engine.Run(double.Parse(arg, CultureInfo.InvariantCulture)); break;
				default: throw new ArgumentException("Unknown command '" + words[0] + "' (tap, click, set, back, wait, quit).");
			}
			// Every command is followed by one more second, so "wait 2" runs 60 + 30 = 90 frames;
			// an exception skips this second.
			Engine.Run(1);
		}
		catch (Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			output.AppendLine("error: " + e.Message);
		}
		output.Append(Screen());
		return output.ToString();
	}

	static void Tap(string[] words)
	{
		if (words.Length == 0) throw new ArgumentException("tap needs a handler name.");
		string[] name = words[0].Split('.');
		string handler = name[name.Length - 1];
		// The ad cancellation is what a completed store purchase calls; there is no store here.
		if (handler == "BtnAdsConfAccept") throw new ArgumentException("There is no store here: the ad cancellation can't be bought, and nothing was bought.");
		string[] args = words.Skip(1).ToArray();
		List<(MonoBehaviour, MethodInfo)> found = new List<(MonoBehaviour, MethodInfo)>();
		foreach (GameObject go in Engine.SceneObjects().Where(g => g.activeInHierarchy))
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				// Disabled behaviours are skipped, and with a Class. prefix only that type is
				// searched; handlers match by name and argument count only.
				if (!mb.enabled || name.Length > 1 && mb.GetType().Name != name[0]) continue;
				MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
					.FirstOrDefault(x => x.Name == handler && x.GetParameters().Length == args.Length);
				// Several behaviours of one type count once, as the first in scene order, so only
				// handlers on different types make the name ambiguous.
				if (m != null && !found.Any(f => f.Item1.GetType() == mb.GetType())) found.Add((mb, m));
			}
		if (found.Count == 0) throw new ArgumentException("No active behaviour has a public " + words[0] + " with " + args.Length + " argument(s).");
		if (found.Count > 1) throw new ArgumentException(handler + " is on " + string.Join(" and ", found.Select(f => f.Item1.GetType().Name)) + ": name the class (tap Class." + handler + ").");
		(MonoBehaviour target, MethodInfo method) = found[0];
		ParameterInfo[] ps = method.GetParameters();
		object[] values = new object[ps.Length];
		// Arguments are converted to the parameter types; GameObject and Component parameters take
		// an object path.
		for (int i = 0; i < ps.Length; i++) values[i] = Convert(args[i], ps[i].ParameterType);
		try { method.Invoke(target, values); }
		catch (TargetInvocationException e) { Engine.Error(e); }
	}

	static object Convert(string text, Type type)
	{
		if (type == typeof(GameObject)) return Found(text);
		if (typeof(Component).IsAssignableFrom(type)) return Found(text).GetComponent(type);
		if (type.IsEnum) return Enum.Parse(type, text);
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static GameObject Found(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null) throw new ArgumentException("No active object at " + path + ".");
		return go;
	}

	static void Click(string path)
	{
		Button button = Found(path).GetComponents<Button>().FirstOrDefault();
		if (button == null || !button.enabled || !button.interactable) throw new ArgumentException("The button at " + path + " can't be clicked.");
		button.onClick.Invoke();
	}

	static void Set(string arg)
	{
		// A path with no value gets an empty one, which clears an InputField but makes the number
		// parses below throw.
		if (arg.IndexOf(' ') < 0) arg += " ";
		int space = arg.IndexOf(' ');
		GameObject go = Found(arg.Substring(0, space));
		string value = arg.Substring(space + 1);
		// Only the first kind found is set, tried in this order.
		if (go.GetComponents<InputField>().FirstOrDefault() is InputField input) input.text = value;
		else if (go.GetComponents<Slider>().FirstOrDefault() is Slider slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
		else if (go.GetComponents<Dropdown>().FirstOrDefault() is Dropdown dropdown) dropdown.value = int.Parse(value);
		else if (go.GetComponents<Scrollbar>().FirstOrDefault() is Scrollbar bar) bar.value = float.Parse(value, CultureInfo.InvariantCulture);
		else throw new ArgumentException("Nothing to set at " + arg.Substring(0, space) + ".");
	}

	/// The scene's name, every active Text with text, and every active Button with listeners.
	public static string Screen()
	{
		StringBuilder s = new StringBuilder();
		foreach (string l in Engine.log) s.AppendLine("log: " + l);
		foreach (string e in Engine.errors) s.AppendLine("error: " + e);
		// The log and the errors are emptied, so each screen shows only what came since the last
		// one.
		Engine.log.Clear();
		Engine.errors.Clear();
		s.AppendLine("== " + Engine.activeScene + (Engine.ended ? " (ended)" : ""));
		List<GameObject> shown = Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList();
		foreach (GameObject go in shown)
			foreach (Text t in go.GetComponents<Text>())
				if (t.enabled && t.text != "") s.AppendLine(Engine.PathOf(go) + ": " + t.text.Replace("\r", "").Replace("\n", " / "));
		foreach (GameObject go in shown)
			foreach (Button b in go.GetComponents<Button>())
				if (b.onClick.ListenerCount > 0) s.AppendLine("[click] " + Engine.PathOf(go));
		return s.ToString();
	}
}
