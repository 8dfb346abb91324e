/*
 * Sets up this scene from saved progress. At start it removes two actor objects unless their saved
 * outcome equals 2, and recomputes a reward flag that is missing or 0. It then spawns one random
 * mini dialog from each of three arrays and starts two repeating timers: a guard visibility check
 * every second and a sample tally every five seconds. After six seconds it waits until the main
 * dialog has ended and no mini dialog is current, then spawns one random reminder popup. State is
 * shared through Engine's key-value store and named DialogUI tokens.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PBHQ_Setup : MonoBehaviour
{
    [Header("Actors")]
    public GameObject meanJean;
    public GameObject ackerman;
    public Transform walkingGuard;
    
    [Header("Helpers")]
    public bool walkingGuardCanSeePlayer;
    
    [Header("MiniDialogs")]
    public GameObject[] engineerMiniDialogs;
    public GameObject[] drBanksMiniDialogs;
    public GameObject[] quartermaserMiniDialogs;
    
    [Header("Reminder Popups")]
    public GameObject[] reminderPopups;

    public virtual IEnumerator Start()
    {
        // meanJean stays only when the key exists and holds exactly 2; a missing key or any other
        // value destroys it, so the empty branch is the keep case.
        if( Engine.HasKey("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME") && Engine.GetInt("LOOT_004_THE_PRISON_MEANJEAN_OUTCOME") == 2 )
        {

        }
        else
        {
            // The null check covers an unassigned inspector field, so Destroy is never handed
            // null.
            if( meanJean != null )
            {
                Destroy(meanJean);
            }
        }
        
        if( Engine.HasKey("LOOT_004_THE_PRISON_PRISONER_01_OUTCOME") && Engine.GetInt("LOOT_004_THE_PRISON_PRISONER_01_OUTCOME") == 2 )
        {

        }
        else
        {
            if( ackerman != null )
            {
                Destroy(ackerman);
            }
        }
        
        // Values 1 or 2 skip the check, and the check itself writes 1 or 0, so a 0 result is
        // re-evaluated on every later start.
        if( !Engine.HasKey("PRISTINE_MANCO_POSTBRUTAL_REWARD") || Engine.GetInt("PRISTINE_MANCO_POSTBRUTAL_REWARD") == 0 )
        {
            CheckForPostBrutalReward();
        }
        
        RandomizeMiniDialogs();
        
        // InvokeRepeating finds methods by name string, so renaming GuardVision or
        // DrBanksSideMission stops these timers without a compile error.
        InvokeRepeating("GuardVision", 1, 1);
        InvokeRepeating("DrBanksSideMission", 0.1f, 5);
        
        yield return new WaitForSeconds(6);
        
        // Polls once per frame, and both the main dialog and any mini dialog must be finished
        // before a reminder appears.
        while( !DialogUI.ended || MiniDialogUI.com.currentDialog != null )
        {
            yield return null;
        }

        RandomlyPlay( reminderPopups );
    }
    
    public virtual void GuardVision()
    {
        if( DialogUI.ended && walkingGuard != null )
        {
            // The token only updates while no dialog runs, so during a dialog it keeps its last
            // value of 1 or 0.
            walkingGuardCanSeePlayer = Actors.CanDetectPlayer(walkingGuard);
            DialogUI.SetToken("Can see player", (walkingGuardCanSeePlayer == false) ? 0f : 1f);
        }
    }
    
    public virtual void CheckForPostBrutalReward()
    {
        // Needs the flag not already 2 and all fifteen achievement keys (three for each of five
        // zones) to exist; only presence is tested, not the stored values.
        if( Engine.GetInt("PRISTINE_MANCO_POSTBRUTAL_REWARD") != 2 
        && Engine.HasKey("ZONES_PRISTINE_INITIATION_INVESTIGATE_THE_SAFE_ZONE_ACHIEVEMENT1") && Engine.HasKey("ZONES_PRISTINE_INITIATION_INVESTIGATE_THE_SAFE_ZONE_ACHIEVEMENT2") && Engine.HasKey("ZONES_PRISTINE_INITIATION_INVESTIGATE_THE_SAFE_ZONE_ACHIEVEMENT3") 
        && Engine.HasKey("ZONES_PRISTINE_THE_SCAVENGER_SCAVENGER_RUN_ACHIEVEMENT1") && Engine.HasKey("ZONES_PRISTINE_THE_SCAVENGER_SCAVENGER_RUN_ACHIEVEMENT2") && Engine.HasKey("ZONES_PRISTINE_THE_SCAVENGER_SCAVENGER_RUN_ACHIEVEMENT3") 
        && Engine.HasKey("ZONES_PRISTINE_INITIATION_ANSWERING_THE_CALL_ACHIEVEMENT1") && Engine.HasKey("ZONES_PRISTINE_INITIATION_ANSWERING_THE_CALL_ACHIEVEMENT2") && Engine.HasKey("ZONES_PRISTINE_INITIATION_ANSWERING_THE_CALL_ACHIEVEMENT3") 
        && Engine.HasKey("ZONES_PRISTINE_INITIATION_ATTACK_ON_PRISTINE_ACHIEVEMENT1") && Engine.HasKey("ZONES_PRISTINE_INITIATION_ATTACK_ON_PRISTINE_ACHIEVEMENT2") && Engine.HasKey("ZONES_PRISTINE_INITIATION_ATTACK_ON_PRISTINE_ACHIEVEMENT3") 
        && Engine.HasKey("ZONES_PRISTINE_MANCO_THE_PRISON_ACHIEVEMENT1") && Engine.HasKey("ZONES_PRISTINE_MANCO_THE_PRISON_ACHIEVEMENT2") && Engine.HasKey("ZONES_PRISTINE_MANCO_THE_PRISON_ACHIEVEMENT3") )
        {
            Engine.SetInt("PRISTINE_MANCO_POSTBRUTAL_REWARD", 1);
        }
        else
        {
            // Writing 0 rather than leaving the key unset means the Start check treats it as not
            // yet earned next time.
            Engine.SetInt("PRISTINE_MANCO_POSTBRUTAL_REWARD", 0);
        }
    }

    public virtual void RandomizeMiniDialogs()
    {
        RandomlyPlay( engineerMiniDialogs );
        RandomlyPlay( drBanksMiniDialogs );
        RandomlyPlay( quartermaserMiniDialogs );
    }
    
    public virtual void RandomlyPlay(GameObject[] gos)
    {
        if( gos != null && gos.Length > 0 )
        {
            // The integer Random.Range excludes its maximum, so a length of 3 yields 0, 1 or 2,
            // and the clamp never changes it.
            int index = Random.Range(0, gos.Length);
            index = Mathf.Clamp(index, 0, gos.Length - 1);
            GameObject go = gos[index];
            
            // A null slot spawns nothing, so for example one null in four entries gives a
            // one-in-four chance of no object.
            if( go != null )
            {
                Instantiate(go);
            }
        }
    }
    
    /// <summary>
    /// Each location total is the plain sum of five stored integers, written back to Engine and
    /// shown against a fixed 5; with a 5-second timer the text can lag by up to five seconds.
    /// </summary>
    public virtual void DrBanksSideMission()
    {
        // Calculate A Samples
        int numOfA = 0;
        numOfA += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_A1");
        numOfA += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_A2");
        numOfA += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_A3");
        numOfA += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_A4");
        numOfA += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_A5");
        Engine.SetInt("PRISTINE_DRBANKS_BIOSAMPLES_A", numOfA);
        DialogUI.SetToken("Location A Samples", "PRISTINE: " + numOfA.ToString() + " / 5");
        
        // Calculate B Samples
        int numOfB = 0;
        numOfB += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_B1");
        numOfB += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_B2");
        numOfB += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_B3");
        numOfB += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_B4");
        numOfB += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_B5");
        Engine.SetInt("PRISTINE_DRBANKS_BIOSAMPLES_B", numOfB);
        DialogUI.SetToken("Location B Samples", "PATROL - No Mans Land: " + numOfB.ToString() + " / 5");
        
        // Calculate C Samples
        int numOfC = 0;
        numOfC += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_C1");
        numOfC += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_C2");
        numOfC += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_C3");
        numOfC += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_C4");
        numOfC += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_C5");
        Engine.SetInt("PRISTINE_DRBANKS_BIOSAMPLES_C", numOfC);
        DialogUI.SetToken("Location C Samples", "PATROL - Safe Zone Outskirts: " + numOfC.ToString() + " / 5");
        
        // Calculate D Samples
        int numOfD = 0;
        numOfD += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_D1");
        numOfD += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_D2");
        numOfD += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_D3");
        numOfD += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_D4");
        numOfD += Engine.GetInt("PRISTINE_DRBANKS_BIOSAMPLE_D5");
        Engine.SetInt("PRISTINE_DRBANKS_BIOSAMPLES_D", numOfD);
        DialogUI.SetToken("Location D Samples", "PATROL - Industrial Complex: " + numOfD.ToString() + " / 5");
    }
}
