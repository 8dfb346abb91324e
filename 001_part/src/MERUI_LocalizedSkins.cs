/*
 * Stores one path string per language for the merchant UI skin. The constructor gives each of the
 * ten fields a default under UI/Merchant, and because the class is serializable, saved or
 * inspector values can replace those defaults.
 */
using UnityEngine;

[System.Serializable]
public class MERUI_LocalizedSkins {
	public string english;
	public string chinese;
	public string korean;
	public string japanese;
	public string german;
	public string french;
	public string spanish;
	public string italian;
	public string portuguese;
	public string russian;

	/// <summary>
	/// Each default path differs only in the language name after " - ".
	/// </summary>
	public MERUI_LocalizedSkins () {
		this.english = "UI/Merchant/MERUISkin - English";
		this.chinese = "UI/Merchant/MERUISkin - Chinese";
		this.korean = "UI/Merchant/MERUISkin - Korean";
		this.japanese = "UI/Merchant/MERUISkin - Japanese";
		this.german = "UI/Merchant/MERUISkin - German";
		this.french = "UI/Merchant/MERUISkin - French";
		this.spanish = "UI/Merchant/MERUISkin - Spanish";
		this.italian = "UI/Merchant/MERUISkin - Italian";
		this.portuguese = "UI/Merchant/MERUISkin - Portuguese";
		this.russian = "UI/Merchant/MERUISkin - Russian";
	}
}
