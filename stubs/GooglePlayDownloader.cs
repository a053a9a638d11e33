// Stand-in of the Google Play expansion-file plug-in: the store's download service is not rebuilt.
// The expansion folder is the one that EXPANSION_PATH names; unset, the device has no external storage.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader {

	public static string GetExpansionFilePath () {
		string path = Environment.GetEnvironmentVariable("EXPANSION_PATH");
		return !string.IsNullOrEmpty(path) && Directory.Exists(path) ? path : null;
	}

	/// <summary>The main expansion file in that folder, or null.</summary>
	public static string GetMainOBBPath (string expansionFilePath) {
		string[] found = Directory.GetFiles(expansionFilePath, "main*.obb");
		return found.Length > 0 ? found[0] : null;
	}

	public static void FetchOBB () {
		EngineHost.Print("expansion file download asked for");
	}
}
