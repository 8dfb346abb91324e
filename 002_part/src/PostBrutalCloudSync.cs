/*
 * Keeps a player's three local save slots, held as PlayerPrefs keys, in step with per-game cloud
 * categories through the WUData API, by either backing them up or restoring them. Start waits for
 * login and a LocalSaveKeys component, checks the server's game version, reads the server time and
 * the last cloud timestamp, and then SetupAction picks restore or backup from the action setting
 * and the two timestamps. Both paths are chains of asynchronous callbacks: each success handler
 * sends the next request, and a failure ends in a result prefab. Progress is published through
 * static fields, and the shared profile field decides which slot prefix the upload helpers read.
 */
using UnityEngine;
using System.Collections;
using MBS;

/// <summary>
/// Category fields, timestamps, the zone index and the profile prefix are instance state shared
/// across callbacks. Each chain reads and overwrites them step by step, so two chains running at
/// once on one instance would mix their values.
/// </summary>
public class PostBrutalCloudSync : MonoBehaviour
{
    //PUBLIC ENUMERATIONS
    public enum WPCS_Action { Backup, Restore, AutoSync }

    //PUBLIC STATICS
    public static float currentProgress = 0f;
    /// <summary>
    /// These fields carry the progress display state. progressType and currentTask are labels, and
    /// currentProgress counts steps toward maxProgress. Each phase resets both numbers: the connect
    /// phase runs 1 to 3 of 3, restore fetching 1 to 9 of 9 and backup 1 to 4 of 4, while 0 of 0
    /// marks idle or finished.
    /// </summary>
    public static string progressType = string.Empty;
    public static string currentTask = string.Empty;
    public static float maxProgress = 1f;
    /// <summary>
    /// AllCategoriesFetched fills these from the cloud global entry, so a confirmation dialog can
    /// show when and on what the backup was made and the progress it holds.
    /// </summary>
    public static string lastRestoreTimestamp = string.Empty;
    public static string lastRestoreDevice = string.Empty;
    public static string lastRestoreOS = string.Empty;
    public static string lastRestoreHighestLevel = string.Empty;
    public static string lastRestoreHighestAchievements = string.Empty;
    /// <summary>
    /// PrepareDynamicUserData fills these from local PlayerPrefs before any restore deletes local
    /// data, so they can be shown beside the cloud values above.
    /// </summary>
    public static string lastRestoreCurrentHighestLevel = string.Empty;
    public static string lastRestoreCurrentHighestAchievements = string.Empty;

    //PUBLIC
    public float currentGameVersion = 1f;

    /// <summary>
    /// Restore always restores and Backup always backs up. AutoSync restores only when the cloud
    /// timestamp is newer than the locally recorded one; see SetupAction.
    /// </summary>
    [Header("Synchronisation Setup")]
    public WPCS_Action action;
    /// <summary>
    /// Set to true once LocalSaveKeys.comp has been found, either at the start of Start or while it
    /// waits for login.
    /// </summary>
    bool localSaveKeysDetected = false;
    /// <summary>
    /// Key catalogue read by every upload step. Start does not get past its login wait until this
    /// is set, so the later upload and restore code can dereference it.
    /// </summary>
    LocalSaveKeys lsk;
    /// <summary>
    /// Server time in Unix seconds, read in DoTimeStampComparison. It is uploaded as TIMESTAMP and
    /// stored locally after a successful backup.
    /// </summary>
    int currentTimestamp = 0;
    /// <summary>
    /// TIMESTAMP read from the cloud global entry, or -1 when the server returned no entry.
    /// </summary>
    int lastCloudTimestamp = 0;
    /// <summary>
    /// Local copy of the last synced cloud timestamp, read from PlayerPrefs in Start. It is 0 when
    /// this device has never synced.
    /// </summary>
    int lastLocalTimestamp = 0;

    /// <summary>
    /// When this is true and a dialog prefab is set, a valid backup is not applied at once. The
    /// dialog is spawned instead, and DoRestoreYes starts the restore.
    /// </summary>
    [Header("Restore Settings")]
    public bool requireDialogToRestore = false;
    public GameObject restoreConfirmationDialog;

    //CATEGORIES
    cmlData globalData;
    /// <summary>
    /// Each field holds one downloaded entry per cloud category. The restore fetch chain fills them
    /// and DoRestore consumes them. StartCloudRestore nulls them all first, so entries from an
    /// earlier run cannot leak into a new one.
    /// </summary>
    cmlData customizationData;
    cmlData factionData;
    cmlData inventoryData;
    cmlData lootKeysData;
    cmlData dataLogsData;
    cmlData statData;
    cmlData zoneIntroData;
    cmlData zonePristineData;
    cmlData localLoadData;
    cmlData globalAchievementData;

    /// <summary>
    /// Each prefab is instantiated when its outcome is reached and skipped when left unassigned.
    /// Apart from the static progress fields, these prefabs are the only outward signal of how a
    /// sync ended.
    /// </summary>
    [Header("Prefab Results")]
    public GameObject createOnServerConnectionFailed;
    public GameObject createOnBackupSuccess;
    public GameObject createOnBackupFailed;
    public GameObject createOnRestoreSuccess;
    public GameObject createOnRestoreFailed;
    public GameObject createOnRestoreRecovered;
    public GameObject createOnUserDeniesRestore;
    public GameObject createOnRestoreFailedDueToCorruptServerBackup;
    public GameObject createOnUpdateAvailable;

    /// <summary>
    /// Summary values computed by PrepareDynamicUserData and uploaded in the global category. The
    /// per-slot achievement counters are incremented, not assigned, so their totals build on
    /// whatever value they hold when Start runs.
    /// </summary>
    [Header("Dynamic Data")]
    public int maxAchievements;
    public int achievementsEarnedSlot1;
    public int achievementsEarnedSlot2;
    public int achievementsEarnedSlot3;
    public float levelSlot1;
    public float levelSlot2;
    public float levelSlot3;
    public int maxAchievementsEarned;
    public float maxLevel;

    /// <summary>
    /// Slot prefix that the upload helpers prepend to every key. Start may replace it from
    /// SAVE_SLOT, and FixSaveSlot then normalises it. On backup, StartCloudSave and
    /// DoNextSaveSlotOrFinishBackup step it through PROFILE_SLOT_1_, PROFILE_SLOT_2_ and
    /// PROFILE_SLOT_3_.
    /// </summary>
    string profile = "/Profile_Slot_1";
    /// <summary>
    /// Passed as the game id on every WUData request in this class.
    /// </summary>
    int gameID = 238;

    /// <summary>
    /// DoTimeStampComparison parses the response body of this endpoint with int.Parse, so the body
    /// must be a plain integer of Unix seconds.
    /// </summary>
    [Header("Server Setup")]
    public string serverPhpTimeFilepath = "https://time.example/GetTime.php";
    /// <summary>
    /// Number of seconds WaitForLoadDataTimeout waits before it reports a failed restore.
    /// </summary>
    int serverTimeOut = 10;
    /// <summary>
    /// Local-time text of currentTimestamp. It is written as TIMESTAMP_STRING only in the final
    /// backup step.
    /// </summary>
    string timeStampString = string.Empty;

    /// <summary>
    /// When true, the upload helpers also write each field they add to StatusMessage.Message.
    /// </summary>
    public bool debugShowStatusMessages = false;
    [Header("Debug Options")]
    public bool debugPP = true;
    public bool debugVerbose = true;

    /// <summary>
    /// Index into lsk.zones of the zone being uploaded. DataLogsUpdateSuccess resets it to 0 for
    /// each slot, and ZoneDataUpdateSuccess advances it.
    /// </summary>
    int zoneUploadLooper;

    //Editor resetting of static values
    void OnDestroy()
    {
        // Static fields outlive this object, so the progress and restore-info values are reset
        // here. Otherwise a later instance would start out showing a finished run's state.
        progressType = string.Empty;
        currentTask = string.Empty;
        currentProgress = 0f;
        maxProgress = 1f;
        lastRestoreTimestamp = string.Empty;
        lastRestoreDevice = string.Empty;
        lastRestoreOS = string.Empty;
    }

    // Private Functions

    void ClearProgress()
    {
        // Idle state. maxProgress goes to 0 here, the same value Start uses while waiting, whereas
        // OnDestroy sets 1. The failure handlers call this before they spawn their prefab.
        progressType = string.Empty;
        currentTask = string.Empty;
        currentProgress = 0f;
        maxProgress = 0f;
    }

    /// <summary>
    /// Converts Unix seconds to a local DateTime. For example, 0 gives midnight on 1 January 1970
    /// UTC expressed in the device's time zone, and -1 (no cloud backup) gives one second earlier.
    /// The result is used for a log line and for the uploaded timestamp text.
    /// </summary>
    System.DateTime UnixTimeStampToDateTime(double unixTimeStamp)
    {
        // Unix timestamp is seconds past epoch
        System.DateTime dtDateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
        dtDateTime = dtDateTime.AddSeconds(unixTimeStamp).ToLocalTime();
        return dtDateTime;
    }

    /// <summary>
    /// Turns a stored slot name into the key prefix the helpers need. For example,
    /// "/Profile_Slot_2" loses its slash (and any quotes), becomes upper case and gains an
    /// underscore: PROFILE_SLOT_2_. Running it again on the result appends a second underscore.
    /// </summary>
    void FixSaveSlot()
    {
        profile = profile.Replace("/", string.Empty);
        profile = profile.Replace("\"", string.Empty);
        profile = profile.ToUpper();
        profile = profile + "_";
    }

    void Awake()
    {
        // Gives the object a fixed name, whatever prefab or scene name it arrived with.
        gameObject.name = "PB CloudSync";
    }

    /// <summary>
    /// Runs once as a coroutine. After the login wait it only sends the version request; everything
    /// after that happens in callbacks.
    /// </summary>
    IEnumerator Start()
    {
        // The signed-in flag is cleared at every start and set again only at the end of a
        // completed restore or backup. After an interrupted sync it therefore stays unset.
        if (PlayerPrefs.HasKey("LOGGED_IN_WITH_WELLENEX_ACCOUNT"))
        {
            PlayerPrefs.DeleteKey("LOGGED_IN_WITH_WELLENEX_ACCOUNT");
        }

        //Prepare Dynamic User Data
        PrepareDynamicUserData();

        progressType = "Waiting ...";
        currentTask = string.Empty;
        currentProgress = 0f;
        maxProgress = 0f;

        //Set Sync Action
        if (PlayerPrefs.HasKey("SAVE_SLOT"))
        {
            // FixSaveSlot only runs in this branch, so without a SAVE_SLOT key the default value
            // keeps its leading slash. The backup path replaces profile in StartCloudSave anyway.
            profile = PlayerPrefs.GetString("SAVE_SLOT");
            FixSaveSlot();
        }

        Debug.Log("WPCS: Profile: " + profile);

        // A missing key means this device has never finished a sync. The value 0 then makes any
        // existing cloud backup count as newer under AutoSync.
        if (PlayerPrefs.HasKey("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP"))
        {
            lastLocalTimestamp = PlayerPrefs.GetInt("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP");
        }
        else
        {
            lastLocalTimestamp = 0;
        }

        // LocalSaveKeys.comp may not exist yet at this point, so the login loop below checks for
        // it again every frame.
        if (LocalSaveKeys.comp != null)
        {
            localSaveKeysDetected = true;
            lsk = LocalSaveKeys.comp;
        }

        Debug.Log("WPCS: Local Save Keys Detected: " + localSaveKeysDetected);

        //Wait for login
        WULogin login = FindObjectOfType<WULogin>() as WULogin;

        // A missing login object is only logged. The wait below polls the static WULogin.logged_in
        // flag, not this reference.
        if (login == null)
        {
            Debug.Log("WPCS: Login Object Not found");
        }

        Debug.Log("WPCS: Waiting to log in...");

        // Polls once per frame until login is done and LocalSaveKeys.comp exists. If either never
        // happens, the coroutine keeps waiting and no sync starts.
        while (!WULogin.logged_in || lsk == null)
        {
            if (LocalSaveKeys.comp != null)
            {
                localSaveKeysDetected = true;
                lsk = LocalSaveKeys.comp;
            }

            yield return 0;
        }

        // Waits one further second after login before the first server request.
        yield return new WaitForSeconds(1f);

        Debug.Log("WPCS: Logged in!");

        progressType = "Connecting ...";
        currentTask = "Checking Game version";
        // Connect phase, 1 to 3 of 3: version check, then current server time, then previous cloud
        // timestamp.
        currentProgress = 1; maxProgress = 3f;
        //Seek the most recent game version from server
        WUData.FetchField("VERSION", string.Empty, CheckGameVersion, gameID, null);
        yield break;
    }

    /// <summary>
    /// Version gate. An entry field whose name contains VERSION is parsed with the invariant
    /// culture, so "1.2" reads as 1.2 on any locale. A server value above currentGameVersion spawns
    /// the update prefab and ends the sync here. An equal or lower value, an empty reply or no
    /// version field all fall through to the timestamp step.
    /// </summary>
    void CheckGameVersion(CML data)
    {
        if (data != null && data.Count > 0)
        {
            if (debugVerbose) { Debug.Log("Check Game Version Downloaded Successfully!"); }
            currentProgress++;        
            bool isValid = false;

            cmlData entry = data[1];

            if (entry != null && entry.Keys != null && entry.Keys.Length > 0)
            {
                foreach (string field in entry.Keys)
                {
                    if (field != null && field != "id" && field != "category") //If the field is not the standard MBS fields ...
                    {
                        Debug.Log("Key: " + field + " has value: " + entry.String(field));

                        if (field.Contains("VERSION"))
                        {
                            // A value that is not a number makes float.Parse throw, which ends
                            // this callback before the timestamp step starts.
                            float serverVersion = float.Parse(entry.String(field), System.Globalization.CultureInfo.InvariantCulture);

                            Debug.Log("Game Version is: " + serverVersion);
    
                            isValid = true;

                            if(serverVersion > currentGameVersion)
                            {
                                //Update Available
                                if (createOnUpdateAvailable != null)
                                {
                                    Instantiate(createOnUpdateAvailable);
                                }

                                return;
                            }
                        }
                    }
                }
            }
        }

        // Stopping by name first keeps a single timestamp coroutine running if this callback fires
        // again. The string form is used because stopping by name matches only coroutines that
        // were started by name.
        StopCoroutine("DoTimeStampComparison");
        StartCoroutine("DoTimeStampComparison");
        return;
    }

    /// <summary>
    /// Uses the server's clock rather than the device clock for the sync timestamp. It then
    /// requests the global category to learn when the cloud copy was last written.
    /// </summary>
    IEnumerator DoTimeStampComparison()
    {
        progressType = "Connecting ...";
        currentTask = "Fetching Current TS";
        currentProgress = 2; maxProgress = 3f;

        WWW getDate = new WWW(serverPhpTimeFilepath);
        yield return getDate;

        // A transport error aborts before any timestamp exists, so no category is read or changed.
        if (!string.IsNullOrEmpty(getDate.error))
        {
            Debug.Log("WPCS: ERROR GETTING TIMESTAMP - " + getDate.error);
            Debug.Log("WPCS: Could not connect to the server, aborting sync.");
            ServerConnectionFailed();
            yield break;
        }

        progressType = "Connecting ...";
        currentTask = "Fetching Previous TS";
        currentProgress = 3; maxProgress = 3f;
        // The body must be an integer. For example, "1000" parses to 1000, while non-numeric text
        // throws and ends this coroutine with no further request.
        currentTimestamp = int.Parse(getDate.text);
        timeStampString = UnixTimeStampToDateTime(currentTimestamp).ToString();

        Debug.Log("WPCS: Current Timestamp: " + currentTimestamp + " - " + timeStampString);

        // An empty category name addresses the global category, the same one UploadGlobalSettings
        // and DoNextSaveSlotOrFinishBackup write.
        WUData.FetchCategory(string.Empty, GetLastTimeStampSuccess, gameID, GetLastTimeStampFailed);
        yield break;
    }

    /// <summary>
    /// Computes per-slot achievement counts and XP levels from local PlayerPrefs, then the highest
    /// of each across the three slots. An achievement counts when its stored int is below 0;
    /// missing keys read as 0 and are not counted. For example, values -1, 0 and -1 for three
    /// achievements give 2. A slot with no level key keeps its current level value.
    /// </summary>
    void PrepareDynamicUserData()
    {
        if (LocalSaveKeys.comp != null)
        {
            Debug.Log("WPCS: Preparing Dynamic User Data ...");
            //Count Achievements Earned
            if (LocalSaveKeys.comp.numberOfGlobalAchievements > 0)
            {
                for (int i = 0; i < LocalSaveKeys.comp.numberOfGlobalAchievements; i++)
                {
                    // Keys use three-digit indices. For example, i = 7 gives
                    // PROFILE_SLOT_1_GLOBAL_ACHIEVEMENT_007, the same format
                    // UploadGlobalAchievementData builds with the slot prefix.
                    if (PlayerPrefs.GetInt("PROFILE_SLOT_1_GLOBAL_ACHIEVEMENT_" + i.ToString("000"), 0) < 0)
                    {
                        achievementsEarnedSlot1++;
                    }

                    if (PlayerPrefs.GetInt("PROFILE_SLOT_2_GLOBAL_ACHIEVEMENT_" + i.ToString("000"), 0) < 0)
                    {
                        achievementsEarnedSlot2++;
                    }

                    if (PlayerPrefs.GetInt("PROFILE_SLOT_3_GLOBAL_ACHIEVEMENT_" + i.ToString("000"), 0) < 0)
                    {
                        achievementsEarnedSlot3++;
                    }
                }
            }
        }

        // Without the achievements component, maxAchievements keeps its inspector value.
        if(WelleNexAchievements.com != null)
        {
            maxAchievements = WelleNexAchievements.com.achievements.Length;
        }

        if (PlayerPrefs.HasKey("PROFILE_SLOT_1_XP_LEVEL"))
        {
            levelSlot1 = PlayerPrefs.GetFloat("PROFILE_SLOT_1_XP_LEVEL");
        }
        if (PlayerPrefs.HasKey("PROFILE_SLOT_2_XP_LEVEL"))
        {
            levelSlot2 = PlayerPrefs.GetFloat("PROFILE_SLOT_2_XP_LEVEL");
        }
        if (PlayerPrefs.HasKey("PROFILE_SLOT_3_XP_LEVEL"))
        {
            levelSlot3 = PlayerPrefs.GetFloat("PROFILE_SLOT_3_XP_LEVEL");
        }

        // For example, slots with 4, 9 and 0 achievements give 9, and levels 3.5, 0 and 12 give
        // 12. These maxima are uploaded as HIGHEST_ACHIEVEMENTS and HIGHEST_LEVEL.
        maxAchievementsEarned = Mathf.Max(achievementsEarnedSlot1, achievementsEarnedSlot2, achievementsEarnedSlot3);
        maxLevel = Mathf.Max(levelSlot1, levelSlot2, levelSlot3);

        lastRestoreCurrentHighestLevel = maxLevel.ToString();
        lastRestoreCurrentHighestAchievements = maxAchievementsEarned.ToString();

        return;
    }

    /// <summary>
    /// A reply with more than one element counts as an existing backup, and its entry at index 1
    /// supplies TIMESTAMP. Otherwise -1 marks a first backup. Either way, SetupAction decides what
    /// happens next.
    /// </summary>
    void GetLastTimeStampSuccess(CML data)
    {
        ClearProgress();

        if (data != null && data.Count > 1) //Has history ...
        {
            cmlData entry = data[1];
            lastCloudTimestamp = entry.Int("TIMESTAMP");
            SetupAction();
        }
        else //First Backup ...
        {
            Debug.Log("WPCS: First Backup detected.");
            lastCloudTimestamp = -1;
            SetupAction();
        }
    }

    /// <summary>
    /// A failed request for the global category is treated the same as a failed time request.
    /// </summary>
    void GetLastTimeStampFailed(cmlData data)
    {
        Debug.Log("WPCS: Couldn't get the last timestamp!");
        ServerConnectionFailed();
    }

    /// <summary>
    /// Shared end point for connection failures before a sync path is chosen: an error reading the
    /// server time or a failed last-timestamp request.
    /// </summary>
    void ServerConnectionFailed()
    {
        ClearProgress();

        Debug.LogWarning("WPCS: Server Connection Failed!");

        if(createOnServerConnectionFailed != null)
        {
            Instantiate(createOnServerConnectionFailed);
        }
    }

    /// <summary>
    /// For example, AutoSync with local 1000 and cloud 1005 restores, while local 1005 and cloud
    /// 1005 backs up. On a first backup the cloud value is -1, so AutoSync with any local value of
    /// 0 or more backs up. The Restore action ignores both timestamps.
    /// </summary>
    void SetupAction()
    {
        Debug.Log("WPCS: Last Cloud Timestamp: " + lastCloudTimestamp + " - " + UnixTimeStampToDateTime(lastCloudTimestamp));

        if(action == WPCS_Action.Restore || (action == WPCS_Action.AutoSync && lastLocalTimestamp < lastCloudTimestamp))
        {
            Debug.Log("WPCS: <b>RESTORING DATA ...</b>");
            StartCloudRestore();
        }
        else
        {
            Debug.Log("WPCS: <b>BACKING UP DATA ...</b>");
            StartCloudSave();
        }
    }

    /// <summary>
    /// Restore phase one downloads eleven categories one after another; each callback stores its
    /// entry and requests the next. Eight of those callbacks advance progress, taking it from 1 to
    /// the maximum of 9.
    /// </summary>
    void StartCloudRestore()
    {
        Debug.Log("WPCS: Loading data from the web...");

        progressType = "Restoring ...";
        currentTask = "Fetching Categories";
        currentProgress = 1; maxProgress = 9;

        //PB Core Data First
        globalData = null;
        customizationData = null;
        factionData = null;
        inventoryData = null;
        lootKeysData = null;
        dataLogsData = null;
        statData = null;
        zoneIntroData = null;
        zonePristineData = null;
        localLoadData = null;
        globalAchievementData = null;

        //Get The Data
        WUData.FetchCategory(string.Empty, GetGlobalData, gameID, GetCategoryFailed);
    }

    /// <summary>
    /// Shared failure callback for every category request in the restore fetch chain.
    /// </summary>
    void GetCategoryFailed(cmlData data)
    {
        Debug.Log("WPCS: Get Category Failed.");
        RestoreFailed();
    }

    /// <summary>
    /// Every Get...Data callback follows this pattern: a non-null, non-empty reply stores its entry
    /// at index 1 and requests the next category, while a null or empty reply fails the restore.
    /// This first link fetches the global entry, which carries the backup metadata checked later.
    /// </summary>
    void GetGlobalData(CML data)
    {
        if (data != null && data.Count > 0)
        {
            if (debugVerbose) { Debug.Log("Global Data Category Downloaded Successfully!"); }
            currentProgress++;

            //Update Global Data
            globalData = data[1];

            //Request Customization Data
            WUData.FetchCategory("Customization", GetCustomizationData, gameID, GetCategoryFailed);
        }
        else
        {
            RestoreFailed();
        }
    }

    void GetCustomizationData(CML data)
    {
        if (data != null && data.Count > 0)
        {
            if (debugVerbose) { Debug.Log("Customization Category Downloaded Successfully!"); }
            currentProgress++;

            //Update Customization Data
            customizationData = data[1];

            //Request Factions Data
            WUData.FetchCategory("Factions", GetFactionsData, gameID, GetCategoryFailed);
        }
        else
        {
            RestoreFailed();
        }
    }

    /// <summary>
    /// Each entry goes into its own field, so the fetch order does not affect the result. DoRestore
    /// only runs once all of them have arrived.
    /// </summary>
    void GetFactionsData(CML data)
    {
        if (data != null && data.Count > 0)
        {
            if (debugVerbose) { Debug.Log("Factions Category Downloaded Successfully!"); }
            currentProgress++;

            //Update Faction Data
            factionData = data[1];

            //Request Inventory Data
            WUData.FetchCategory("Inventory", GetInventoryData, gameID, GetCategoryFailed);
        }
        else
        {
            RestoreFailed();
        }
    }

    void GetInventoryData(CML data)
    {
        if (data != null && data.Count > 0)
        {
            if (debugVerbose) { Debug.Log("Inventory Category Downloaded Successfully!"); }
            currentProgress++;

            //Update Inventory Data
            inventoryData = data[1];

            //Request Loot Key Data
            WUData.FetchCategory("Loot Keys", GetLootKeyData, gameID, GetCategoryFailed);
        }
        else
        {
            RestoreFailed();
        }
    }

    void GetLootKeyData(CML data)
    {
        if (data != null && data.Count > 0)
        {
            if (debugVerbose) { Debug.Log("Loot Keys Category Downloaded Successfully!"); }
            currentProgress++;

            //Update Loot Keys Data
            lootKeysData = data[1];

            //Request Data Logs Data
            WUData.FetchCategory("Data Logs", GetDataLogsData, gameID, GetCategoryFailed);
        }
        else
        {
            RestoreFailed();
        }
    }

    /// <summary>
    /// This step and the last two links do not advance currentProgress. That is how eight
    /// increments reach the maximum of 9 set in StartCloudRestore.
    /// </summary>
    void GetDataLogsData(CML data)
    {
        if (data != null && data.Count > 0)
        {
            if (debugVerbose) { Debug.Log("Data Logs Category Downloaded Successfully!"); }

            //Update Data Logs Data
            dataLogsData = data[1];

            //Request Stat Data
            WUData.FetchCategory("Statistics", GetStatData, gameID, GetCategoryFailed);
        }
        else
        {
            RestoreFailed();
        }
    }

    void GetStatData(CML data)
    {
        if (data != null && data.Count > 0)
        {
            if (debugVerbose) { Debug.Log("Statistics Category Downloaded Successfully!"); }
            currentProgress++;

            //Update Stat Data
            statData = data[1];

            //Request Zone Intro Data
            WUData.FetchCategory("Zone - INTRO", GetZoneIntroData, gameID, GetCategoryFailed);
        }
        else
        {
            RestoreFailed();
        }
    }

    void GetZoneIntroData(CML data)
    {
        if (data != null && data.Count > 0)
        {
            if (debugVerbose) { Debug.Log("Zone - Into Category Downloaded Successfully!"); }
            currentProgress++;

            //Update Zone Intro Data
            zoneIntroData = data[1];

            //Request Zone Pristine Data
            WUData.FetchCategory("Zone - PRISTINE", GetZonePristineData, gameID, GetCategoryFailed);
        }
        else
        {
            RestoreFailed();
        }
    }

    void GetZonePristineData(CML data)
    {
        if (data != null && data.Count > 0)
        {
            if (debugVerbose) { Debug.Log("Zone - Pristine Category Downloaded Successfully!"); }
            currentProgress++;

            //Update Zone Pristine Data
            zonePristineData = data[1];

            //Request Local Load Data
            WUData.FetchCategory("Local Load Data", GetLocalLoadData, gameID, GetCategoryFailed);
        }
        else
        {
            RestoreFailed();
        }
    }

    void GetLocalLoadData(CML data)
    {
        if (data != null && data.Count > 0)
        {
            if (debugVerbose) { Debug.Log("Local Load Data Category Downloaded Successfully!"); }

            //Update Local Load Data
            localLoadData = data[1];

            //Request Global Achievement Data
            WUData.FetchCategory("Global Achievements", GetGlobalAchievementData, gameID, GetCategoryFailed);
        }
        else
        {
            RestoreFailed();
        }
    }

    /// <summary>
    /// Last link. AllCategoriesFetched runs only after this store, so it sees every category field
    /// set.
    /// </summary>
    void GetGlobalAchievementData(CML data)
    {
        if (data != null && data.Count > 0)
        {
            if (debugVerbose) { Debug.Log("Global Achievements Category Downloaded Successfully!"); }

            //Update Global Achievement Data
            globalAchievementData = data[1];

            //Finished Downloading Everything ...

            AllCategoriesFetched();
        }
        else
        {
            RestoreFailed();
        }
    }

    /// <summary>
    /// Validates the backup before any local data is touched. The global entry must be readable and
    /// must hold BACKUP_SUCCESSFUL as "true" in any letter case. The backup path writes false first
    /// and true only after every slot is uploaded, so a backup cut off midway is refused here and
    /// the local saves stay intact.
    /// </summary>
    void AllCategoriesFetched()
    {
        progressType = "Restoring ...";
        currentTask = "Validating Categories";
        currentProgress = 1; maxProgress = 1;

        Debug.Log("WPCS: All data returned from the server successfully!");

        StopCoroutine("WaitForLoadDataTimeout");

        Debug.Log("WPCS: Checking Backup ...");

        bool backupValid = false;

        if (globalData != null && globalData.Keys != null && globalData.Keys.Length > 0)
        {
            // All metadata fields are copied into the statics in this same pass, before the
            // validity decision. A result prefab can therefore show them even for a refused
            // backup.
            foreach (string field in globalData.Keys)
            {
                if (field != null && field != "id" && field != "category") //If the field is not the standard MBS fields ...
                {
                    Debug.Log("Key: " + field + " has value: " + globalData.String(field));

                    if (field == "BACKUP_SUCCESSFUL" && globalData.String(field).ToLower() == "true")
                    {
                        Debug.Log("WPCS: The last backup was successfully saved, we can continue the restore!");
                        backupValid = true;
                    }

                    if (field == "TIMESTAMP_STRING")
                    {
                        lastRestoreTimestamp = globalData.String(field);
                    }

                    if (field == "BACKUP_DEVICE")
                    {
                        lastRestoreDevice = globalData.String(field);
                    }

                    if (field == "BACKUP_OS")
                    {
                        lastRestoreOS = globalData.String(field);
                    }

                    if (field == "HIGHEST_LEVEL")
                    {
                        lastRestoreHighestLevel = globalData.String(field);
                    }
                    
                    if (field == "HIGHEST_ACHIEVEMENTS")
                    {
                        lastRestoreHighestAchievements = globalData.String(field);
                    }
                }
            }
        }
        else
        {
            Debug.Log("WPCS: Global Data is not readable.");
            RestoreFailed();
            return;
        }

        // A refused backup spawns its own prefab and returns before any deletion.
        if (!backupValid)
        {
            Debug.Log("WPCS: The last backup was not completed successfully.");

            if(createOnRestoreFailedDueToCorruptServerBackup != null)
            {
                Instantiate(createOnRestoreFailedDueToCorruptServerBackup);
            }

            return;
        }

        // Without a dialog prefab this setting has no effect, and the restore starts at once.
        if(requireDialogToRestore && restoreConfirmationDialog != null)
        {
            Instantiate(restoreConfirmationDialog);
        }
        else
        {
            StartCoroutine(DoRestore());
        }
    }

    /// <summary>
    /// Declining leaves local data untouched, because deletion only happens inside DoRestore.
    /// </summary>
    void DoRestoreNo()
    {
        Debug.Log("User Denied The Restore.");
        if(createOnUserDeniesRestore != null)
        {
            Instantiate(createOnUserDeniesRestore);
        }
    }

    void DoRestoreYes()
    {
        Debug.Log("User Accepted The Restore.");
        StartCoroutine(DoRestore());
    }

    void DoBackupNo()
    {
        Debug.Log("User Denied The Backup.");
    }

    /// <summary>
    /// Starts the full backup chain from slot 1; DoBackupNo above only logs.
    /// </summary>
    void DoBackupYes()
    {
        Debug.Log("User Accepted The Backup.");
        StartCloudSave();
    }

    /// <summary>
    /// Replaces all local slot data with the downloaded entries. It first deletes all three slots,
    /// so any field the cloud lacks is gone afterwards. Field names already carry their slot prefix
    /// from upload (profile + key), so each one is written back under exactly that PlayerPrefs
    /// name. The setter chosen must match the type the upload stored.
    /// </summary>
    IEnumerator DoRestore()
    {
        progressType = "Restoring ...";
        currentTask = "Deleting Local Data";
        maxProgress = 3;

        //Clear The Local Data First
        currentProgress = 1;
        // Deletes all three slots, whichever one the player uses, matching the backup that uploads
        // all three.
        DeleteLocalPlayerDirectoryAndPlayerPrefsKeys("/Profile_Slot_1");

        currentProgress = 2;
        DeleteLocalPlayerDirectoryAndPlayerPrefsKeys("/Profile_Slot_2");

        currentProgress = 3;
        DeleteLocalPlayerDirectoryAndPlayerPrefsKeys("/Profile_Slot_3");

        progressType = "Restoring ...";
        currentTask = "Saving Categories";
        currentProgress = 1; maxProgress = 1;

        Debug.Log("WPCS: Saving Player Customization ...");
        //CUSTOMIZATION - Override or Add to PlayerPrefs
        if (customizationData != null && customizationData.Keys != null && customizationData.Keys.Length > 0)
        {
            // Fields whose names contain the listed name, voice-room and face-room markers were
            // uploaded as strings by WP_SaveStringUsingKey, and everything else in this category
            // as floats. For example, a field ending in _NAME is stored with SetString.
            foreach (string field in customizationData.Keys)
            {
                if (field != null && field != "id" && field != "category") //If the field is not the standard MBS fields ...
                {
                    Debug.Log("Key: " + field + " has value: " + customizationData.String(field));

                    //Save As String
                    if (field.Contains("_NAME") || field.Contains("_VOICEROOM_ACTIVE") || field.Contains("_FACEROOM_CUSTOM_ACTOR") || field.Contains("_FACEROOM_CUSTOM_BASE_TEXTURE") || field.Contains("FACEROOM_CUSTOM_BASE_HAIR"))
                    {
                        if (PlayerPrefs.HasKey(field))
                        {
                            // Deleting first clears any value under the same key, including one of
                            // another type, before the typed set.
                            PlayerPrefs.DeleteKey(field);
                        }

                        PlayerPrefs.SetString(field, customizationData.String(field));

                        if(debugPP){  Debug.Log("WPCS: SET STRING: " + field + " with value: " + customizationData.String(field)); }
                    }
                    else //Save As Float
                    {
                        if (PlayerPrefs.HasKey(field))
                        {
                            PlayerPrefs.DeleteKey(field);
                        }

                        PlayerPrefs.SetFloat(field, customizationData.Float(field));

                        if (debugPP) { Debug.Log("WPCS: SET FLOAT: " + field + " with value: " + customizationData.Float(field)); }
                    }
                }
            }
        }

        Debug.Log("WPCS: Saving Player Stats ...");
        //STATS - Override or Add to PlayerPrefs
        if (statData != null && statData.Keys != null && statData.Keys.Length > 0)
        {
            // Only fields containing _SKILLS are strings, matching the single string key in the
            // Statistics upload; the XP values go back as floats.
            foreach (string field in statData.Keys)
            {
                if (field != null && field != "id" && field != "category") //If the field is not the standard MBS fields ...
                {
                    Debug.Log("Key: " + field + " has value: " + statData.String(field));

                    //Save As String
                    if (field.Contains("_SKILLS"))
                    {
                        if (PlayerPrefs.HasKey(field))
                        {
                            PlayerPrefs.DeleteKey(field);
                        }

                        PlayerPrefs.SetString(field, statData.String(field));

                        if (debugPP) { Debug.Log("WPCS: SET STRING: " + field + " with value: " + statData.String(field)); }
                    }
                    else //Save As Float
                    {
                        if (PlayerPrefs.HasKey(field))
                        {
                            PlayerPrefs.DeleteKey(field);
                        }

                        PlayerPrefs.SetFloat(field, statData.Float(field));

                        if (debugPP) { Debug.Log("WPCS: SET FLOAT: " + field + " with value: " + statData.Float(field)); }
                    }                    
                }
            }
        }

        Debug.Log("WPCS: Saving Player Stats ...");
        //INVENTORY - Override or Add to PlayerPrefs
        if (inventoryData != null && inventoryData.Keys != null && inventoryData.Keys.Length > 0)
        {
            // INV_USE_MELEE was uploaded as an int and every other inventory key as a string, so
            // the same split is applied here.
            foreach (string field in inventoryData.Keys)
            {
                if (field != null && field != "id" && field != "category") //If the field is not the standard MBS fields ...
                {
                    Debug.Log("Key: " + field + " has value: " + inventoryData.String(field));

                    if (field.Contains("INV_USE_MELEE")) //Save as int
                    {
                        if (PlayerPrefs.HasKey(field))
                        {
                            PlayerPrefs.DeleteKey(field);
                        }

                        PlayerPrefs.SetInt(field, inventoryData.Int(field));

                        if (debugPP) { Debug.Log("WPCS: SET INT: " + field + " with value: " + inventoryData.Int(field)); }
                    }
                    else //Save As String
                    {
                        if (PlayerPrefs.HasKey(field))
                        {
                            PlayerPrefs.DeleteKey(field);
                        }

                        PlayerPrefs.SetString(field, inventoryData.String(field));

                        if (debugPP) { Debug.Log("WPCS: SET STRING: " + field + " with value: " + inventoryData.String(field)); }
                    }
                }
            }
        }

        Debug.Log("WPCS: Saving Factions ...");
        // The remaining categories each hold a single type, so the shared helpers write them.
        // Factions were uploaded as floats, local load data as strings and the rest as ints. Each
        // yield moves the next write to a later frame.
        SaveDataKeysAsFloat(factionData);
        yield return 0;

        Debug.Log("WPCS: Saving Loot Keys ...");
        SaveDataKeysAsInt(lootKeysData);
        yield return 0;

        Debug.Log("WPCS: Saving Data Logs ...");
        SaveDataKeysAsInt(dataLogsData);
        yield return 0;

        Debug.Log("WPCS: Saving Zone - Intro ...");
        SaveDataKeysAsInt(zoneIntroData);
        yield return 0;

        Debug.Log("WPCS: Saving Zone - Prinstine ...");
        SaveDataKeysAsInt(zonePristineData);
        yield return 0;

        Debug.Log("WPCS: Saving Local Load Data ...");
        SaveDataKeysAsString(localLoadData);
        yield return 0;

        Debug.Log("WPCS: Saving Zone - Prinstine ...");
        SaveDataKeysAsInt(globalAchievementData);
        yield return 0;

        //Cloud Sync Timestamp
        if (PlayerPrefs.HasKey("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP"))
        {
            // For example, a cloud TIMESTAMP of 1005 is stored as 1006. The next AutoSync then
            // compares 1006 < 1005, finds the cloud not newer and backs up instead of restoring
            // again.
            PlayerPrefs.DeleteKey("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP");
        }
        //Save as lastCloudTimestamp + 1 because the server takes a moment to update a category entry, so the timestamp can be off by a second
        PlayerPrefs.SetInt("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP", lastCloudTimestamp + 1);
        PlayerPrefs.Save();
        yield return 0;

        //Clear local WelleNex Restored Information
        if (PlayerPrefs.HasKey("PROFILE_SLOT_1_WELLENEX_RESTORED"))
        {
            // Old restored markers are removed first, so that below only slots present after this
            // restore get one.
            PlayerPrefs.DeleteKey("PROFILE_SLOT_1_WELLENEX_RESTORED");
        }
        if (PlayerPrefs.HasKey("PROFILE_SLOT_2_WELLENEX_RESTORED"))
        {
            PlayerPrefs.DeleteKey("PROFILE_SLOT_2_WELLENEX_RESTORED");
        }
        if (PlayerPrefs.HasKey("PROFILE_SLOT_3_WELLENEX_RESTORED"))
        {
            PlayerPrefs.DeleteKey("PROFILE_SLOT_3_WELLENEX_RESTORED");
        }

        //Force Voice Room to Off
        if (PlayerPrefs.HasKey("PROFILE_SLOT_1_VOICEROOM_ACTIVE"))
        {
            // Only slots that already have the key are forced to "false"; slots without the key
            // stay without it.
            PlayerPrefs.DeleteKey("PROFILE_SLOT_1_VOICEROOM_ACTIVE");
            PlayerPrefs.SetString("PROFILE_SLOT_1_VOICEROOM_ACTIVE", "false");
        }
        if (PlayerPrefs.HasKey("PROFILE_SLOT_2_VOICEROOM_ACTIVE"))
        {
            PlayerPrefs.DeleteKey("PROFILE_SLOT_2_VOICEROOM_ACTIVE");
            PlayerPrefs.SetString("PROFILE_SLOT_2_VOICEROOM_ACTIVE", "false");
        }
        if (PlayerPrefs.HasKey("PROFILE_SLOT_3_VOICEROOM_ACTIVE"))
        {
            PlayerPrefs.DeleteKey("PROFILE_SLOT_3_VOICEROOM_ACTIVE");
            PlayerPrefs.SetString("PROFILE_SLOT_3_VOICEROOM_ACTIVE", "false");
        }

        //Force WelleNex Character to off
        if (PlayerPrefs.HasKey("PROFILE_SLOT_1_FACEROOM_CUSTOM_ACTOR"))
        {
            PlayerPrefs.DeleteKey("PROFILE_SLOT_1_FACEROOM_CUSTOM_ACTOR");
            PlayerPrefs.SetString("PROFILE_SLOT_1_FACEROOM_CUSTOM_ACTOR", "false");
        }
        if (PlayerPrefs.HasKey("PROFILE_SLOT_2_FACEROOM_CUSTOM_ACTOR"))
        {
            PlayerPrefs.DeleteKey("PROFILE_SLOT_2_FACEROOM_CUSTOM_ACTOR");
            PlayerPrefs.SetString("PROFILE_SLOT_2_FACEROOM_CUSTOM_ACTOR", "false");
        }
        if (PlayerPrefs.HasKey("PROFILE_SLOT_3_FACEROOM_CUSTOM_ACTOR"))
        {
            PlayerPrefs.DeleteKey("PROFILE_SLOT_3_FACEROOM_CUSTOM_ACTOR");
            PlayerPrefs.SetString("PROFILE_SLOT_3_FACEROOM_CUSTOM_ACTOR", "false");
        }

        //Mark Loaded Characters as Restored
        if (PlayerPrefs.HasKey("PROFILE_SLOT_1_NAME"))
        {
            // A slot counts as present when it has a name key after the restore.
            PlayerPrefs.SetString("PROFILE_SLOT_1_WELLENEX_RESTORED", "true");
        }
        if (PlayerPrefs.HasKey("PROFILE_SLOT_2_NAME"))
        {
            PlayerPrefs.SetString("PROFILE_SLOT_2_WELLENEX_RESTORED", "true");
        }
        if (PlayerPrefs.HasKey("PROFILE_SLOT_3_NAME"))
        {
            PlayerPrefs.SetString("PROFILE_SLOT_3_WELLENEX_RESTORED", "true");
        }

        //Force Achievment Sync to Run
        PlayerPrefs.SetString("ACHIEVEMENTS_SHOULD_RESYNC", "true");

        //If the Post Brutal character is missing but the stats are there, then still allow it to load
        bool accountRecovered = false;

        //Check Slot 1
        if (!PlayerPrefs.HasKey("PROFILE_SLOT_1_NAME") && PlayerPrefs.HasKey("PROFILE_SLOT_1_SKILLS") && PlayerPrefs.HasKey("PROFILE_SLOT_1_XP_LEVEL"))
        {
            // A slot restored with SKILLS and XP_LEVEL but no NAME gets the placeholder name
            // "Recovered", the restored marker and a load level, so it can still be loaded. Any
            // such slot switches the outcome to the recovered prefab.
            PlayerPrefs.SetString("PROFILE_SLOT_1_NAME", "Recovered");
            PlayerPrefs.SetString("PROFILE_SLOT_1_WELLENEX_RESTORED", "true");
            PlayerPrefs.SetString("PROFILE_SLOT_1_LOADLEVEL", "UCP - Post Brutal");
            accountRecovered = true;
        }

        //Check Slot 2
        if (!PlayerPrefs.HasKey("PROFILE_SLOT_2_NAME") && PlayerPrefs.HasKey("PROFILE_SLOT_2_SKILLS") && PlayerPrefs.HasKey("PROFILE_SLOT_2_XP_LEVEL"))
        {
            PlayerPrefs.SetString("PROFILE_SLOT_2_NAME", "Recovered");
            PlayerPrefs.SetString("PROFILE_SLOT_2_WELLENEX_RESTORED", "true");
            PlayerPrefs.SetString("PROFILE_SLOT_2_LOADLEVEL", "UCP - Post Brutal");
            accountRecovered = true;
        }

        //Check Slot 3
        if (!PlayerPrefs.HasKey("PROFILE_SLOT_3_NAME") && PlayerPrefs.HasKey("PROFILE_SLOT_3_SKILLS") && PlayerPrefs.HasKey("PROFILE_SLOT_3_XP_LEVEL"))
        {
            PlayerPrefs.SetString("PROFILE_SLOT_3_NAME", "Recovered");
            PlayerPrefs.SetString("PROFILE_SLOT_3_WELLENEX_RESTORED", "true");
            PlayerPrefs.SetString("PROFILE_SLOT_3_LOADLEVEL", "UCP - Post Brutal");
            accountRecovered = true;
        }

        progressType = "Restore Complete!";
        currentTask = string.Empty;
        currentProgress = 0f;
        maxProgress = 0f;
        // The signed-in flag is set only after every write above, so an exception earlier in this
        // coroutine leaves it unset.
        PlayerPrefs.SetInt("LOGGED_IN_WITH_WELLENEX_ACCOUNT", 1);
        PlayerPrefs.Save();
        Debug.Log("WPCS: <b>Finished saving data from the web.</b>");

        if (!accountRecovered)
        {
            if (createOnRestoreSuccess != null)
            {
                Instantiate(createOnRestoreSuccess);
            }
        }
        else
        {
            if (createOnRestoreRecovered != null)
            {
                Instantiate(createOnRestoreRecovered);
            }
        }
        
        yield break;
    }

    /// <summary>
    /// Root for the per-slot directories; the slot names passed in already begin with a slash.
    /// </summary>
    public static string LocalDataPath()
    {
        return Application.persistentDataPath + "/";
    }

    /// <summary>
    /// Removes a slot through LocalSaveKeys.comp, then deletes its directory recursively if it
    /// exists. LocalSaveKeys.comp is dereferenced without a check; on this path Start's wait has
    /// already seen it as non-null.
    /// </summary>
    void DeleteLocalPlayerDirectoryAndPlayerPrefsKeys(string slot)
    {
        LocalSaveKeys.comp.DeletePlayerProfile(slot);

        if (System.IO.Directory.Exists(LocalDataPath() + slot))
        {
            System.IO.Directory.Delete(LocalDataPath() + slot, true);
        }
    }

    /// <summary>
    /// Writes each field of one entry to PlayerPrefs as a string under its own name, skipping the
    /// id and category fields. A null or empty entry writes nothing. The float and int versions
    /// below differ only in the getter and setter they use.
    /// </summary>
    void SaveDataKeysAsString(cmlData data)
    {
        if (data != null && data.Keys != null && data.Keys.Length > 0)
        {
            foreach (string field in data.Keys)
            {
                if (field != null && field != "id" && field != "category") //If the field is not the standard MBS fields ...
                {
                    Debug.Log("Key: " + field + " has value: " + data.String(field));

                    if (PlayerPrefs.HasKey(field))
                    {
                        PlayerPrefs.DeleteKey(field);
                    }

                    PlayerPrefs.SetString(field, data.String(field));

                    if (debugPP) { Debug.Log("WPCS: SET STRING: " + field + " with value: " + data.String(field)); }
                }
            }
        }
    }

    void SaveDataKeysAsFloat(cmlData data)
    {
        if (data != null && data.Keys != null && data.Keys.Length > 0)
        {
            foreach (string field in data.Keys)
            {
                if (field != null && field != "id" && field != "category") //If the field is not the standard MBS fields ...
                {
                    Debug.Log("Key: " + field + " has value: " + data.String(field));

                    if (PlayerPrefs.HasKey(field))
                    {
                        PlayerPrefs.DeleteKey(field);
                    }

                    PlayerPrefs.SetFloat(field, data.Float(field));

                    if (debugPP) { Debug.Log("WPCS: SET FLOAT: " + field + " with value: " + data.Float(field)); }
                }
            }
        }
    }

    /// <summary>
    /// Used for loot keys, data logs, both zone categories and global achievements, all of which
    /// the upload side writes with WP_SaveIntUsingKey.
    /// </summary>
    void SaveDataKeysAsInt(cmlData data)
    {
        if (data != null && data.Keys != null && data.Keys.Length > 0)
        {
            foreach (string field in data.Keys)
            {
                if (field != null && field != "id" && field != "category") //If the field is not the standard MBS fields ...
                {
                    Debug.Log("Key: " + field + " has value: " + data.String(field));

                    if (PlayerPrefs.HasKey(field))
                    {
                        PlayerPrefs.DeleteKey(field);
                    }

                    PlayerPrefs.SetInt(field, data.Int(field));

                    if (debugPP) { Debug.Log("WPCS: SET INT: " + field + " with value: " + data.Int(field)); }
                }
            }
        }
    }

    /// <summary>
    /// Waits serverTimeOut seconds (10 by default), then clears progress, stops the coroutine named
    /// LoadFromWeb and reports a failed restore. AllCategoriesFetched stops this coroutine by name
    /// when all categories have arrived.
    /// </summary>
    IEnumerator WaitForLoadDataTimeout()
    {
        yield return new WaitForSeconds(serverTimeOut);
        ClearProgress();
        StopCoroutine("LoadFromWeb");
        Debug.Log("WPCS: Timed out. Some necessary data wasn't returned correctly from the server.");
        RestoreFailed();
        yield break;
    }

    /// <summary>
    /// Shared end point for restore failures: failed or empty category fetches, an unreadable
    /// global entry and the timeout.
    /// </summary>
    void RestoreFailed()
    {
        ClearProgress();
        Debug.LogWarning("WPCS: The Restore Failed.");

        if(createOnRestoreFailed != null)
        {
            Instantiate(createOnRestoreFailed);
        }
    }

    /// <summary>
    /// Logs each field of the entry at index 1 of a reply.
    /// </summary>
    void ShowResults(CML data)
    {
        cmlData entry = data[1];

        foreach (string field in entry.Keys)
        {
            Debug.Log(field + " has value " + entry.String(field));
        }
    }

    /// <summary>
    /// End point for backup failures. CategoryDeleteFailed and DataUpdateFailed both reach it after
    /// clearing progress.
    /// </summary>
    void CloudBackupFailed()
    {
        ClearProgress();
        Debug.LogWarning("The cloud backup failed. Do something at this point.");

        if (createOnBackupFailed != null)
        {
            Instantiate(createOnBackupFailed);
        }
    }

    /// <summary>
    /// Backup phase 1 of 4 removes ten content categories one by one before any upload. Each
    /// success handler requests the next removal, and the last one starts the upload. The global
    /// category is not removed; UploadGlobalSettings writes BACKUP_SUCCESSFUL false into it first.
    /// </summary>
    void StartCloudSave()
    {
        progressType = "Backing Up ...";
        currentTask = "Removing Old Categories";
        currentProgress = 1; maxProgress = 4;

        // Always starts at slot 1, whatever SAVE_SLOT says, because the upload chain walks all
        // three slots in order.
        profile = "PROFILE_SLOT_1_";
        Debug.Log("WPCS: Saving Profile: " + profile + " to the web...");
        WUData.RemoveCategory("Customization", CustomizationCategoryDeletedSuccess, gameID, CategoryDeleteFailed);
    }

    /// <summary>
    /// A removal failure aborts the whole backup, and categories removed before it stay removed.
    /// </summary>
    void CategoryDeleteFailed(cmlData response)
    {
        ClearProgress();
        Debug.LogWarning("A Category could not be deleted!");

        CloudBackupFailed();
    }

    void CustomizationCategoryDeletedSuccess(CML response)
    {
        if(debugVerbose){ Debug.Log("Customization Category Was Deleted Successfully!"); }

        //Remove Next Category
        WUData.RemoveCategory("Statistics", StatisticsCategoryDeletedSuccess, gameID, CategoryDeleteFailed);
    }

    void StatisticsCategoryDeletedSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Statistics Category Was Deleted Successfully!"); }

        //Remove Next Category
        WUData.RemoveCategory("Factions", FactionsCategoryDeletedSuccess, gameID, CategoryDeleteFailed);
    }

    void FactionsCategoryDeletedSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Factions Category Was Deleted Successfully!"); }

        //Remove Next Category
        WUData.RemoveCategory("Inventory", InventoryCategoryDeletedSuccess, gameID, CategoryDeleteFailed);
    }

    void InventoryCategoryDeletedSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Inventory Category Was Deleted Successfully!"); }

        //Remove Next Category
        WUData.RemoveCategory("Loot Keys", LootKeysCategoryDeletedSuccess, gameID, CategoryDeleteFailed);
    }

    void LootKeysCategoryDeletedSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Loot Keys Category Was Deleted Successfully!"); }

        //Remove Next Category
        WUData.RemoveCategory("Data Logs", DataLogsCategoryDeletedSuccess, gameID, CategoryDeleteFailed);
    }

    void DataLogsCategoryDeletedSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Data Logs Category Was Deleted Successfully!"); }

        //Remove Next Category
        WUData.RemoveCategory("Zone - INTRO", ZoneIntroCategoryDeletedSuccess, gameID, CategoryDeleteFailed);
    }

    void ZoneIntroCategoryDeletedSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Zone - INTRO Category Was Deleted Successfully!"); }

        //Remove Next Category
        WUData.RemoveCategory("Zone - PRISTINE", ZonePristineCategoryDeletedSuccess, gameID, CategoryDeleteFailed);
    }

    /// <summary>
    /// Each removal handler here requests the category that follows its own step. This one removes
    /// Local Load Data.
    /// </summary>
    void ZonePristineCategoryDeletedSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Zone - PRISTINE Category Was Deleted Successfully!"); }

        //Remove Next Category
        WUData.RemoveCategory("Local Load Data", GlobalAchievementCategoryDeletedSuccess, gameID, CategoryDeleteFailed);
    }

    /// <summary>
    /// Runs after Local Load Data has been removed and requests removal of Global Achievements, the
    /// last of the ten.
    /// </summary>
    void GlobalAchievementCategoryDeletedSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Zone - PRISTINE Category Was Deleted Successfully!"); }

        //Remove Next Category
        WUData.RemoveCategory("Global Achievements", AllCategoriesDeletedSuccess, gameID, CategoryDeleteFailed);
    }

    /// <summary>
    /// Runs once all ten removals have succeeded. It moves progress to 2 of 4 and starts the slot 1
    /// upload with the global entry.
    /// </summary>
    void AllCategoriesDeletedSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Local Load Data Category Was Deleted Successfully!"); }

        progressType = "Backing Up ...";
        currentTask = "Saving Data From Slot 1";
        currentProgress = 2; maxProgress = 4;

        if (debugVerbose) { Debug.Log("Zone - INTRO Pristine Category Was Deleted Successfully!"); }
        Debug.Log("All categories Deleted Successfully! Uploading Global Settings...");

        UploadGlobalSettings();
    }

    /// <summary>
    /// Shared failure callback for every upload request, including the final completion flag.
    /// </summary>
    void DataUpdateFailed(cmlData response)
    {
        ClearProgress();
        Debug.LogWarning("A Dataset could not be uploaded!");

        CloudBackupFailed();
    }

    /// <summary>
    /// Writes the summary from PrepareDynamicUserData, the server time and device information into
    /// the global category. TIMESTAMP here is what SetupAction reads on the next run.
    /// </summary>
    void UploadGlobalSettings()
    {
        //Set up Global Data
        cmlData globalData = new cmlData();

        //WRITE DATA BLOCK
        globalData.Set("GAME", "Post Brutal"); //Not Used, Just Info
        globalData.Setf("VERSION", currentGameVersion); //Not Used, Just Info
        globalData.Setf("HIGHEST_LEVEL", maxLevel); //Used For Terminal Message On The Title Screen
        globalData.Seti("HIGHEST_ACHIEVEMENTS", maxAchievementsEarned); //Used For Terminal Message On The Title Screen
        globalData.Seti("MAX_ACHIEVEMENTS", maxAchievements); //Used For Terminal Message On The Title Screen
        globalData.Set("TIMESTAMP", currentTimestamp.ToString()); //Server Timestamp
        globalData.Set("BACKUP_SUCCESSFUL", "false"); //Save Was Not Completed Until The Very End So Until Set To True, Treat It As Invalid!
        globalData.Set("BACKUP_DEVICE", SystemInfo.deviceName); //Not Used, Just Info
        globalData.Set("BACKUP_OS", SystemInfo.operatingSystem); //Not Used, Just Info

        WUData.UpdateCategory(string.Empty, globalData, gameID, GlobalDataUpdateSuccess, DataUpdateFailed);
    }

    void GlobalDataUpdateSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Global Data Uploaded Successfully!"); }

        UploadCustomizationData();
    }

    /// <summary>
    /// First step of each slot's upload; it runs three times, once per slot prefix. Each helper
    /// adds a field only when profile + key exists in PlayerPrefs, so a slot with no saved
    /// customization adds nothing.
    /// </summary>
    void UploadCustomizationData()
    {
        Debug.Log("Uploading Customization Data ...");

        //This is the base cmlData object, which uses a dictionary to contain all the data to be appended
        cmlData d = new cmlData();

        //Write string values with the following function:
        d = WP_SaveStringUsingKey(d, "Customization", gameID, lsk.customization.playerName);
        d = WP_SaveStringUsingKey(d, "Customization", gameID, lsk.customization.faceRoomSetupNow);
        d = WP_SaveStringUsingKey(d, "Customization", gameID, lsk.customization.faceRoomCustomActor);
        d = WP_SaveStringUsingKey(d, "Customization", gameID, lsk.customization.faceRoomCustomBaseTexture);
        
        //Write float values with the following function:
        d = WP_SaveFloatUsingKey(d, "Customization", gameID, lsk.customization.faceRoomCustomHeadShape);
        d = WP_SaveFloatUsingKey(d, "Customization", gameID, lsk.customization.faceRoomSkinToneR);
        d = WP_SaveFloatUsingKey(d, "Customization", gameID, lsk.customization.faceRoomSkinToneG);
        d = WP_SaveFloatUsingKey(d, "Customization", gameID, lsk.customization.faceRoomSkinToneB);

        //Write string values with the following function:
        d = WP_SaveStringUsingKey(d, "Customization", gameID, lsk.customization.voiceRoomActive);
        d = WP_SaveStringUsingKey(d, "Customization", gameID, lsk.customization.faceRoomCustomBaseHair);

        //Set the profile data ... In 'category', 'data'
        if (d != null && d.Keys != null && d.Keys.Length > 1)
        {
            // A request is sent only when the object holds more than one key. Otherwise the next
            // step is called directly with null, so an empty slot still moves the chain on. Every
            // later step uses the same rule.
            WUData.UpdateCategory("Customization", d, gameID, CustomizationUpdateSuccess, DataUpdateFailed);
        }
        else
        {
            CustomizationUpdateSuccess(null);
        }
    }

    /// <summary>
    /// Continues the chain after Customization. It builds the Statistics category for the current
    /// slot: three XP floats and the skills string.
    /// </summary>
    void CustomizationUpdateSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Customization Data Uploaded Successfully!"); }

        cmlData d = new cmlData();

        //Write float values with the following function:
        d = WP_SaveFloatUsingKey(d, "Statistics", gameID, lsk.stats.xpCurrent);
        d = WP_SaveFloatUsingKey(d, "Statistics", gameID, lsk.stats.xpMax);
        d = WP_SaveFloatUsingKey(d, "Statistics", gameID, lsk.stats.xpLevel);

        //Write string values with the following function:
        d = WP_SaveStringUsingKey(d, "Statistics", gameID, lsk.stats.skills);

        //Set the profile data ... In 'category', 'data'
        if (d != null && d.Keys != null && d.Keys.Length > 1)
        {
            WUData.UpdateCategory("Statistics", d, gameID, StatisticsUpdateSuccess, DataUpdateFailed);
        }
        else
        {
            StatisticsUpdateSuccess(null);
        }
    }

    /// <summary>
    /// Next comes Factions, sent as floats and restored with SaveDataKeysAsFloat.
    /// </summary>
    void StatisticsUpdateSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Statistics Data Uploaded Successfully!"); }

        cmlData d = new cmlData();

        //Write float values with the following function:
        d = WP_SaveFloatUsingKey(d, "Factions", gameID, lsk.alliances.homelandVillagers);
        d = WP_SaveFloatUsingKey(d, "Factions", gameID, lsk.alliances.homelandWarriors);

        if (d != null && d.Keys != null && d.Keys.Length > 1)
        {
            WUData.UpdateCategory("Factions", d, gameID, FactionsUpdateSuccess, DataUpdateFailed);
        }
        else
        {
            FactionsUpdateSuccess(null);
        }
    }

    /// <summary>
    /// Next comes Inventory. INV_USE_MELEE is sent as an int and every other non-empty key as a
    /// string; DoRestore applies the same split.
    /// </summary>
    void FactionsUpdateSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Factions Data Uploaded Successfully!"); }

        cmlData d = new cmlData();

        if (lsk.inventory != null && lsk.inventory.Length > 0)
        {
            for (int i = 0; i < lsk.inventory.Length; i++)
            {
                if (lsk.inventory[i] == "INV_USE_MELEE")
                {
                    d = WP_SaveIntUsingKey(d, "Inventory", gameID, lsk.inventory[i]);
                }
                else if (lsk.inventory[i] != string.Empty)
                {
                    d = WP_SaveStringUsingKey(d, "Inventory", gameID, lsk.inventory[i]);
                }
            }
        }

        if (d != null && d.Keys != null && d.Keys.Length > 1)
        {
            WUData.UpdateCategory("Inventory", d, gameID, InventoryUpdateSuccess, DataUpdateFailed);
        }
        else
        {
            InventoryUpdateSuccess(null);
        }
    }

    /// <summary>
    /// Next come Loot Keys: every key of every scene, each sent as an int.
    /// </summary>
    void InventoryUpdateSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Inventory Data Uploaded Successfully!"); }

        cmlData d = new cmlData();

        if (lsk.loot.Length > 0)
        {
            foreach (LSK_SceneKeysData scene in lsk.loot)
            {
                if (scene != null && scene.keys != null && scene.keys.Length > 0)
                {
                    for (int i = 0; i < scene.keys.Length; i++)
                    {
                        d = WP_SaveIntUsingKey(d, "Loot Keys", gameID, scene.keys[i]);
                    }
                }
            }
        }

        if (d != null && d.Keys != null && d.Keys.Length > 1)
        {
            WUData.UpdateCategory("Loot Keys", d, gameID, LootKeyUpdateSuccess, DataUpdateFailed);
        }
        else
        {
            LootKeyUpdateSuccess(null);
        }
    }

    /// <summary>
    /// Next come Data Logs: each non-empty key sent as an int.
    /// </summary>
    void LootKeyUpdateSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Loot Keys Data Uploaded Successfully!"); }

        cmlData d = new cmlData();

        //Write int values with the following function:
        if (lsk.dataLogs != null && lsk.dataLogs.Length > 0)
        {
            for (int i = 0; i < lsk.dataLogs.Length; i++)
            {
                if (lsk.dataLogs[i] != string.Empty)
                {
                    d = WP_SaveIntUsingKey(d, "Data Logs", gameID, lsk.dataLogs[i]);
                }
            }
        }

        //Set the profile data ... In 'category', 'data'
        if (d != null && d.Keys != null && d.Keys.Length > 1)
        {
            WUData.UpdateCategory("Data Logs", d, gameID, DataLogsUpdateSuccess, DataUpdateFailed);
        }
        else
        {
            DataLogsUpdateSuccess(null);
        }
    }

    /// <summary>
    /// Resets the zone index so that each slot's zone upload starts from the first zone.
    /// </summary>
    void DataLogsUpdateSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Data Logs Data Uploaded Successfully!"); }

        zoneUploadLooper = 0;
        HandleZones();
    }

    /// <summary>
    /// Uploads one zone per call into the category "Zone - " + zone.name; for example, a zone named
    /// INTRO goes to Zone - INTRO, the name DoRestore fetches. ZoneDataUpdateSuccess advances the
    /// index and calls back here, so zones go up one request at a time. Once the index passes the
    /// last zone, or when there are no zones, the chain moves on to Local Load Data.
    /// </summary>
    void HandleZones()
    {
        if (lsk.zones != null && lsk.zones.Length > 0 && zoneUploadLooper < lsk.zones.Length)
        {
            LSK_Zones zone = lsk.zones[zoneUploadLooper];

            if (zone != null)
            {
                string c = "Zone - " + zone.name;

                //This is the base cmlData object, which uses a dictionary to contain all the data to be appended
                cmlData d = new cmlData();

                //Zone Keys
                if (zone.zoneKeys != null && zone.zoneKeys.Length > 0)
                {
                    for (int i = 0; i < zone.zoneKeys.Length; i++)
                    {
                        if (zone.zoneKeys[i] != string.Empty)
                        {
                            d = WP_SaveIntUsingKey(d, c, gameID, zone.zoneKeys[i]);
                        }
                    }
                }

                //Actor Keys
                if (zone.actorKeys != null && zone.actorKeys.Length > 0)
                {
                    // Actor and mission keys join the zone keys in the same category. All are
                    // ints, and empty key names are skipped.
                    foreach (LSK_Actors actor in zone.actorKeys)
                    {
                        if (actor != null && actor.actorKeys.Length > 0)
                        {
                            foreach (string key in actor.actorKeys)
                            {
                                if (key != string.Empty)
                                {
                                    d = WP_SaveIntUsingKey(d, c, gameID, key);
                                }
                            }
                        }
                    }
                }

                //Mission Keys
                if (zone.threads != null && zone.threads.Length > 0)
                {
                    foreach (LSK_MissionThreads thread in zone.threads)
                    {
                        if (thread != null && thread.missions != null && thread.missions.Length > 0)
                        {
                            foreach (LSK_Missions mission in thread.missions)
                            {
                                if (mission != null)
                                {
                                    // Each mission can add up to nine keys: three difficulty keys,
                                    // three achievement keys and three custom keys.
                                    if (mission.casualDifficulty != string.Empty) { d = WP_SaveIntUsingKey(d, c, gameID, mission.casualDifficulty); }
                                    if (mission.brutalDifficulty != string.Empty) { d = WP_SaveIntUsingKey(d, c, gameID, mission.brutalDifficulty); }
                                    if (mission.postBrutalDifficulty != string.Empty) { d = WP_SaveIntUsingKey(d, c, gameID, mission.postBrutalDifficulty); }

                                    if (mission.achievement1 != string.Empty) { d = WP_SaveIntUsingKey(d, c, gameID, mission.achievement1); }
                                    if (mission.achievement2 != string.Empty) { d = WP_SaveIntUsingKey(d, c, gameID, mission.achievement2); }
                                    if (mission.achievement3 != string.Empty) { d = WP_SaveIntUsingKey(d, c, gameID, mission.achievement3); }

                                    if (mission.custom1 != string.Empty) { d = WP_SaveIntUsingKey(d, c, gameID, mission.custom1); }
                                    if (mission.custom2 != string.Empty) { d = WP_SaveIntUsingKey(d, c, gameID, mission.custom2); }
                                    if (mission.custom3 != string.Empty) { d = WP_SaveIntUsingKey(d, c, gameID, mission.custom3); }
                                }
                            }
                        }
                    }
                }

                    //Set the profile data ... In 'category', 'data'
                    if (d != null && d.Keys != null && d.Keys.Length > 1)
                    {
                        WUData.UpdateCategory(c, d, gameID, ZoneDataUpdateSuccess, DataUpdateFailed);
                    }
                    else
                    {
                        ZoneDataUpdateSuccess(null);
                    }
            }
        }
        else
        {
            UploadLocalLoadData();
        }
    }

    void ZoneDataUpdateSuccess(CML response)
    {
        if (debugVerbose) { Debug.Log("Zone " + zoneUploadLooper + " Data Uploaded Successfully!"); }
        // Advancing before the call back to HandleZones makes the next call upload the following
        // zone, or finish the loop.
        zoneUploadLooper++;
        HandleZones();
    }

    /// <summary>
    /// Sends the two load-level strings for the current slot, for example PROFILE_SLOT_1_LOADLEVEL,
    /// the same key DoRestore sets for a recovered slot.
    /// </summary>
    void UploadLocalLoadData()
    {
        if (debugVerbose) { Debug.Log("All Zones Data Uploaded Successfully!"); }

        //This is the base cmlData object, which uses a dictionary to contain all the data to be appended
        cmlData d = new cmlData();

        //Write string values with the following function:
        d = WP_SaveStringUsingKey(d, "Local Load Data", gameID, "LOADLEVEL");
        d = WP_SaveStringUsingKey(d, "Local Load Data", gameID, "LOADLEVEL_PLAYERSTARTPOSITION");

        //Set the profile data ... In 'category', 'data'
        if (d != null && d.Keys != null && d.Keys.Length > 1)
        {
            WUData.UpdateCategory("Local Load Data", d, gameID, UploadGlobalAchievementData, DataUpdateFailed);
        }
        else
        {
            UploadGlobalAchievementData(null);
        }
    }

    /// <summary>
    /// Sends one int per global achievement index for the current slot. With
    /// numberOfGlobalAchievements at 3, the keys run from the prefix plus GLOBAL_ACHIEVEMENT_000 to
    /// GLOBAL_ACHIEVEMENT_002.
    /// </summary>
    void UploadGlobalAchievementData(CML response)
    {
        if (debugVerbose) { Debug.Log("Local Load Data Uploaded Successfully!"); }

        //This is the base cmlData object, which uses a dictionary to contain all the data to be appended
        cmlData d = new cmlData();

        //Write int values with the following function:
        if (lsk != null && lsk.numberOfGlobalAchievements > 0)
        {
            for(int i = 0; i < lsk.numberOfGlobalAchievements; i ++)
            {
                d = WP_SaveIntUsingKey(d, "Global Achievements", gameID, "GLOBAL_ACHIEVEMENT_" + i.ToString("000"));
            }
        }

        //Set the profile data ... In 'category', 'data'
        if (d != null && d.Keys != null && d.Keys.Length > 1)
        {
            WUData.UpdateCategory("Global Achievements", d, gameID, DoNextSaveSlotOrFinishBackup, DataUpdateFailed);
        }
        else
        {
            DoNextSaveSlotOrFinishBackup(null);
        }
    }

    /// <summary>
    /// Steps the slot prefix from 1 to 2 to 3, restarting the per-slot chain at
    /// UploadCustomizationData each time. After slot 3 it writes the completion flag and timestamp
    /// text to the global category. Any profile value other than the slot 1 and slot 2 prefixes
    /// goes straight to finishing.
    /// </summary>
    void DoNextSaveSlotOrFinishBackup(CML response)
    {
        if (debugVerbose) { Debug.Log("Global Achievement Data Uploaded Successfully!"); }

        if (profile == "PROFILE_SLOT_1_")
        {
            progressType = "Backing Up ...";
            currentTask = "Saving Data From Slot 2";
            currentProgress = 3; maxProgress = 4;

            profile = "PROFILE_SLOT_2_";
            Debug.Log("WPCS: Profile: " + profile);
            //Start Upload
            UploadCustomizationData();
        }
        else if (profile == "PROFILE_SLOT_2_")
        {
            progressType = "Backing Up ...";
            currentTask = "Saving Data From Slot 3";
            currentProgress = 4; maxProgress = 4;

            profile = "PROFILE_SLOT_3_";
            Debug.Log("WPCS: Profile: " + profile);
            //Start Upload
            UploadCustomizationData();
        }
        else
        {
            //Finish Backup
            cmlData globalData = new cmlData();
            globalData.Set("BACKUP_SUCCESSFUL", "true"); //Marked only at the very end so incomplete saves are not considered valid on the next run
            globalData.Set("TIMESTAMP_STRING", timeStampString); //Sets Specifically Here To Ensure It Equates To The Everything Being Saved And Successful!
            WUData.UpdateCategory(string.Empty, globalData, gameID, BackupCompleteSuccess, DataUpdateFailed);
        }
    }

    /// <summary>
    /// Stores the same server time that was uploaded as TIMESTAMP. For example, with 2000 uploaded
    /// and stored, the next AutoSync tests 2000 &lt; 2000, which is false, so it backs up rather
    /// than restoring.
    /// </summary>
    void BackupCompleteSuccess(CML response)
    {
        //Update Nexttime Variable - Now The Same As Local
        if (PlayerPrefs.HasKey("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP"))
        {
            PlayerPrefs.DeleteKey("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP");
        }
        PlayerPrefs.SetInt("POSTBRUTAL_LAST_CLOUDSAVE_TIMESTAMP", currentTimestamp);

        //Set This Player As Being Signed In - So Auto Updates Can Commence From Now On
        PlayerPrefs.SetInt("LOGGED_IN_WITH_WELLENEX_ACCOUNT", 1);

        PlayerPrefs.Save();

        progressType = "Backup Complete!";
        currentTask = string.Empty;
        currentProgress = 0f;
        maxProgress = 0f;
        Debug.Log("WPCS: <b>Cloud Save Completed Successfully!</b>");

        if(createOnBackupSuccess != null)
        { 
            Instantiate(createOnBackupSuccess);
        }  
    }

    // HELPERS
    cmlData WP_SaveStringUsingKey(cmlData data, string category, int gid, string key)
    {
        // Adds the field profile + key to data as a string read from PlayerPrefs; for example, key
        // NAME under slot 2 becomes PROFILE_SLOT_2_NAME. A null data, an empty key or a missing
        // PlayerPrefs key adds nothing. The same object is returned so that calls can be chained.
        if (data != null && key != string.Empty)
        {
            if (PlayerPrefs.HasKey(profile + key))
            {
                string fieldname = profile + key;
                string value = PlayerPrefs.GetString(profile + key);
                data.Set(fieldname, value);

                //If Debugging Mode On
                if (debugShowStatusMessages) { StatusMessage.Message = "Set category: " + category + " field: " + fieldname + " value: " + value + " for GameID: " + gid; }

                //Always Log
                Debug.Log("Set Category: " + category + " field: " + fieldname + " string value: " + value.ToString() + " for GameID: " + gid);
            }
        }

        return data;
    }

    cmlData WP_SaveFloatUsingKey(cmlData data, string category, int gid, string key)
    {
        // Float version of the helper above: same prefixing and skip rules, read with GetFloat and
        // stored with Setf.
        if (data != null && key != string.Empty)
        {
            if (PlayerPrefs.HasKey(profile + key))
            {
                string fieldname = profile + key;
                float value = PlayerPrefs.GetFloat(profile + key);
                data.Setf(fieldname, value);

                //If Debugging Mode On
                if (debugShowStatusMessages) { StatusMessage.Message = "Set category: " + category + " field: " + fieldname + " value: " + value.ToString() + " for GameID: " + gid; }

                //Always Log
                Debug.Log("Set Category: " + category + " field: " + fieldname + " float value: " + value.ToString() + " for GameID: " + gid);
            }
        }

        return data;
    }

    cmlData WP_SaveIntUsingKey(cmlData data, string category, int gid, string key)
    {
        // Int version of the helper above: same prefixing and skip rules, read with GetInt and
        // stored with Seti.
        if (data != null && key != string.Empty)
        {
            if (PlayerPrefs.HasKey(profile + key))
            {
                string fieldname = profile + key;
                int value = PlayerPrefs.GetInt(profile + key);
                data.Seti(fieldname, value);

                //If Debugging Mode On
                if (debugShowStatusMessages) { StatusMessage.Message = "Set category: " + category + " field: " + fieldname + " value: " + value.ToString() + " for GameID: " + gid; }

                //Always Log
                Debug.Log("Set Category: " + category + " field: " + fieldname + " int value: " + value.ToString() + " for GameID: " + gid);
            }
        }

        return data;
    }
}
