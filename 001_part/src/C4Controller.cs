using UnityEngine;
using System.Collections;

[System.Serializable]
public class C4Controller : MonoBehaviour
{
	[Header ("Status")]
	public bool armed;
	public bool armedAtStart;

	[Header ("References")]
	public GameObject placement3D;
	public GameObject c43D;
	public Renderer collisionZone;
	public LensFlare lensFlare;


	[Header ("Triggers And Timers")]
	public bool hasBeenTriggered;
	public bool playerCanTriggerC4 = true;											//The Player can trigger the C4
	public bool aiActorCanTriggerC4 = true;											//An AI Actor can trigger the C4
	public bool npcCanTriggerC4 = true;												//An NPC can trigger the C4
	public float timerCountdownWhenTriggered = 2;									//Time before C4 detonates

	[Header ("Damage & Linecasts")]
	public float damageFromC4 = 200;												//Damage from detonation
	public bool shouldStun = true;													//Enemies are staggered back when hit with C4
	public float shouldStunTime = 2;												//Amount of time enemies are staggered back
	public float damageDistance = 5f;												//Distance we can hit Player from
	public Transform lineCastOriginPoint;											//Origin point of linecasts
	public LayerMask lineCastLayers;												//Layers the linecast looks at

	[Header ("Interaction")]
	public Interactable takeC4Interaction;											//Interaction to pickup C4
	public Interactable placeC4Interaction;											//Interaction to place C4

	[Header ("SFX")]
	public GameObject explodeSFX;													//SFX for explosion
	public Transform explodePoint;													//Point at which the sound occurs
	
	[Header ("Audio")]
	public AudioSource source;														//The source of the C4
	public AudioClip armedClip;														//Audio clip for when we place & arm the C4
	public AudioClip countdownClip;													//Countdwon audio for detonation

	[Header ("Notifications & Minidialogs")]
	public GameObject takenC4Notification;
	public GameObject notEnoughC4;
	public GameObject requiresC4Skill;

	private string playerNameString = "Player";
	private Transform rcHelper;
	private RaycastHit[] hits;

	public virtual void Awake ()
	{
		gameObject.layer = 2;														//Set the Layer so player collision is detected
		if(placement3D!=null)placement3D.layer = 17;
		
		rcHelper = new GameObject("Interaction Raycast Helper").transform;
		rcHelper.parent = transform;
		
		if(collisionZone!=null)
		collisionZone.enabled = false;
		if(armedAtStart)
			Arm(true);
		else
			Disarm(true);
		if(lensFlare != null)
		{
			lensFlare.gameObject.SetActive(false);
			StartCoroutine ("ActivateLensFlareGameObject");
		}
	}

	public virtual IEnumerator ActivateLensFlareGameObject ()
	{
		yield return new WaitForSeconds (1f);
		if(lensFlare != null)
		lensFlare.gameObject.SetActive(true);
	}

	public virtual void Start ()
	{
		if(C4Optimizer.com!=null && C4Optimizer.com.renderer!=null)
			placement3D.renderer.sharedMaterial = C4Optimizer.com.renderer.material;
	}
	
	public virtual void UpdateGraphics()
	{
		if(armed)
		{
			placement3D.SetActive(false);
			c43D.SetActive(true);
			if(lensFlare != null)
			lensFlare.enabled = false;
		}
		else
		{
			placement3D.SetActive(true);
			c43D.SetActive(false);
			if(lensFlare != null)
			lensFlare.enabled = false;
		}
	}

	//The Player arms the C4, deducts one from ammo.  Triggerable & damage values set by skill level.
	public virtual void PlayerArm ()
	{
		if(PlayerController.pc != null && PlayerController.pc.skills.demolitions > 0)
		{
			if(PlayerInventory.db != null &&
			    PlayerInventory.GetAmmoQuantity(15) > 0)
			{
				if(PlayerController.pc.skills.demolitions == 1)							//Demo Skill 1
				{
					playerCanTriggerC4 = true;
					damageFromC4 = 150;
				}
				else if(PlayerController.pc.skills.demolitions == 2)					//Demo Skill 2
				{
					playerCanTriggerC4 = true;
					damageFromC4 = 225;
				}
				else if(PlayerController.pc.skills.demolitions >= 3)					//Demo Skill 3
				{
					playerCanTriggerC4 = false;
					damageFromC4 = 300;
				}
				
				PlayerInventory.DeductAmmo(15, 1);
				NotificationUI.Add(NOTIFICATION_TYPE.NOTE, null, "You have deployed C4\n( "+PlayerInventory.GetAmmoQuantity(15).ToString()+" charges left )");
				Arm(false);
			}else if(notEnoughC4 != null)
				Instantiate(notEnoughC4);
		}else if(requiresC4Skill != null)
			Instantiate (requiresC4Skill);
	}

	public virtual void Arm()
	{
		Arm (false);
	}

	public virtual void Arm(bool forceRun)					//force run and start setup when clip importer calls this for first setup
	{
		if(!armed || forceRun==true)
		{
		armed = true;							
		hasBeenTriggered = false;
		StopCoroutine("DoC4Timer");
		UpdateGraphics();
		PlayAudio(armedClip);
		CancelInvoke("FlashFlare");
		InvokeRepeating("FlashFlare",0,0.5f);
		if(placeC4Interaction!=null)
			placeC4Interaction.enabled = false;
		if(takeC4Interaction!=null
		   && PlayerController.pc!=null
		   && PlayerController.pc.skills.demolitions>=2)
				takeC4Interaction.enabled = true;
		if(Interaction.com !=null) Interaction.com.UpdateObjectsNow();
		}
	}
	
	public virtual void Disarm()
	{
		Disarm(false);
	}

	public virtual void Disarm(bool forceRun)
	{
		if(armed==true || forceRun == true)
		{
		armed = false;							
		hasBeenTriggered = true;
		StopCoroutine("DoC4Timer");
		UpdateGraphics();
		CancelInvoke("FlashFlare");
		if(placeC4Interaction!=null)
			placeC4Interaction.enabled = true;
		if(takeC4Interaction!=null)
			takeC4Interaction.enabled = false;
		
		if(Interaction.com !=null) Interaction.com.UpdateObjectsNow();
		}
	}

	public virtual void UpdateTakeInteraction()
	{
		if(armed == true)									//Only called from clip importer loads
		{
			if(takeC4Interaction!=null
			   && PlayerController.pc!=null
			   && PlayerController.pc.skills.demolitions>=2)
				takeC4Interaction.enabled = true;
		}
	}
	public virtual void FlashFlare ()
	{
		if(lensFlare != null)
			lensFlare.enabled = !lensFlare.enabled;
	}

	public virtual void Take()
	{
		if(armed==true)	
		{
			hasBeenTriggered = true;							//Prevent C4 from detonating, since it was taken, and set to disarmed
			StopCoroutine("DoC4Timer");
			if(source!=null)
				source.Stop();
			Disarm();
			if(PlayerInventory.db != null)
			{
				PlayerInventory.AddAmmo(15, 1);
				if(takenC4Notification != null)
					Instantiate (takenC4Notification);
			}
		}
	}

	public virtual void PlayAudio(AudioClip clip)
	{
		if(source!=null && clip !=null)
		{
			source.clip = clip;
			source.Play();
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if(armed==true	&& hasBeenTriggered==false && other!=null)						//Should we trigger C4?
		{
			if((playerCanTriggerC4==true && other.gameObject.name == playerNameString)
				|| (aiActorCanTriggerC4 == true && other.gameObject.GetComponent(typeof(AI_ActorController))!=null)
				|| (npcCanTriggerC4 == true && other.gameObject.GetComponent(typeof(NPC))!=null))
			{
				hasBeenTriggered = true;
				StopCoroutine("DoC4Timer");
				StartCoroutine ("DoC4Timer");
			}
		}
	}

	public virtual IEnumerator DoC4Timer ()
	{
		CancelInvoke("FlashFlare");
		if(lensFlare!=null)
			lensFlare.enabled = true;
		PlayAudio(countdownClip);
		if(timerCountdownWhenTriggered > 0) 
			yield return new WaitForSeconds (timerCountdownWhenTriggered);
		
		if(explodePoint!=null && explodeSFX!=null) Instantiate (explodeSFX, explodePoint.position,explodePoint.rotation);	//Instantiate explode SFX

		ApplyDamage();
		Disarm();
		if(C4Optimizer.com != null)
		{
			if(C4Optimizer.com.doAudioAlerts == true) Actors.Alarm (ExplodePosition(), ALARM_TYPE.AUDIO, C4Optimizer.com.c4AudioDistance);
			C4Optimizer.com.C4Detonated(explodePoint);
		}
		else
			Actors.Alarm (ExplodePosition(), ALARM_TYPE.AUDIO);		//Alert all agents we made a sound


	}
	//Where it goes off: the explode point, or where the C4 lies when it has none
	public virtual Vector3 ExplodePosition ()
	{
		return explodePoint != null ? explodePoint.position : transform.position;
	}
	public virtual void ApplyDamage ()
	{
		if(Actors.player!=null 													//Apply damage to Player
		   && Actors.player.GetComponent(typeof(Damager))!=null 
		   && !(Vector3.Distance(lineCastOriginPoint.position,Actors.player.position)>=damageDistance) 
		   && HasLineOfSight(Actors.player)==true)
			((Damager)Actors.player.GetComponent(typeof(Damager))).Hit(damageFromC4,transform,true,0,0,true,true,HIT_STYLE.EXPLOSIVE,false,transform, shouldStun, shouldStunTime);
			
		
		if(!(Actors.list == null) && Actors.list.Length > 0 )					//Apply damage to agents
		{
			foreach(GameObject agent in Actors.list)
			{
				if(agent!=null
				   && agent.GetComponent(typeof(Damager))!=null 
				   && !(Vector3.Distance(lineCastOriginPoint.position,agent.transform.position)>=damageDistance)
				   && HasLineOfSight(agent.transform)==true)
				{
					if(agent.GetComponent(typeof(AI_ActorController))!=null)
						((AI_ActorController)agent.GetComponent(typeof(AI_ActorController))).UseExplosianPhysicsOnDeath(ExplodePosition(),1f);
					((Damager)agent.GetComponent(typeof(Damager))).Hit(damageFromC4,transform,true,0,0,true,true,HIT_STYLE.FIRE,false,transform, shouldStun, shouldStunTime);
				}
			}
		}
	}
	public virtual bool HasLineOfSight(Transform target)
	{

		rcHelper.position = lineCastOriginPoint.position;
		rcHelper.LookAt(target.position + new Vector3(0,1,0));
		hits = Physics.RaycastAll(rcHelper.position, rcHelper.TransformDirection(Vector3.forward), Vector3.Distance(target.position + new Vector3(0,1,0),lineCastOriginPoint.position), lineCastLayers);
		
		
		for(int i = 0; i < hits.Length; i++)
		{
			if(hits[i].transform.tag=="Cover"||hits[i].transform.tag == "BlockInteractionLineCast")
			{
				return false;
			}
		}
		return true;
	}
}
