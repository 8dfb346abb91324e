/*
 * Holds the game's item tables by category. Once at startup, it replaces each item's
 * miniDescription with the translation for the current dialog language. Awake publishes the
 * instance through the static db field, and Start then runs Localize on each of the seven arrays
 * in turn. Localize edits the items in place and returns the same array. Items with no translation
 * for the language, and every item when the language is not one of the nine listed, keep their
 * existing description. The language is read only once, so a later language change does not update
 * these descriptions.
 */
using System;
using UnityEngine;

[Serializable]
public class WorldInventory : MonoBehaviour
{
	[NonSerialized]
	public static WorldInventory db;

	public WorldInventoryClass[] meleeWeapons;

	public WorldInventoryClass[] rangedWeapons;

	public WorldInventoryClass[] headArmor;

	public WorldInventoryClass[] chestArmor;

	public WorldInventoryClass[] legsArmor;

	public WorldInventoryClass[] misc;

	public WorldInventoryClass[] ammo;

	[NonSerialized]
	public bool isTranslating;

	public virtual void Awake()
	{
		WorldInventory.db = this;
	}

	public virtual void Start()
	{
		// Each assignment stores the same array back, because Localize changes the items in place.
		this.meleeWeapons = this.Localize(this.meleeWeapons);
		this.rangedWeapons = this.Localize(this.rangedWeapons);
		this.headArmor = this.Localize(this.headArmor);
		this.chestArmor = this.Localize(this.chestArmor);
		this.legsArmor = this.Localize(this.legsArmor);
		this.misc = this.Localize(this.misc);
		this.ammo = this.Localize(this.ammo);
	}

	public virtual WorldInventoryClass[] Localize(WorldInventoryClass[] wicArray)
	{
		// A null or empty array is returned unchanged.
		if (wicArray != null && wicArray.Length > 0)
		{
			int num2 = 0;
			WorldInventoryClass[] array = wicArray;
			int length = array.Length;
			while (num2 < length)
			{
				// Null entries are skipped, so gaps in the inspector arrays are allowed.
				if (array[num2] != null)
				{
					// The language must match exactly, including case, so a value such as chinese
					// in lower case matches no branch.
					if (DialogLocalization.language == "Chinese")
					{
						// Only an empty string counts as a missing translation. A null translation
						// is not equal to string.Empty and would replace the description with
						// null.
						if (array[num2].localizedDescription.chinese != string.Empty)
						{
							array[num2].miniDescription = array[num2].localizedDescription.chinese;
						}
					}
					else if (DialogLocalization.language == "Korean")
					{
						if (array[num2].localizedDescription.korean != string.Empty)
						{
							array[num2].miniDescription = array[num2].localizedDescription.korean;
						}
					}
					else if (DialogLocalization.language == "Japanese")
					{
						if (array[num2].localizedDescription.japanese != string.Empty)
						{
							array[num2].miniDescription = array[num2].localizedDescription.japanese;
						}
					}
					else if (DialogLocalization.language == "German")
					{
						if (array[num2].localizedDescription.german != string.Empty)
						{
							array[num2].miniDescription = array[num2].localizedDescription.german;
						}
					}
					else if (DialogLocalization.language == "French")
					{
						if (array[num2].localizedDescription.french != string.Empty)
						{
							array[num2].miniDescription = array[num2].localizedDescription.french;
						}
					}
					else if (DialogLocalization.language == "Spanish")
					{
						if (array[num2].localizedDescription.spanish != string.Empty)
						{
							array[num2].miniDescription = array[num2].localizedDescription.spanish;
						}
					}
					else if (DialogLocalization.language == "Italian")
					{
						if (array[num2].localizedDescription.italian != string.Empty)
						{
							array[num2].miniDescription = array[num2].localizedDescription.italian;
						}
					}
					else if (DialogLocalization.language == "Portuguese")
					{
						if (array[num2].localizedDescription.portuguese != string.Empty)
						{
							array[num2].miniDescription = array[num2].localizedDescription.portuguese;
						}
					}
					else if (DialogLocalization.language == "Russian" && array[num2].localizedDescription.russian != string.Empty)
					{
						array[num2].miniDescription = array[num2].localizedDescription.russian;
					}
				}
				num2++;
			}
		}
		// Returns the same array reference it was given.
		return wicArray;
	}

	public virtual void Main()
	{
	}
}
