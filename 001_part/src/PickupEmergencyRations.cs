/*
 * Acts as a ration pickup. Every 0.2 seconds it checks whether the player stands inside this
 * object's renderer bounds. If so, it notifies a named object, spawns an optional prefab and
 * destroys itself.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(UnityEngine.Renderer))]
public class PickupEmergencyRations : MonoBehaviour
	{
		public string sendMessageTo;
		
		public GameObject go;
		
		public Transform createPrefabOnDestroy;
		
		public PickupEmergencyRations()
		{
			this.sendMessageTo = "*PBAchievement";
		}
		
		public virtual void Start ()
		{
			// The target is looked up once by name; if none exists, pickups still work but send no
			// message.
			if (this.sendMessageTo != string.Empty && GameObject.Find(this.sendMessageTo) != null)
			{
				this.go = GameObject.Find(this.sendMessageTo);
			}

			InvokeRepeating("Track", (float) 0.2, (float) 0.2);
		}
		
		public virtual new void Track()
		{
			// Does nothing until a player transform is registered.
			if (!RuntimeServices.EqualityOperator(typeof(Actors), null) && Actors.player != null)
				if (this.renderer.bounds.Contains(Actors.player.position))
				{
					if (this.go != null)
					{
						UnityEngine.MonoBehaviour.print("PICKUP EMERGENCY RATIONS: Player Picked Up Item - Sending message to: " + this.go.name);
						this.go.SendMessage("PickedUpEmergencyRations");
					}
					if (this.createPrefabOnDestroy != null)
					{
						UnityEngine.Object.Instantiate(this.createPrefabOnDestroy, this.transform.position, this.transform.rotation);
					}
					// Destroying the object also ends the repeating Track calls, so each pickup
					// fires at most once.
					UnityEngine.Object.Destroy(this.gameObject);
				}
		}
		
		public virtual new void Main()
		{
		}
		
			}
