// Replacement for Easy Save 3 (ES3), a paid asset that no registry serves: a small working store
// that keeps every key as JSON in SaveFile.es3 under Application.persistentDataPath and writes
// the file on each Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES3
{
	static JsonObject data;
	static string loadedFrom;

	static string FilePath { get { return Path.Combine(Application.persistentDataPath, "SaveFile.es3"); } }

	static JsonObject Data
	{
		get
		{
			if (data == null || loadedFrom != FilePath)
			{
				loadedFrom = FilePath;
				data = File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)).AsObject() : new JsonObject();
			}
			return data;
		}
	}

	public static void Save<T>(string key, T value)
	{
		Data[key] = JsonSerializer.SerializeToNode(value);
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, Data.ToJsonString());
	}

	public static T Load<T>(string key)
	{
		if (!Data.TryGetPropertyValue(key, out JsonNode node)) throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + FilePath + "\".");
		return node == null ? default(T) : node.Deserialize<T>();
	}

	public static T Load<T>(string key, T defaultValue)
	{
		return KeyExists(key) ? Load<T>(key) : defaultValue;
	}

	public static bool KeyExists(string key) { return Data.ContainsKey(key); }

	public static void DeleteKey(string key)
	{
		Data.Remove(key);
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, Data.ToJsonString());
	}

	internal static void Forget() { data = null; }
}
