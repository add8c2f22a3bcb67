// Stand-in for the save library: real storage. A key is "file?tag=name"; each file is a JSON object of
// its tags, kept under Application.persistentDataPath, so values survive a restart of the program.
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
	static string File(string key, out string tag)
	{
		int at = key.IndexOf("?tag=");
		tag = at < 0 ? null : key.Substring(at + 5);
		return Path.Combine(Application.persistentDataPath, at < 0 ? key : key.Substring(0, at));
	}
	static JsonObject Read(string file)
	{
		return System.IO.File.Exists(file) ? JsonNode.Parse(System.IO.File.ReadAllText(file)).AsObject() : new JsonObject();
	}

	public static void Save<T>(T value, string key)
	{
		string file = File(key, out string tag);
		JsonObject data = Read(file);
		data[tag ?? ""] = JsonSerializer.SerializeToNode(value);
		System.IO.File.WriteAllText(file, data.ToJsonString());
	}
	public static T Load<T>(string key)
	{
		string file = File(key, out string tag);
		JsonNode node = Read(file)[tag ?? ""];
		if (node == null) throw new IOException("No saved data for " + key);
		return node.Deserialize<T>();
	}
	public static bool Exists(string key)
	{
		string file = File(key, out string tag);
		return tag == null ? System.IO.File.Exists(file) : Read(file).ContainsKey(tag);
	}
	public static void Delete(string key)
	{
		string file = File(key, out string tag);
		if (tag == null) { System.IO.File.Delete(file); return; }
		JsonObject data = Read(file);
		data.Remove(tag);
		System.IO.File.WriteAllText(file, data.ToJsonString());
	}
}
