using UnityEngine;
using System.Collections;

[System.Serializable]
public class AlarmSystem : MonoBehaviour
{
	// Usability
	//----------
	static public AlarmSystem com;
	
	// Alarm
	//------
	[Header("Alarm")]
	public bool on;

	// Flares (In Scene or Prefab added)
	//----------------------------------
	[Header("Flares")]
	public LensFlare[] alarmFlares;
	public float lensFlareStrength = 2.5f;
	
	// Disable Alarm Countdown
	//--------------------------
	[Header("Alarm Countdown")]
	public bool useDisableAlarmCountdown = true;
	public float disableAlarmCountdown = 60;
	public float countdown;
	public string countdownLabel = string.Empty;

	// Player Interaction
	//-------------------
	[Header("Player Interaction")]
	public bool allowPlayerToUseAlarms = true;
	public string allowPlayerToUseAlarmKey = "AllowPlayerToUseAlarms";
	public string allowPlayerToUseAlarmIfKeyExists = "PlayerFoundAlarmKey";
	public bool deletePlayerAlarmKeysAtStart = true;

	// Events
	//-------
	[Header("Events")]
	public GameObject[] createTheseObjectsWhenAlarmIsEnabled = new GameObject[0];
	public GameObject[] alsoCreateTheseObjectsWhenPlayerEnablesAlarm = new GameObject[0];
	public GameObject[] createTheseObjectsWhenAlarmIsDisabled = new GameObject[0];
	public GameObject[] alsoCreateTheseObjectsWhenPlayerDisablesAlarm;
	public GameObject[] createTheseObjectsWhenAlarmCountdownFinishes = new GameObject[0];
	
	// Returns the nearest Alarm
	//--------------------------
	private float theDistance;
	private float closestDistance = 100000; // I need a distance to start processing the closest target
	private Transform closestTarget;

	public virtual void  Awake()
{
		com = this;
		
		// Disable All Lens Flares
		//------------------------
		if(alarmFlares!=null && alarmFlares.Length>0)
		{	
			foreach(var t in alarmFlares)
			{
				if(t!=null)
					t.gameObject.SetActive(false);
			}
		}
		
		// Start Coroutine - Wait a few frames then turn the flares on again
		//------------------	
		StartCoroutine("ActivateLensFlareGameObjects");
}

	// Wait a few frames then turn the flares on again
	//------------------	
	public virtual IEnumerator ActivateLensFlareGameObjects()
{
		yield return new WaitForSeconds(1);
		
		if(alarmFlares!=null && alarmFlares.Length>0)
		{	
			foreach(var t in alarmFlares)
			{
				if(t!=null)
					t.gameObject.SetActive(true);
			}
		}
}
	
	
public virtual void Start()
{
		// Player Interaction
		//-------------------
		const bool bTrue = true;
		
		// Delete any keys
		if(deletePlayerAlarmKeysAtStart==bTrue)
		{
			if(allowPlayerToUseAlarmKey!=string.Empty && Engine.HasKey(allowPlayerToUseAlarmKey)==bTrue)
				Engine.DeleteKey(allowPlayerToUseAlarmKey);
		
			if(allowPlayerToUseAlarmIfKeyExists!=string.Empty && Engine.HasKey(allowPlayerToUseAlarmIfKeyExists)==bTrue)
				Engine.DeleteKey(allowPlayerToUseAlarmIfKeyExists);
		}
		
		if(allowPlayerToUseAlarms==bTrue && allowPlayerToUseAlarmKey!=string.Empty)
		{
			Engine.SetInt(allowPlayerToUseAlarmKey, 1);
		}
		else if(allowPlayerToUseAlarms!=true && allowPlayerToUseAlarmKey!=string.Empty)
		{
			Engine.SetInt(allowPlayerToUseAlarmKey, 0);
		}
}

	public virtual void  FixedUpdate()
{		
		// Bounces Lens Flare - Effect 1
		//------------------------------
		const bool bTrue = true;
		
		if(alarmFlares!=null && alarmFlares.Length>0)
		{	
			foreach(var t in alarmFlares)
			{
				if(t!=null)
				{
					if(on==bTrue)
					{
						t.enabled = true;
						t.brightness = Mathf.PingPong(Time.time, lensFlareStrength-1)+1;
					}
					else
					{
						t.enabled = false;
					}
				}
			}
		}
}
	
	
	//---------
	// Toggle Alarm - Turn it On/Off
	//---------
	public virtual void SetAlarmOn()
	{
		SetAlarm(true);	
	}	
	
	public virtual void SetAlarmOff()
	{
		SetAlarm(false);
	}	

	public virtual void SetAlarm(bool value)
{
		const bool bTrue = true;
		
		on = value;
		
		// On
		//-----
		if(audio!=null)
		{	
			if(on==bTrue)
			{
				StopCoroutine("AudioFadeOut");
				StopCoroutine("AudioFadeIn");
				StartCoroutine("AudioFadeIn");
			}
			else
			{
				StopCoroutine("AudioFadeOut");
				StopCoroutine("AudioFadeIn");
				StartCoroutine("AudioFadeOut");
			}
		}
		
		
		// Alarm Countdown
		//----------------
		if(on!=true && useDisableAlarmCountdown==bTrue)
		{
			StopCoroutine("AlarmCountdown");
			// There is no need to start the countdown when the alarm turns off
			countdown = 0;
			countdownLabel = string.Empty;
		}
			
		if(on==bTrue && useDisableAlarmCountdown==bTrue && disableAlarmCountdown>0)
		{
			StopCoroutine("AlarmCountdown");
			StartCoroutine("AlarmCountdown");
		}
		
		CreateObjects(on==bTrue ? createTheseObjectsWhenAlarmIsEnabled : createTheseObjectsWhenAlarmIsDisabled);
}

	
	// Player Interaction
	// NOTE: Turn on/off alarms - Creates additional objects (Activate This Alarm / Do you really want to disable this alarm spheres)
	//-------------------
	public virtual void PlayerSetAlarm(bool value)
{
		const bool bTrue = true;
		
		on = value;
		
		// On/Off
		//-------
		if(audio!=null)
		{	
			if(on==bTrue)
			{
				StopCoroutine("AudioFadeOut");
				StopCoroutine("AudioFadeIn");
				StartCoroutine("AudioFadeIn");
			}
			else
			{
				StopCoroutine("AudioFadeOut");
				StopCoroutine("AudioFadeIn");
				StartCoroutine("AudioFadeOut");
			}
		}
		
		// Alarm Countdown
		//----------------
		if(on!=true && useDisableAlarmCountdown==bTrue)
		{
			StopCoroutine("AlarmCountdown");
			// There is no need to start the countdown when the alarm turns off
			countdown = 0;
			countdownLabel = string.Empty;
		}
		
		if(on==bTrue && useDisableAlarmCountdown==bTrue && disableAlarmCountdown>0)
		{
			StopCoroutine("AlarmCountdown");
			StartCoroutine("AlarmCountdown");
		}
		
		if(on==bTrue)
		{
			// Objs
			//-----
			CreateObjects(createTheseObjectsWhenAlarmIsEnabled);
			
			// Player
			//-------
			CreateObjects(alsoCreateTheseObjectsWhenPlayerEnablesAlarm);
		}
		else
		{
			// Objs
			//-----
			CreateObjects(createTheseObjectsWhenAlarmIsDisabled);
			
			// Player
			//-------
			CreateObjects(alsoCreateTheseObjectsWhenPlayerDisablesAlarm);
		}
}
	

	//---------
	// Alarm Countdown
	//---------
	public virtual IEnumerator AlarmCountdown()
{
		// Player is adding more time, so start the countdown with this number
		//---------------------------------------------------------------------
		countdown = disableAlarmCountdown;
		
		while(countdown>0)
		{
			countdown -= 1;
			// Timer Object
			//-------------
			countdownLabel = string.Format("{00:00}:{1:00}", Mathf.Floor(countdown/60), countdown%60);
			
			yield return new WaitForSeconds(1);
		}
		
		CreateObjects(createTheseObjectsWhenAlarmCountdownFinishes);
		
		// Turn Alarm off
		SetAlarmOff();
	}
	
	
	//---------
	// Alarm Audio - Fade out - On
	//---------
	public virtual IEnumerator AudioFadeOut()
{
		yield return null;
		
		// Stop Alarm Sounds
		//------------------
		while(audio!=null && audio.volume>0)
		{
			if(audio.volume>0)
			{
				audio.volume -= Mathf.Max(Time.deltaTime, .01f) * 1;
				yield return null;
			}
		}
		
		if(audio!=null)
			audio.Stop();
	}
	
		
	//---------
	// Alarm Audio - Fade in - Off
	//---------
	public virtual IEnumerator AudioFadeIn()
{
		yield return null;
		
		// Play Alarm Sounds
		//------------------
		if(audio!=null)
			audio.Play();
		
		while(audio!=null && audio.volume<.999f)
		{
			if(audio.volume<.999f)
			{
				audio.volume += Mathf.Max(Time.deltaTime, .01f) * 1;
				yield return null;
			}
		}
	}
	
	
	//---------
	// Create Objects
	//---------
	public virtual void CreateObjects(GameObject[] objects)
{
		if(objects!=null && objects.Length>0)
		{
			foreach(var t in objects)
			{
				if(t!=null)
					Instantiate(t);
			}
		}
	}
	
	
	//---------
	// Return the nearest Alarm Transform to the Actor
	//---------
	public virtual Transform GetNearestAlarmTransform(Transform actor)
{
		// Reset the Closest Target and Distance
		//--------------------------------------
		theDistance = 0;
		closestDistance = 100000;
		closestTarget = null;
		
		// Check the Alarms one by one while finding the nearest Target
		//-----------------------------------------------------------
		if(actor!=null && alarmFlares!=null && alarmFlares.Length>0)
		{	
			foreach(var t in alarmFlares)
			{
				if(t!=null && t.transform!=null && t.transform.parent!=null)
				{
					// I get the nearest Target to the actor
					theDistance	= Vector3.Distance(actor.position, t.transform.parent.position);
						
					// If the distance is closer than the current closest Target, then pick the new one
					if(theDistance<closestDistance)
					{
						closestDistance = theDistance;
						closestTarget = t.transform.parent;
					}
				}
			}
		}
		
		// Get Closest Target
		//-------------------
		return closestTarget;
	}
	
	
	//---------
	// Main Function
	//---------
	public virtual void Main()
{
	}
}
