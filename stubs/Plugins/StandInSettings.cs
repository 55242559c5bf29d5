// Stand-in helper for the SDK stand-ins: reads the JSON file a setting (environment variable) names, as a device's account data.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

internal static class StandInSettings
{
	/// <summary>The file's JSON, or null when the setting is empty or its file is missing.</summary>
	public static JObject JsonFile(string setting)
	{
		string file = Environment.GetEnvironmentVariable(setting);
		return string.IsNullOrEmpty(file) || !File.Exists(file) ? null : JObject.Parse(File.ReadAllText(file));
	}
}
