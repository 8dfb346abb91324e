// Ammo ids of PlayerInventory; 16 is salvage, the player's cash.
public enum PLAYERAMMOTYPE { CASH = 16 }
