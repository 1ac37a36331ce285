using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gives the word for a "#Tag" in the current language. Each Country's TXTFile is a TextAsset with
/// one "#Tag", a tab and its word a line (a line break inside a word written as \n); lines without
/// a tab are skipped. The choice is kept in plain saved data, so it lasts from run to run.
/// </summary>
public class LanguageManager : MonoBehaviour
{
	public List<Country> m_CountryList = new List<Country>();

	SystemLanguage m_Language;
	Dictionary<string, string> m_WordDic;
	static LanguageManager instance;

	public static LanguageManager GetInstance()
	{
		if (!instance)
		{
			instance = FindObjectOfType(typeof(LanguageManager)) as LanguageManager;
		}
		return instance;
	}

	void OnDestroy()
	{
		m_CountryList = null;
		m_WordDic = null;
		instance = null;
	}

	void Awake()
	{
		// Sits in the first scene with the other persistent managers and lasts across scene loads.
		DontDestroyOnLoad(gameObject);
		instance = this;
	}

	public SystemLanguage GetLanguage()
	{
		Load_Words();
		return m_Language;
	}

	public void SetLanguage(SystemLanguage _language)
	{
		DataManager.Shard.Save_KoreanData("Language", _language.ToString());
		Set_Words(_language);
	}

	/// <summary>
	/// A tag that the data lacks returns the tag itself, so no label is left empty.
	/// </summary>
	public string GetWord(string _tag)
	{
		Load_Words();
		string word;
		if (_tag != null && m_WordDic.TryGetValue(_tag, out word))
			return word;
		return _tag;
	}

	// Runs on first use rather than in Awake, so the words may be assigned after the component is
	// added. With nothing saved, the system language if the data has it, else English.
	void Load_Words()
	{
		if (m_WordDic != null)
			return;

		SystemLanguage language;
		if (!System.Enum.TryParse(DataManager.Shard.Load_KoreanData("Language"), out language) || Find_Words(language) == null)
			language = Find_Words(Application.systemLanguage) != null ? Application.systemLanguage : SystemLanguage.English;
		Set_Words(language);
	}

	void Set_Words(SystemLanguage _language)
	{
		m_Language = _language;
		m_WordDic = new Dictionary<string, string>();

		TextAsset words = Find_Words(_language);
		if (words == null)
			return;

		foreach (string line in words.text.Split('\n'))
		{
			int tab = line.IndexOf('\t');
			if (tab > 0)
				m_WordDic[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
		}
	}

	TextAsset Find_Words(SystemLanguage _language)
	{
		for (int i = 0; i < m_CountryList.Count; i++)
		{
			if (m_CountryList[i].CountryLanguage == _language)
				return m_CountryList[i].TXTFile as TextAsset;
		}
		return null;
	}
}
