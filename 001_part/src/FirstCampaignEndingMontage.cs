using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class FirstCampaignEndingMontage : MonoBehaviour
{
	public static  FirstCampaignEndingMontage com;
	
	// Black GUI Background
	[Header("Black GUI Background")]
	public int 		guiDepth;
	[Range(0, 1)]
	public float 	opacity;
	public Texture2D black;
	
	// The Box - Dialog
	[Header("The Box Dialog")]
	public GameObject savedCivilian01;
	public GameObject letCivilianDie01;
	public GameObject killedCivilian01;
	public GameObject savedCivilianAndStoleSerum01;
	public GameObject letCivilianDieAndStoleSerum01;
	
	// Pristine - Dialog
	[Header("Did we believe the old man In Answer The Call?")]
	public GameObject believedOldManNoDataLog02B;
	public GameObject believedOldManFoundDataLog02B;
	public GameObject didntBelieveOldManNoDataLog02B;
	public GameObject didntBelieveOldManFoundDataLog02B;
	public GameObject believedOldManNoDataLogKilledOldMan02B;
	public GameObject believedOldManFoundDataLogKilledOldMan02B;
	public GameObject didntBelieveOldManDidntFindDataLogKilledOldMan02B;
	public GameObject didntBelieveOldManFoundDataLogKilledOldMan02B;
	
	// Industrial Complex - Dialog
	[Header("Was Ackerman Saved?")]
	public GameObject ackermanSaved03;
	public GameObject ackermanKilledByTurrets03;
	public GameObject ackermanNeverFound03;
	
	// Prison Ground Floor - Dialog
	[Header("Was Mean Jean Saved?")]
	public GameObject meanJeanSaved04;
	public GameObject meanJeanKilledByTurrets04;
	public GameObject meanJeanNeverFound04;
	
	// Prison Courtyard - Dialog
	[Header("Was the Medic Killed?")]
	public GameObject medicKilled05;
	public GameObject medicNotKilled05;
	
	// Prison EXIT - Dialog
	[Header("Was Deiterson Saved?")]
	public GameObject deitersonSaved06;
	public GameObject deitersonKilled06;
	
	// Dynamic Scene Loading
	[Header("Dynamic Scene Loading")]
	public string loadScene01;
	public string loadScene02;
	public string loadScene03;
	public string loadScene04;
	public string loadScene05;
	
	
	public FirstCampaignEndingMontage()
	{
		// Black GUI Background
		guiDepth 			= 1;
		opacity 			= 1.0f;
		
		// Dynamic Scene Loading
		loadScene01 		= "Ending Scenes/01/Scene - TheBox - Combined";
		loadScene02 		= "Ending Scenes/02/Scene - Pristine - Combined";
		loadScene03 		= "Ending Scenes/03/Scene - Industrial Complex";
		loadScene04 		= "Ending Scenes/04/Scene - Prison Ground Floor";
		loadScene05			= "Ending Scenes/05/Scene - Prison Courtyard";
	}
	
	public virtual void  Awake()
{
		com = this;
	}
	
	public virtual void Start()
{
		if (DialogUI.dui!=null)
		{
			if (Engine.HasKey("NAME"))
				DialogUI.dui.tokens[0].value = Engine.GetString("NAME");
			
			DialogUI.dui.options.ignoreAllDialogDuration = true;
		}
	}
	
	// ====================
	// GUI: Black Background at Start (and fades out)
	// ====================
	public virtual void OnGUI()
{
		GUI.depth 		= guiDepth;
		float alpha 		= opacity;
		Color guicolor 	= GUI.color;
		guicolor.a 		= alpha;
		GUI.color 		= guicolor;
        GUI.DrawTexture(new Rect(-2, -2, Screen.width*2, Screen.height*2), black);
	}
	
	// ====================
	// LOAD SCENE - TheBox - saved survivor
	// ====================
	public virtual void TheBox()
{
		var p1sc = "saved";
		
		// Keys
		var p1 = "ZONES_INTRO_RAIDER_DROPZONE_SURVIVOR_" + p1sc.ToUpper();
		var p3 = "ZONES_INTRO_RAIDER_DROPZONE_SURVIVOR_DEAD";
		var p4 = "ZONES_INTRO_RAIDER_DROPZONE_SERUM_STOLEN";
		
		// Find if Keys exist
		var k01 = Engine.HasKey(p1);
		var k03 = Engine.HasKey(p3);
		var k04 = Engine.HasKey(p4);
		var boolTrue = true;
		
	if(k01==boolTrue && k04==false)
	{
		Instantiate(savedCivilian01);
	}
	else if(k01==false && k04!=true)
	{
		Instantiate(letCivilianDie01);
	}
	else if(k03==boolTrue)
	{
		Instantiate(killedCivilian01);
	}
	else if(k01==boolTrue && k04==boolTrue)
	{
		Instantiate(savedCivilianAndStoleSerum01);
	}
	else
	{
		Instantiate(letCivilianDieAndStoleSerum01);
	}	
	}
	
	// ====================
	// LOAD SCENE - Pristine - did we believe the old man in "Answering The Call"
	// ====================
	public virtual void DidWeBelieveTheOldMan()
{
		var p1 = "LOOT_002_ANSWERING_THE_CALL_HOSTAGE_BELIEVED";
		var p2 = "DATALOG_ATC_01";
		var p3 = "LOOT_002_ANSWERING_THE_CALL_HOSTAGE_DEAD";
		
		// Find if Keys exist
		var k01 = Engine.HasKey(p1);
		var k02 = Engine.HasKey(p2);
		var k03 = Engine.HasKey(p3);
		var boolTrue = true;
		
	if(k01==boolTrue && k02!=true && k03!=boolTrue)
	{
		Instantiate(believedOldManNoDataLog02B);
	}
	else if(k01==boolTrue && k02==boolTrue && k03!=boolTrue)
	{
		Instantiate(believedOldManFoundDataLog02B);
	}
	else if(k01!=boolTrue && k02!=true && k03!=boolTrue)
	{
		Instantiate(didntBelieveOldManNoDataLog02B);
	}
	else if(k01!=boolTrue && k02==boolTrue && k03!=boolTrue)
	{
		Instantiate(didntBelieveOldManFoundDataLog02B);
	}
	else if(k01==boolTrue && k02!=boolTrue && k03==boolTrue)
	{
		Instantiate(believedOldManNoDataLogKilledOldMan02B);
	}
	else if(k01==boolTrue && k02==boolTrue && k03==boolTrue)
	{
		Instantiate(believedOldManFoundDataLogKilledOldMan02B);
	}
	else if(k01!=boolTrue && k02!=boolTrue && k03==boolTrue)
	{
		Instantiate(didntBelieveOldManDidntFindDataLogKilledOldMan02B);
	}
	else
	{
		Instantiate(didntBelieveOldManFoundDataLogKilledOldMan02B);
	}
	}
	
	// ====================
	// LOAD SCENE - Industrial Complex - was Ackerman saved?
	// ====================
	public virtual void WasAckermanSaved()
{
		var p1 = "LOOT_004_THE_PRISON_PRISONER_01_OUTCOME";
		
		// Find if Keys exist
		var k01 = Engine.HasKey(p1);
		var boolTrue = true;
		
	if(k01==boolTrue && Engine.GetInt(p1)==2)
	{
		Instantiate(ackermanSaved03);
	}
	else if(k01==boolTrue && Engine.GetInt(p1)==1)
	{
		Instantiate(ackermanKilledByTurrets03);
	}
	else
	{
		Instantiate(ackermanNeverFound03);
	}
	}
	
	// ====================
	// LOAD SCENE - Prison Ground Floor - was Mean Jean saved?
	// ====================
	public virtual void WasMeanJeanSaved()
{
		var p1 = "LOOT_004_THE_PRISON_MEANJEAN_OUTCOME";
		
		// Find if Keys exist
		var k01 = Engine.HasKey(p1);
		var boolTrue = true;
		
	if(k01==boolTrue && Engine.GetInt(p1)==2)
	{
		Instantiate(meanJeanSaved04);
	}
	else if(k01==boolTrue && Engine.GetInt(p1)==1)
	{
		Instantiate(meanJeanKilledByTurrets04);
	}
	else
	{
		Instantiate(meanJeanNeverFound04);
	}
	}
	
	// ====================
	// LOAD SCENE - Prison Courtyard - is the Medic killed?
	// ====================
	public virtual void WasMedicKilled()
{
		var p1 = "LOOT_004_THE_PRISON_MEDIC_KILLED";
		
		// Find if Keys exist
		var k01 = Engine.HasKey(p1);
		var boolTrue = true;
		
	if(k01==boolTrue)
	{
		Instantiate(medicKilled05);
	}
	else
	{
		Instantiate(medicNotKilled05);
	}
	}
	
	// ====================
	// LOAD SCENE - Prison EXIT - is Deiterson killed?
	// ====================
	public virtual void WasDeitersonSaved()
{
		var p1 = "LOOT_004_THE_PRISON_DEITERSON_OUTCOME";
		
		// Find if Keys exist
		var k01 = Engine.HasKey(p1);
		var boolTrue = true;
		
	if(k01==boolTrue && Engine.GetInt(p1)==1)
	{
		Instantiate(deitersonSaved06);
	}
	else
	{
		Instantiate(deitersonKilled06);
	}
	}
	
	// ========================================================
	// Secondary Ending Cutscene - End It / Wait for Dialog to Finish and Load Scene / Ending
	// ========================================================
	public virtual void EndCutscene()
{
		// We need this in order to call the Coroutine outside of the Start function with a Yield Statement
		StopCoroutine("EndCutsceneCR");
		StartCoroutine("EndCutsceneCR");

	}
	
	// ========================================================
	// Coroutine: End the Ending, so the game can Load HQ
	// ========================================================
	public virtual IEnumerator EndCutsceneCR()
{
		// Fade out all Audio Sources
		AudioSource[] audioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		
		if(audioSources!=null && audioSources.Length>0)
		{
			float fadeVolume = 1;
			
			while(fadeVolume>0.01f)
			{
				fadeVolume -= Time.deltaTime;
				
				foreach(var source in audioSources)
				{
					if(source!=null && source.volume>fadeVolume)
						source.volume = fadeVolume;
				}
				
				yield return null;
			}
		}
		
		while(!DialogUI.ended)
		{
			yield return null;
		}
		
		// LoadLevel
		Engine.LoadLevel("CreditsToHQ");
		yield return new WaitForSeconds(1.0f);
		
		if(GameObject.Find("Engine - EndingMontage") != null)
			Destroy(GameObject.Find("Engine - EndingMontage"));
	}
	
	// ========================================================
	// LOAD LEVEL
	// ========================================================
	public virtual void LoadLevel( string levelName)
{
		// We need this in order to call the Coroutine outside of the Start function with a Yield Statement
		StopCoroutine("LoadLevelCR");
		StartCoroutine("LoadLevelCR", levelName);
	}	
	
	// ========================================================
	// COROUTINE - LOAD LEVEL
	// ========================================================
	public virtual IEnumerator LoadLevelCR( string levelName)
{
		// Wait for the Current Dialog to have Ended
		while(!DialogUI.ended)
		{
			yield return null;
		}
		
		// Check for the LOADLEVEL player preference and then reassign it.
		if(PlayerPrefs.HasKey("LOADLEVEL"))
			PlayerPrefs.DeleteKey("LOADLEVEL");

		PlayerPrefs.SetString("LOADLEVEL", levelName);
		
		if(levelName!="ChooseProfile" && levelName!="FaceRoom" && levelName!="VoiceRoom" &&
		   levelName!="BlackToLevel" && levelName!="InitializePlugins" && levelName!="WelleNexLogin" &&
		   levelName!="EndingMontage2" && levelName!="EndingMontage3" && levelName!="EndingMontage4" &&
		   levelName!="EndingMontage5" && levelName!="EndingMontage6")
		{
			Engine.SetString("LOADLEVEL", levelName);
			Engine.SetString("LOADLEVEL_PLAYERSTARTPOSITION", string.Empty);
		}
	
		Debug.Log("FIRST CAMPAIGN ENDING MONTAGE: Preparing to load level: " + levelName);
		
		// -------------------
		// INITIATING LOADING SCREEN
		// -------------------
		GameObject loader = Resources.Load("Loading/InitiateLoadingScreenWithoutAudioFadeOut") as GameObject;
		
		if(loader != null)
		{
			Instantiate(loader);
		}
		else
		{
			Debug.Log("FIRST CAMPAIGN ENDING MONTAGE: Couldn't find the Loader GameObject!");
		}
	}
	
	// ========================================================
	// Stream Scene (Load Dynamic Ending Scenes)
	// ========================================================
	public virtual void StreamScene( int scene)
{
		if (GameObject.Find("Scene") != null)
			Destroy(GameObject.Find("Scene"));
		
		// Unload Assets
		Resources.UnloadUnusedAssets();
		
		var checkScene = String.Empty;
		
		// Check Scene
		//------------
		if(scene==1)
		{
			checkScene	= loadScene01;
		}
		else if(scene==2)
		{
			checkScene	= loadScene02;
		}
		else if(scene==3)
		{
			checkScene	= loadScene03;
		}
		else if(scene==4)
		{
			checkScene	= loadScene04;
		}
		else	// scene==5
		{
			checkScene	= loadScene05;
		}
		
		// Setup Level
		//------------
		GameObject getScene = Resources.Load(checkScene) as GameObject;
		
		if(getScene != null)
		{
			if (GameObject.Find("Scene") != null)
				Destroy(GameObject.Find("Scene"));
			
			Instantiate(getScene);
		}
	}
	

	public virtual void  Main()
{
	}
}
