/*
 * Shows a loading heading and one random gameplay tip on the attached GUIText, fading it in after
 * a one-second delay and fading it out when LevelLoaded is called. Start builds the text and
 * starts FadeIn. LevelLoaded stops FadeIn and starts FadeOut, so only one fade runs at a time.
 * Each frame, both fades change the alpha of the text material's colour by Time.deltaTime *
 * fadeMultiplier.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUIText))]
public class LoadingText : MonoBehaviour
{
	public float fadeMultiplier;

	private string[] tips;

	/// <summary>
	/// Point size of the LOADING heading inside the rich-text size tag; it is doubled to 48 on wide
	/// screens.
	/// </summary>
	private int loadingSize;

	public LoadingText()
	{
		fadeMultiplier = 0.5f;
		tips = new string[]
		{
			"Your progress is saved automatically during Loading Screens.", "You can customize camera sensitivity and other options in Pause > Settings > General.", "You can customize parts of the interface in Pause > Settings > General.", "You can setup input keys for joypads in Pause > Settings > Key Bindings.", "After acquiring new weapons, you can equip them in Pause > Equip.", "You can swap between weapons by tapping the Weapon Switcher button.", "The text underneith the pause button will display your current objectives.", "The white arrow underneith your character will guide you to your next objective.", "You can usually purchase health serums, ammunition and other equipment from your vehicle.", "You can acquire weapons, ammunition, health serums and other gear from merchants in Pristine.",
			"Different merchants often sell unique weapons and items. Be sure to trade with all of them!", "Complete all mission achievements to unlock powerful exclusive weapons!", "You can claim rewards for each achievement you earn in Post Brutal!", "View a list of all rewards by visiting the Data Viewer in Pristine or accessing Pause > Skills > View Rewards.", "You can access your inventory to equip weapons, upgrade your character, and more by pausing the game.", "Your Aiming and reloading speed can be upgraded with the Gunslinger Skill!", "Unlock a minimap with the Navigator Skill!", "Store more Adrenaline Rushes at once and increase its duration by upgrading the Berserker Skill!", "Crush your enemies in melee combat and increase the visual impact of your blows with the Iron Arm Skill!",
			"Perform stealth kills by approaching enemies from behind - you'll need a blade and the level 3 Assassin skill!", "Upgrade the Marksman Skill to increase your ranged weapon damage!", "Upgrade your Survivor Skill to decrease incoming damage!", "Enemy damage is reduced by 50% during an Adrenaline rush. Use this ability to charge your enemies!", "If you are evading attacks (rolling), enemy damage is reduced by 50%!", "Force entry into certain locks using lockpicks or C4 explosives. The 'Thief' skill makes this less expensive!", "Everytime you level up, you'll get one skill point to upgrade your skills! You can do this in the character tab.", "Upgrade the Explosives skill to plant C4 on walls and objects!", "Upgrade the Medic skill to increase the effectiveness of health serums!"
		};
		loadingSize = 24;
	}

	public virtual System.Collections.IEnumerator Start()
	{
		if (guiText != null)
		{
			// The text is cleared first so nothing shows during the one-second wait.
			guiText.text = string.Empty;
			// Screens 1920 or more pixels wide get both the heading size and the component's font
			// size doubled.
			if (Screen.width >= 1920)
			{
				loadingSize = 48;
				guiText.fontSize = guiText.fontSize * 2;
			}
			yield return new WaitForSeconds(1);
			// Alpha is zeroed before the text is set so the tip appears only through FadeIn.
			Color color = guiText.material.color;
			color.a = 0;
			guiText.material.color = color;
			// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
			// tips.Length - 1.
			guiText.text = "<size=" + loadingSize.ToString() + "><color=red><b>LOADING ...</b></color></size>\n<color=red><b>TIP:  </b></color>" + tips[UnityEngine.Random.Range(0, tips.Length)];
			// Coroutines are started and stopped by name, which lets LevelLoaded stop this one.
			StopCoroutine("FadeOut");
			StartCoroutine("FadeIn");
		}
		yield return null;
	}

	public virtual System.Collections.IEnumerator FadeIn()
	{
		// With fadeMultiplier 0.5 this takes about two seconds. The last step can push alpha
		// slightly past 1, which ends the loop.
		while (guiText.material.color.a < 1f)
		{
			Color color = guiText.material.color;
			color.a = guiText.material.color.a + Time.deltaTime * fadeMultiplier;
			guiText.material.color = color;
			yield return null;
		}
	}

	public virtual void LevelLoaded()
	{
		StopCoroutine("FadeIn");
		StartCoroutine("FadeOut");
	}

	public virtual System.Collections.IEnumerator FadeOut()
	{
		// Mirrors FadeIn and ends once alpha first drops to zero or below.
		while (guiText.material.color.a > 0f)
		{
			Color color = guiText.material.color;
			color.a = guiText.material.color.a - Time.deltaTime * fadeMultiplier;
			guiText.material.color = color;
			yield return null;
		}
	}

	public virtual void Main()
	{
	}
}
