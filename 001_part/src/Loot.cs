/*
 * Grants a configured bundle to the player: melee and ranged weapons, ammo, and named int and
 * string values written through Engine. Each weapon or ammo grant also creates an object carrying
 * a NotificationScreen that shows the item's icon. DoLoot runs from Start one frame after the
 * object starts when doLootOnStart is set, or else from another caller, and it destroys the loot
 * object when done. GetSalvage is a separate static helper that adds cash ammo and shows its own
 * notification.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class LootPlayerPrefInt
{
	public string prefName;

	public int intValue;

	public LootPlayerPrefInt()
	{
		prefName = string.Empty;
	}
}

[Serializable]
public class LootPlayerPrefString
{
	public string prefName;

	public string stringValue;

	public LootPlayerPrefString()
	{
		prefName = string.Empty;
		stringValue = string.Empty;
	}
}

[Serializable]
public class Loot : MonoBehaviour
{
	/// <summary>
	/// Each entry packs an ammo index in x and a quantity in y, both rounded to the nearest integer
	/// when granted.
	/// </summary>
	public Vector2[] ammoToAdd;

	public int[] meleeWeaponToAdd;

	public int[] rangedWeaponToAdd;

	public LootPlayerPrefInt[] setPlayerPrefInt;

	public LootPlayerPrefString[] setPlayerPrefString;

	public bool doLootOnStart;

	public Loot()
	{
		ammoToAdd = new Vector2[0];
		meleeWeaponToAdd = new int[0];
		rangedWeaponToAdd = new int[0];
		setPlayerPrefInt = new LootPlayerPrefInt[0];
		setPlayerPrefString = new LootPlayerPrefString[0];
	}

	public virtual System.Collections.IEnumerator Start()
	{
		// Waits one frame before looting.
		yield return 1;
		if (doLootOnStart)
		{
			DoLoot();
		}
	}

	/// <summary>
	/// Grants run in a fixed order: melee weapons, ranged weapons, ammo, int values, then string
	/// values. Arrays that are empty are skipped.
	/// </summary>
	public new virtual void DoLoot()
	{
		if (!RuntimeServices.EqualityOperator(typeof(PlayerInventory), null))
		{
			if (UnityScript.Lang.Extensions.get_length(meleeWeaponToAdd) > 0)
			{
				int num = 0;
				int[] array = meleeWeaponToAdd;
				for (int length = ((Array)array).Length; num < length; num++)
				{
					int num2 = array[num];
					if (!RuntimeServices.EqualityOperator(num2, null))
					{
						PlayerInventory.AddMeleeWeapon(num2);
						BuildMeleeWeaponNotification(num2);
					}
				}
			}

			if (UnityScript.Lang.Extensions.get_length(rangedWeaponToAdd) > 0)
			{
				int num3 = 0;
				int[] array2 = rangedWeaponToAdd;
				for (int length2 = ((Array)array2).Length; num3 < length2; num3++)
				{
					int num4 = array2[num3];
					if (!RuntimeServices.EqualityOperator(num4, null))
					{
						PlayerInventory.AddRangedWeapon(num4);
						BuildRangedWeaponNotification(num4);
					}
				}
			}

			if (UnityScript.Lang.Extensions.get_length(ammoToAdd) > 0)
			{
				int num5 = 0;
				Vector2[] array3 = ammoToAdd;
				for (int length3 = ((Array)array3).Length; num5 < length3; num5++)
				{
					Vector2 val = array3[num5];
					if (!RuntimeServices.EqualityOperator(val, null))
					{
						// For example, (2.4, 29.6) adds 30 of ammo type 2 and shows a notification
						// reading "x30".
						PlayerInventory.AddAmmo((int)Mathf.Round(val.x), (int)Mathf.Round(val.y));
						BuildAmmoNotification((int)Mathf.Round(val.x), (int)Mathf.Round(val.y));
					}
				}
			}

			if (UnityScript.Lang.Extensions.get_length(setPlayerPrefInt) > 0)
			{
				int num6 = 0;
				LootPlayerPrefInt[] array4 = setPlayerPrefInt;
				for (int length4 = ((Array)array4).Length; num6 < length4; num6++)
				{
					LootPlayerPrefInt lootPlayerPrefInt = array4[num6];
					if (!RuntimeServices.EqualityOperator(lootPlayerPrefInt, null) &&
					    !RuntimeServices.EqualityOperator(typeof(Engine), null))
					{
						Engine.SetInt(lootPlayerPrefInt.prefName, lootPlayerPrefInt.intValue);
					}
				}
			}

			if (UnityScript.Lang.Extensions.get_length(setPlayerPrefString) > 0)
			{
				int num7 = 0;
				LootPlayerPrefString[] array5 = setPlayerPrefString;
				for (int length5 = ((Array)array5).Length; num7 < length5; num7++)
				{
					LootPlayerPrefString lootPlayerPrefString = array5[num7];
					if (!RuntimeServices.EqualityOperator(lootPlayerPrefString, null) &&
					    !RuntimeServices.EqualityOperator(typeof(Engine), null))
					{
						Engine.SetString(lootPlayerPrefString.prefName, lootPlayerPrefString.stringValue);
					}
				}
			}
		}
		// The loot object is destroyed after the grants even when every array is empty.
		Destroy(((UnityEngine.Component)this).gameObject);
	}

	/// <summary>
	/// Creates a standalone object whose NotificationScreen shows the ammo type's icon and the
	/// quantity prefixed with "x". This happens only when the world inventory database has an entry
	/// at that index.
	/// </summary>
	public static void BuildAmmoNotification(int id, int quantity)
	{
		if (!RuntimeServices.EqualityOperator(typeof(WorldInventory), null) && WorldInventory.db != (UnityEngine.Object)null &&
		    !RuntimeServices.EqualityOperator(WorldInventory.db.ammo[id], null))
		{
			GameObject val = new GameObject("LOOT: New Notification");
			NotificationScreen notificationScreen = (NotificationScreen)(object)val.AddComponent(typeof(NotificationScreen));
			notificationScreen.notificationType = NOTIFICATION_TYPE.ACQUIRE;
			notificationScreen.notificationTex = WorldInventory.db.ammo[id].inventoryIcon;
			notificationScreen.notificationArgument = RuntimeServices.op_Addition("x", quantity.ToString());
		}
	}

	/// <summary>
	/// Works like the ammo notification but labels it with the weapon's name instead of a quantity.
	/// The ranged version below reads rangedWeapons the same way.
	/// </summary>
	public static void BuildMeleeWeaponNotification(int id)
	{
		if (!RuntimeServices.EqualityOperator(typeof(WorldInventory), null) && WorldInventory.db != (UnityEngine.Object)null &&
		    !RuntimeServices.EqualityOperator(WorldInventory.db.meleeWeapons[id], null))
		{
			GameObject val = new GameObject("LOOT: New Notification");
			NotificationScreen notificationScreen = (NotificationScreen)(object)val.AddComponent(typeof(NotificationScreen));
			notificationScreen.notificationType = NOTIFICATION_TYPE.ACQUIRE;
			notificationScreen.notificationTex = WorldInventory.db.meleeWeapons[id].inventoryIcon;
			notificationScreen.notificationArgument = WorldInventory.db.meleeWeapons[id].name;
		}
	}

	public static void BuildRangedWeaponNotification(int id)
	{
		if (!RuntimeServices.EqualityOperator(typeof(WorldInventory), null) && WorldInventory.db != (UnityEngine.Object)null &&
		    !RuntimeServices.EqualityOperator(WorldInventory.db.rangedWeapons[id], null))
		{
			GameObject val = new GameObject("LOOT: New Notification");
			NotificationScreen notificationScreen = (NotificationScreen)(object)val.AddComponent(typeof(NotificationScreen));
			notificationScreen.notificationType = NOTIFICATION_TYPE.ACQUIRE;
			notificationScreen.notificationTex = WorldInventory.db.rangedWeapons[id].inventoryIcon;
			notificationScreen.notificationArgument = WorldInventory.db.rangedWeapons[id].name;
		}
	}

	/// <summary>
	/// Adds quantity to the cash ammo type and shows an "x" plus quantity notification. Nothing is
	/// added when the world database has no cash entry.
	/// </summary>
	public static void GetSalvage(int quantity)
	{
		if (!RuntimeServices.EqualityOperator(typeof(WorldInventory), null) && WorldInventory.db != (UnityEngine.Object)null &&
		    !RuntimeServices.EqualityOperator(WorldInventory.db.ammo[(int)PLAYERAMMOTYPE.CASH], null))
		{
			PlayerInventory.AddAmmo((int)PLAYERAMMOTYPE.CASH, quantity);
			GameObject val = new GameObject("LOOT: New Salvage Notification");
			NotificationScreen notificationScreen = (NotificationScreen)(object)val.AddComponent(typeof(NotificationScreen));
			notificationScreen.notificationType = NOTIFICATION_TYPE.ACQUIRE;
			notificationScreen.notificationTex = WorldInventory.db.ammo[(int)PLAYERAMMOTYPE.CASH].inventoryIcon;
			notificationScreen.notificationArgument = RuntimeServices.op_Addition("x", quantity.ToString());
		}
	}

	public virtual void Main()
	{
	}
}
