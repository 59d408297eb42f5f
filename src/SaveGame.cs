using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// The saved game: one JSON file under Application.persistentDataPath, read by init and written
/// on every set. A missing key reads as null (GetString) or the default (GetInt).
/// </summary>
public class SaveGame
{
	static Hashtable data = new Hashtable();

	static string path {
		get { return Path.Combine(Application.persistentDataPath, "save.json"); }
	}

	public static void init() {
		data = File.Exists(path) ? MiniJSON.jsonDecode(File.ReadAllText(path)) as Hashtable : null;
		if (data == null) {
			data = new Hashtable();
		}
	}

	public static int GetInt(string key) {
		return GetInt(key, 0);
	}

	public static int GetInt(string key, int defaultValue) {
		return data[key] == null ? defaultValue : System.Convert.ToInt32(data[key]);
	}

	public static string GetString(string key) {
		return data[key] == null ? null : data[key].ToString();
	}

	public static void SetInt(string key, int value) {
		set(key, value);
	}

	public static void SetString(string key, string value) {
		set(key, value);
	}

	static void set(string key, object value) {
		data[key] = value;
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(path, MiniJSON.jsonEncode(data));
	}
}
