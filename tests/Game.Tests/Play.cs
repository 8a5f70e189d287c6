using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Drives the game as the start program does, each test in a save folder of its own.
public class Play : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public string Screen { get; private set; } = "";

	public Play(string lang = "en_US.UTF-8")
	{
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", folder);
		Environment.SetEnvironmentVariable("LANG", lang);
		Engine.Reset();
	}

	/// Saves keys before the game starts, as an earlier run would have.
	public Play Save<T>(string key, T value) { ES3.Save(key, value); return this; }

	public Play Pref(string key, string value) { PlayerPrefs.SetString(key, value); PlayerPrefs.Save(); return this; }

	/// The title, then its start button; a save without an opening story leads to the guild home.
	public string Start()
	{
		Screen = Program.Start();
		return Do("tap BtnStart");
	}

	public string Do(params string[] commands)
	{
		foreach (string c in commands)
		{
			Screen = Program.Do(c);
			Assert.DoesNotContain("error:", Screen);
		}
		return Screen;
	}

	public T Load<T>(string key) { return ES3.Load<T>(key); }

	public void Dispose()
	{
		Engine.Shutdown();
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
	}
}
