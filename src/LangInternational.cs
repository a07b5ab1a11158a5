using UnityEngine;

/// <summary>
/// Shows the labels in the chosen language. The text asset's first line holds the languages' names,
/// English then Russian, separated by '|'; each further line holds one item's text in both.
/// </summary>
public class LangInternational : MonoBehaviour
{
	public static LangInternational instance;

	public UILabel[] items;
	public TextAsset lang_data;

	private string[][] lines;
	private int lang_current;

	void Awake ()
	{
		instance = this;

		string[] rows = lang_data.text.Replace ("\r", string.Empty).Split ('\n');
		lines = new string[rows.Length][];
		for (int i = 0; i < rows.Length; i++)
			lines[i] = rows[i].Split ('|');

		TranslateItems (SessionManager.GetLangSelected ());
	}

	public string GetLangDescription (int id)
	{
		return lines[0][id];
	}

	public int GetLangCurrent ()
	{
		return lang_current;
	}

	public void TranslateItems (int lang)
	{
		// Item i takes line i + 1.
		for (int i = 0; i < items.Length; i++)
			items[i].text = lines[i + 1][lang];

		lang_current = lang;
	}
}
