// Stand-in for the LanguageManager localisation plug-in: LoadLanguageFile reads that language's
// file of key=value lines (the game's data, shipped from src/Resources/Languages); English, the
// game's default, is loaded until another file is. GetText gives the loaded text of a key, or the
// key itself where the file has none.
using System;
using System.Collections.Generic;
using System.IO;

public enum Language { English, Chinese, Greek, Korean, Portuguese, Spanish, Indonesian }

public static class LanguageManager
{
	public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Languages");
	static readonly Dictionary<string, string> texts = new Dictionary<string, string>();

	static LanguageManager() => LoadLanguageFile(Language.English);

	public static void LoadLanguageFile(Language language)
	{
		texts.Clear();
		foreach (string line in File.ReadAllLines(Path.Combine(folder, language + ".txt")))
		{
			int eq = line.IndexOf('=');
			if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
		}
	}

	public static string GetText(string key) => texts.TryGetValue(key, out string text) ? text : key;
}
