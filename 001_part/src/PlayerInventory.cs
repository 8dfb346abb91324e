using UnityEngine;

[System.Serializable]
public class AmmoList{
  public string ammo;
  public int quantity;
}

//not derived from inventoryScreen because this is specifically for the player's inventory
[System.Serializable]
public class PlayerInventory : MonoBehaviour {

  //save space by making may static so it can be shared across other classes
  [System.NonSerialized]
  public static PlayerInventory db;
  //Metal Pipe [0], Crowbar [1], Recurve Bow [2], Scrap Hatchet [3]
  public int[] meleeWeapons;
  //Industrial Pistol [0], Makeshift Revolver [1], Bolt Action Rifle [2], Industrial Submachine Gun [3]
  public int[] rangedWeapons;
  public int[] headArmor;
  public int[] chestArmor;
  public int[] legsArmor;
  //chalk, matches, bandana, dog tag
  public int[] misc;
  public AmmoList[] ammo;
  public bool debugSetup;

  public virtual void Start(){
    //make it statically accessible
    db = this;
    //setup ammo by name
    AmmoSetup();

    //load player inventory from playerprefs if anything is there to load
    LoadInventory();
  }

  public virtual void DebugSetup(){
    //starting melee weapons
    meleeWeapons = new int[1]; //Metal Pipe
    //starting ranged weapons
    rangedWeapons = new int[0];
    //give starter misc items
    misc = new int[]{0,1,2,3}; //chalk, matches, bandana, dog tag

    //give random ammo
    foreach(AmmoList ui in ammo){
      if(ui != null){
      ui.quantity = Random.Range(100,1000); //give everything ammo
      }
    }
    ammo[12].quantity = -1; //infinite fuel for campfire and hand torch
    ammo[(int)PLAYERAMMOTYPE.CASH].quantity = 10000; //10000 salvage for playing catchup
  }

  public virtual void OnDestroy(){
    Debug.Log("PLAYER INVENTORY: Saving Inventory...");

    if(MainUI.useMelee)
      Engine.SetInt("INV_USE_MELEE", 1);
    else
      Engine.SetInt("INV_USE_MELEE", 0);

    //Save melee weapons
    string meleeSTR = IntArrayToString(meleeWeapons);
    Engine.SetString("INV_MELEE_WEAPONS", meleeSTR);
    //Save ranged weapons
    string rangedSTR = IntArrayToString(rangedWeapons);
    Engine.SetString("INV_RANGED_WEAPONS", rangedSTR);
    //Save head armor
    string headArmorSTR = IntArrayToString(headArmor);
    Engine.SetString("INV_HEAD_ARMOR", headArmorSTR);
    //Save chest armor
    string chestArmorSTR = IntArrayToString(chestArmor);
    Engine.SetString("INV_CHEST_ARMOR", chestArmorSTR);
    //Save legs armor
    string legsArmorSTR = IntArrayToString(legsArmor);
    Engine.SetString("INV_LEGS_ARMOR", legsArmorSTR);
    //Save misc items
    string miscSTR = IntArrayToString(misc);
    Engine.SetString("INV_MISC", miscSTR);

    //Save ammo quantities
    int i = 0;
    string ammo_quantity_str = string.Empty;
    foreach(AmmoList ui in ammo){
      ammo_quantity_str += (ui != null ? ui.quantity : 0);
      //add a delimiter
      if(i+1 < ammo.Length)
        ammo_quantity_str += "|";
      i++;
    }
    Engine.SetString("INV_AMMO", ammo_quantity_str);
  }

  public virtual string IntArrayToString(int[] arr){
    string str = string.Empty;
    int i = 0;
    foreach(int num in arr){
      str += num;
      //add delimiters if this isn't the last number in the array
      if(i+1 < arr.Length)
        str += "|";
      i++;
    }
    return str;
  }

  public virtual int[] StringToIntArray(string str){
    string[] strSplit = str.Split(char.Parse("|"));
    int[] arr = new int[strSplit.Length];
    int i = 0;
    foreach(string num in strSplit){
      arr[i] = UnityScript.Lang.UnityBuiltins.parseInt(num);
      i++;
    }
    return arr;
  }

  //load existing player inventory
  public virtual void LoadInventory(){
    if(Engine.HasKey("INV_USE_MELEE") && Engine.GetInt("INV_USE_MELEE") == 0)
      MainUI.useMelee = false;
    else
      MainUI.useMelee = true;

    //Load melee weapons
    if(Engine.HasKey("INV_MELEE_WEAPONS") && Engine.GetString("INV_MELEE_WEAPONS") != string.Empty)
      meleeWeapons = StringToIntArray(Engine.GetString("INV_MELEE_WEAPONS"));
    //Load ranged weapons
    if(Engine.HasKey("INV_RANGED_WEAPONS") && Engine.GetString("INV_RANGED_WEAPONS") != string.Empty)
      rangedWeapons = StringToIntArray(Engine.GetString("INV_RANGED_WEAPONS"));

    //Load head armor
    if(Engine.HasKey("INV_HEAD_ARMOR") && Engine.GetString("INV_HEAD_ARMOR") != string.Empty)
      headArmor = StringToIntArray(Engine.GetString("INV_HEAD_ARMOR"));
    //Load chest armor
    if(Engine.HasKey("INV_CHEST_ARMOR") && Engine.GetString("INV_CHEST_ARMOR") != string.Empty)
      chestArmor = StringToIntArray(Engine.GetString("INV_CHEST_ARMOR"));
    //Load legs armor
    if(Engine.HasKey("INV_LEGS_ARMOR") && Engine.GetString("INV_LEGS_ARMOR") != string.Empty)
      legsArmor = StringToIntArray(Engine.GetString("INV_LEGS_ARMOR"));

    //defaults to all misc inventory items
    misc = new int[]{0,1,2,3}; //chalk, matches, bandana, dog tag

    //instance selected melee weapon
    if(Engine.HasKey("INV_SELECTED_MELEE_PATH")){
      GameObject mWeapon = Resources.Load(Engine.GetString("INV_SELECTED_MELEE_PATH")) as GameObject;
      if(mWeapon != null)
        Instantiate(mWeapon);
    }
    //instance selected ranged weapon
    if(Engine.HasKey("INV_SELECTED_RANGED_PATH")){
      GameObject rWeapon = Resources.Load(Engine.GetString("INV_SELECTED_RANGED_PATH")) as GameObject;
      if(rWeapon != null)
        Instantiate(rWeapon);
    }
  }

  public virtual void AmmoSetup(){
    //Get starting ammo from worldInventory
    if(typeof(WorldInventory) != null && WorldInventory.db != null && WorldInventory.db.ammo != null && WorldInventory.db.ammo.Length > 0){
      //initialize the ammolist array based on how many ammos the database has
      ammo = new AmmoList[WorldInventory.db.ammo.Length];

      //setup the names of the ammos, the quantities will change later
      int i = 0;
      for(int k = 0; k < ammo.Length; k++){
        if(WorldInventory.db.ammo[i] != null){
        ammo[k] = new AmmoList();
        ammo[k].ammo = WorldInventory.db.ammo[i].name;
        }
        i++;
      }

      //load ammo quantities from playerprefs (which are manually saved now)
      if(Engine.HasKey("INV_AMMO") && Engine.GetString("INV_AMMO") != string.Empty){
        int[] ammoNums = StringToIntArray(Engine.GetString("INV_AMMO"));
        if(ammoNums.Length > 0){
          int j = 0;
          foreach(AmmoList ui in ammo){
            if(ui != null && j < ammo.Length && j < ammoNums.Length)
              ui.quantity = ammoNums[j];
            j++;
          }
        }
      }

      //defaults for the first time playing, infinite fuel
      ammo[12].quantity = -1;
    }
  }

  //get ammqo by string id name
  public static int GetAmmoQuantity(string name){
    if(name != null && name != string.Empty){
      foreach(AmmoList ui in db.ammo){
        if(ui != null && ui.ammo == name){
          return ui.quantity;
        }
      }
    }
    return 0;
  }

  //get ammqo by non-string id
  public static int GetAmmoQuantity(int id){
    if(db != null && db.ammo != null && db.ammo[id] != null)
      return db.ammo[id].quantity;
    else
      return 0;
  }

  //get salvage ammo
  public static int GetSalvageQuantity(){
    if(db != null && db.ammo != null && db.ammo[(int)PLAYERAMMOTYPE.CASH] != null)
      return db.ammo[(int)PLAYERAMMOTYPE.CASH].quantity;
    else
      return 0;
  }

  //gets the proper ammo type for a weapon
  public static int GetAmmoIndex(int weaponID, bool useMelee){
    if(!useMelee && typeof(WorldInventory) != null && WorldInventory.db != null){
      if(WorldInventory.db.rangedWeapons != null && WorldInventory.db.rangedWeapons[weaponID] != null)
        return WorldInventory.db.rangedWeapons[weaponID].requiresAmmoType;
    }
    else if(useMelee == true && typeof(WorldInventory) != null && WorldInventory.db != null){
      if(WorldInventory.db.meleeWeapons != null && WorldInventory.db.meleeWeapons[weaponID] != null)
        return WorldInventory.db.meleeWeapons[weaponID].requiresAmmoType;
    }
    Debug.Log("PlayerInventory ERROR: Couldn't find the ammo index for weapon ID: " + weaponID + " and useMelee: " + useMelee + " - returning 0 by default.");
    return 0;
  }

  //subtract ammo or salvage
  public static void DeductAmmo(int id, int amount){
    if(db.ammo != null && db.ammo[id] != null && db.ammo[id].quantity > 0)
      db.ammo[id].quantity -= amount;
  }

  //set ammo or salvage
  public static void SetAmmo(int id, int amount){
    if(db.ammo != null && db.ammo[id] != null)
      db.ammo[id].quantity = amount;
  }

  //this is required in order to send a vector2 message to the PlayerInventory gameobject
  public virtual void AddAmmo(Vector2 IDAndAmmo){
		AddAmmo((int)IDAndAmmo.x,(int)IDAndAmmo.y);
	}

  //add/subtract ammo or salvage
  public static void AddAmmo(int id, int amount){
    if(db != null && db.ammo != null && db.ammo[id] != null)
      db.ammo[id].quantity += amount;
  }

  public virtual void AddSalvageWithNotification(int salvageAmount){
    AddAmmo((int)PLAYERAMMOTYPE.CASH, salvageAmount);
    if(NotificationUI.comp != null)
      NotificationUI.Add(NOTIFICATION_TYPE.RECEIVEMONEY, null, LocalizeReceiveMoney(salvageAmount.ToString(), "Salvage"));
  }

  public virtual void LoseSalvageWithNotification(int salvageAmount){
    AddAmmo((int)PLAYERAMMOTYPE.CASH, salvageAmount*-1);
    if(NotificationUI.comp != null)
      NotificationUI.Add(NOTIFICATION_TYPE.PAYMONEY, null, LocalizeLoseMoney(salvageAmount.ToString(), "Salvage"));
  }

  public static bool HasMeleeWeapon(int id){
    if(db.meleeWeapons != null){
      foreach(int mID in db.meleeWeapons){
        if(mID == id)
          return true;
      }
    }
    return false;
  }

  public static bool HasRangedWeapon(int id){
    if(db.rangedWeapons != null){
      foreach(int rID in db.rangedWeapons){
        if(rID == id)
          return true;
      }
    }
    return false;
  }

  public static void AddMeleeWeapon(int id){
    if(db.meleeWeapons != null && !HasMeleeWeapon(id)){
      int[] newMelee = new int[db.meleeWeapons.Length + 1];
      for(int i = 0; i < db.meleeWeapons.Length; i++)
        newMelee[i] = db.meleeWeapons[i];
      newMelee[newMelee.Length-1] = id;
      db.meleeWeapons = newMelee;
    }else
      Debug.Log("PLAYER INVENTORY: Couldn't access database or player already has this melee weapon!");
  }

  public static void AddRangedWeapon(int id){
    if(db.rangedWeapons != null && !HasRangedWeapon(id)){
      int[] newRanged = new int[db.rangedWeapons.Length + 1];
      for(int i = 0; i < db.rangedWeapons.Length; i++)
        newRanged[i] = db.rangedWeapons[i];
      newRanged[newRanged.Length-1] = id;
      db.rangedWeapons = newRanged;
    }else
      Debug.Log("PLAYER INVENTORY: Couldn't access database or player already has this ranged weapon!");
  }

  //play money sound if needed and create an on screen notification of the price.
  public virtual string LocalizeReceiveMoney(string currency, string notificationArgument){
    string localizationOutput;
    if(DialogLocalization.language == "English"){ localizationOutput = "You have received: " + "\n" + notificationArgument + " x " + currency; }
    else if(DialogLocalization.language == "Chinese"){ localizationOutput = "您已收到： " + "\n" + notificationArgument + " x " + currency; }
    else if(DialogLocalization.language == "Korean"){ localizationOutput = "당신은받은 : " + "\n" + notificationArgument + " x " + currency; }
    else if(DialogLocalization.language == "Japanese"){ localizationOutput = "あなたが受け取った： " + notificationArgument + " x " +  currency; }
    else if(DialogLocalization.language == "Spanish"){ localizationOutput = "Usted ha recibido: " + "\n" + notificationArgument + " x " +  currency; }
    else if(DialogLocalization.language == "Italian"){ localizationOutput = "Avete ricevuto: " + "\n" + notificationArgument + " x " +  currency; }
    else if(DialogLocalization.language == "German"){ localizationOutput = "Sie erhalten haben: " + "\n" + notificationArgument + " x " +  currency; }
    else if(DialogLocalization.language == "French"){ localizationOutput = "Vous avez recu: " + "\n" + notificationArgument + " x " +  currency; }
    else if(DialogLocalization.language == "Portuguese"){ localizationOutput = "Voce recebeu: " + "\n" + notificationArgument + " x " + currency; }
    else if(DialogLocalization.language == "Russian"){ localizationOutput = "Вы получили: " + "\n" + notificationArgument + " x " + currency; }
    else{
      Debug.Log(gameObject.name + " (PLAYER INVENTORY SCREEN) -> LocalizeRecieveMoney defaulting to English.");
      localizationOutput = "You have received: " + "\n" + notificationArgument + " x " + currency;
    };
    return localizationOutput;
  }

  public virtual string LocalizeLoseMoney(string currency, string notificationArgument){
    string localizationOutput;
    if(DialogLocalization.language == "English"){ localizationOutput = "You have paid: " + "\n" + notificationArgument + " x " + currency; }
		else if(DialogLocalization.language == "Chinese"){ localizationOutput = "您已支付： " + "\n" + notificationArgument + " x " + currency; }
		else if(DialogLocalization.language == "Korean"){ localizationOutput = "당신이 지불 한 : " + "\n" + notificationArgument + " x " + currency; }
    else if(DialogLocalization.language == "Japanese"){ localizationOutput = "あなたが支払いました： " + notificationArgument + " x " +  currency; }
    else if(DialogLocalization.language == "Spanish"){ localizationOutput = "Has pagado: " + "\n" + notificationArgument + " x " +  currency; }
    else if(DialogLocalization.language == "Italian"){ localizationOutput = "Hai pagato: " + "\n" + notificationArgument + " x " +  currency; }
    else if(DialogLocalization.language == "German"){ localizationOutput = "Sie haben bezahlt: " + "\n" + notificationArgument + " x " +  currency; }
    else if(DialogLocalization.language == "French"){ localizationOutput = "Vous avez payé: " + "\n" + notificationArgument + " x " +  currency; }
    else if(DialogLocalization.language == "Portuguese"){ localizationOutput = "Você pagou: " + "\n" + notificationArgument + " x " + currency; }
    else if(DialogLocalization.language == "Russian"){ localizationOutput = "Вы заплатили: " + "\n" + notificationArgument + " x " + currency; }
    else{
      Debug.Log(gameObject.name + " (PLAYER INVENTORY SCREEN) -> LocalizeRecieveMoney defaulting to English.");
      localizationOutput = "You have paid: " + "\n" + notificationArgument + " x " + currency;
    };
    return localizationOutput;
  }

}
