/*
 * Serializable record for one inventory item: its identity, type, display text with per-language
 * descriptions, male and female prefab paths, price, icon, combat stats and ammo data. A new
 * record gets an empty description set, empty prefab paths, a cost of 100 and 30 items per pack.
 */
using System;
using UnityEngine;

[Serializable]
public class WorldInventoryClass
{
	public int id;
	public ITEM_TYPE type;
	public string name;
	public string miniDescription;
	/// <summary>
	/// WorldInventory.Localize copies one of these translations into miniDescription.
	/// </summary>
	public WI_LocalizedDescription localizedDescription;
	public string malePrefabPath;
	public string femalePrefabPath;
	public int cost;
	public bool allowQuantity;
	public Texture2D inventoryIcon;
	public float damage;
	public float rateOfFire;
	public float range;
	public float stealth;
	public float critical;
	public int requiresAmmoType;

	public float stunChance;

	public float stunDuration;

	public int quantityInPack;

	/// <summary>
	/// Excluded from serialization, so it starts at 0 and is not saved with the item data.
	/// </summary>
	[NonSerialized]
	public int playerAmmo;

	public WorldInventoryClass()
	{
		this.localizedDescription = new WI_LocalizedDescription();
		this.malePrefabPath = string.Empty;
		this.femalePrefabPath = string.Empty;
		this.cost = 100;
		this.quantityInPack = 30;
	}
}
