/*
 * Keeps the translated texts across scene loads. FindText returns the entry for a key and a
 * language, or null, so the caller keeps its own text.
 */
using UnityEngine;

namespace Quantized.Game.Languages{
public class LanguageManager : SingleDontDestroy<LanguageManager> {

	[System.Serializable]
	public class Entry {
		public string key;
		public SystemLanguage language;
		public string text;
	}

	public Entry[] entries = new Entry[0];

	public string FindText(string key, SystemLanguage language)
	{
		foreach(Entry entry in entries)
		{
			if(entry.key == key && entry.language == language)
			{
				return entry.text;
			}
		}
		return null;
	}
}}
