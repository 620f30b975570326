/*
 * Serves localized strings and fonts. The Instance getter finds or creates the component on the
 * "Manager" object and runs Initialize, which builds a per-language table from the CSV text asset
 * and maps each language to a font by array position. getText and keyExists look keys up in the
 * current language's table, chosen from DataManager's language, after turning any key into a
 * string with ToString.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager2 : MonoBehaviour {
	static LanguageManager2 instance = null;

	[SerializeField] TextAsset text_source;
	[SerializeField] Font[] font_source;

	Dictionary<string, Dictionary<string, string>> text_dict;
	Dictionary<GAME_LANGUAGE, Font> font_dict;

	public static LanguageManager2 Instance{
		get{
			if(instance == null){
				GameObject manager = GameObject.Find("Manager");
				if(manager == null){
					manager = new GameObject("Manager");
				}
				
				LanguageManager2 tmp = manager.GetComponent<LanguageManager2>();
				if(tmp != null){
					instance = tmp;
				}else{
					instance = manager.AddComponent<LanguageManager2>();
				}
				// Initialize runs only when the instance is first resolved through this getter,
				// including for a component that already sat on the Manager object.
				instance.Initialize();
			}
			return instance;
		}
	}

	void Initialize(){
		// Load text source
		if(text_dict == null){
			if(text_source != null){
				text_dict = CSVReader.Generate_Localized_Dictionary(this.text_source);
			}else{
				Debug.Log("No text source specified", this.gameObject);
			}
		}
		// font_source needs at least four fonts in the order Korean, English, Simplified Chinese,
		// Traditional Chinese; a shorter array throws here.
		font_dict = new Dictionary<GAME_LANGUAGE, Font>();
		font_dict.Add(GAME_LANGUAGE.KOREAN, font_source[0]);
		font_dict.Add(GAME_LANGUAGE.ENGLISH, font_source[1]);
		font_dict.Add(GAME_LANGUAGE.CHINESE_CN, font_source[2]);
		font_dict.Add(GAME_LANGUAGE.CHINESE_TW, font_source[3]);
	}

	public string getText<T>(T key_raw){
		string key = key_raw.ToString(); 
		string cur = getCurrentLanguage();

		// getText reports each failure by logging and returning null, whereas keyExists throws for
		// the same conditions.
		if(text_dict == null || text_dict.Count == 0){
			return showErrorMsg("not initialized dictionary");
		}
		if(string.IsNullOrEmpty(key)){
			return showErrorMsg("empty key passed");
		}
		if(!text_dict.ContainsKey(cur)){
			return showErrorMsg("cannot find language: " + cur);
		}
		if(!text_dict[cur].ContainsKey(key)){
			return showErrorMsg("there's no key: " + key);
		}

		// Literal backslash-n pairs stored in the CSV become real line breaks.
		return text_dict[cur][key].Replace("\\n", "\n");
	}

	private string getCurrentLanguage(){
		// A language outside these four cases keeps the empty name, which then fails the language
		// lookup.
		string cur = string.Empty;
		switch(DataManager.Instance.Language){
			case GAME_LANGUAGE.KOREAN:
				cur = "Korean";
				break;

			case GAME_LANGUAGE.ENGLISH:
				cur = "English";
				break;

			case GAME_LANGUAGE.CHINESE_CN:
				cur = "ChineseSimplified";
				break;

			case GAME_LANGUAGE.CHINESE_TW:
				cur = "ChineseTraditional";
				break;
		}
		return cur;
	}

	private string showErrorMsg(string msg){
		Debug.Log("LANGUAGE_MANAGER: " + msg);
		return null;
	}

	public bool keyExists<T>(T key_raw){
		string key = key_raw.ToString();
		string cur = getCurrentLanguage();

		if(text_dict == null || text_dict.Count == 0){
			throw (new UnityException("LANGUAGE_MANAGER: not initialized dictionary"));
		}
		if(string.IsNullOrEmpty(key)){
			throw (new UnityException("LANGUAGE_MANAGER: empty key passed"));
		}
		if(!text_dict.ContainsKey(cur)){
			throw (new UnityException("cannot find language: " + cur));
		}
		
		return text_dict[cur].ContainsKey(key);
	}

	public Font getFont(GAME_LANGUAGE language){
		return font_dict[language];
	}
}
