/*
 * Makes an object the player can interact with. It tags itself Interact, re-parents under a helper
 * object when it sits directly under a Damager, sets its prompt verb from the current language,
 * and on Interact walks its InteractLogic entries in order, running only the first whose
 * conditions all pass. A passing entry can destroy or spawn objects, load a level, start a dialog,
 * relay a message, write a profile key, loot and remove itself. A KILL prompt then starts a
 * stealth kill on the actor two parents up, and a two-second TimeOut blocks repeat calls.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Serialization;

[Serializable]
public class Interactable : MonoBehaviour
{
	public float activeDistance = 4f;
	public string nameOfObject = "Name Of Actor / Item";
	/// <summary>
	/// The authored text stays only when localizedInteraction is none of the seven kinds Localize
	/// handles; otherwise Start replaces it.
	/// </summary>
	public string typeOfInteraction = "Talk";
	public LOCALIZED_INTERACTIONS localizedInteraction = LOCALIZED_INTERACTIONS.TALK;
	public GameObject hideGameIcon;
	/// <summary>
	/// Profile keys, read through Engine, that are deleted on the frame after Start; empty entries
	/// and absent keys are skipped.
	/// </summary>
	public string[] deleteSaveKeysAtStart = new string[0];
	[NonSerialized]
	public bool openDeleteKeysAtStart;
	/// <summary>
	/// Interact checks these in order and runs only the first entry whose conditions all pass, so
	/// more specific entries must come first.
	/// </summary>
	public InteractLogic[] interactLogic;
	public string loadLevel = string.Empty;
	public string loadLevelStartPosition = string.Empty;
	bool loading;
	/// <summary>
	/// 0 means ready; TimeOut holds it at 2 for two seconds, and Interact does nothing until it is
	/// back to 0.
	/// </summary>
	float timeOut;
	
	public virtual void OnDrawGizmosSelected()
	{
		// Editor only, while the object is selected; Unity looks the icon file up by name in the
		// project's Gizmos folder.
		Gizmos.DrawIcon(transform.position, "Interact.png", true);
	}
	
	public virtual void Awake()
	{
		// Tagged in Awake, so scans for the Interact tag find the object from the first frame.
		gameObject.tag = "Interact";
		FixInteractionParentIssues();
	}
	
	/// <summary>
	/// When the parent has a Damager, a new empty object named "INTERACT - " plus the parent's name
	/// is put between them at this object's position and rotation. Example: under "Guard" with a
	/// Damager the chain becomes Guard / INTERACT - Guard / this object, which is why the KILL
	/// branch of Interact looks two parents up.
	/// </summary>
	public virtual void FixInteractionParentIssues()
	{
		if (((transform != null) && (transform.parent != null)) && (Damager)((Component)transform.parent).GetComponent(typeof(Damager))
		    != null)
		{
			GameObject interactParent = new GameObject(((("INTERACT - " + ((Component)transform.parent).gameObject.name)) as string));
			interactParent.transform.position = transform.position;
			interactParent.transform.rotation = transform.rotation;
			if (transform.parent != null)
			{
				interactParent.transform.parent = transform.parent;
			}
			// Setting the parent keeps the world pose, and the helper sits at this object's pose,
			// so this object ends up with no local offset.
			transform.parent = interactParent.transform;
		}
	}
	
	/// <summary>
	/// Runs as a coroutine: localize and pick random starting dialogs now, then wait one frame
	/// before deleting keys.
	/// </summary>
	public virtual IEnumerator Start()
	{
		Localize();
		if (interactLogic != null && interactLogic.Length > 0)
		{
			foreach (InteractLogic interactLogicCurrent in interactLogic)
			{
				if (!(interactLogicCurrent == null))
				{
					// Random.Range with ints excludes the upper bound, so with three dialogs the
					// start index is 0, 1 or 2; with none it is 0.
					interactLogicCurrent.currentRandomDialog = (interactLogicCurrent.randomDialogPlay.Length <= 0) ? 0 : UnityEngine.Random.Range(0, interactLogicCurrent.randomDialogPlay.Length);
				}
			}
		}
		// Keys are deleted on the next frame, so scripts reading them in this frame's Awake and
		// Start calls still see them.
		yield return null;
		if (deleteSaveKeysAtStart.Length > 0)
		{
			foreach (string saveKey in deleteSaveKeysAtStart)
			{
				if (saveKey != string.Empty && Engine.HasKey(saveKey))
				{
					Engine.DeleteKey(saveKey);
				}
			}
		}
	}
	
	/// <summary>
	/// Sets typeOfInteraction for the current kind from DialogLocalization.language; each table
	/// covers ten languages, and any other language value gets the English word. Some texts are
	/// built from char codes, so replace the whole expression when editing one.
	/// </summary>
	public virtual void Localize()
	{
		if (localizedInteraction == LOCALIZED_INTERACTIONS.TALK)
		{
			if (DialogLocalization.language == "English")
			{
				typeOfInteraction = "Talk";
			}
			else if (DialogLocalization.language == "Chinese")
			{
				typeOfInteraction = "谈";
			}
			else if (DialogLocalization.language == "Korean")
			{
				typeOfInteraction = "이야기\u0098\u0088";
			}
			else if (DialogLocalization.language == "Japanese")
			{
				typeOfInteraction = "" + (((char)(35441))) + "";
			}
			else if (DialogLocalization.language == "German")
			{
				typeOfInteraction = "Reden";
			}
			else if (DialogLocalization.language == "French")
			{
				typeOfInteraction = "Parler";
			}
			else if (DialogLocalization.language == "Spanish")
			{
				typeOfInteraction = "Hablar";
			}
			else if (DialogLocalization.language == "Italian")
			{
				typeOfInteraction = "Parlare";
			}
			else if (DialogLocalization.language == "Portuguese")
			{
				typeOfInteraction = "Falar";
			}
			else if (DialogLocalization.language == "Russian")
			{
				typeOfInteraction = "" + (((char)(1075))) + (((char)(1086))) + (((char)(1074))) + (((char)(1086))) + (((char)(1088)))
				                    + (((char)(1080))) + (((char)(1090))) + (((char)(1100))) + "";
			}
			else
			{
				typeOfInteraction = "Talk";
			}
		}
		// These are separate ifs, but localizedInteraction holds one value, so at most one block
		// assigns.
		if (localizedInteraction == LOCALIZED_INTERACTIONS.USE)
		{
			if (DialogLocalization.language == "English")
			{
				typeOfInteraction = "Use";
			}
			else if (DialogLocalization.language == "Chinese")
			{
				typeOfInteraction = "" + (((char)(20351))) + (((char)(29992))) + "";
			}
			else if (DialogLocalization.language == "Korean")
			{
				typeOfInteraction = "사용\u0098\u0088";
			}
			else if (DialogLocalization.language == "Japanese")
			{
				typeOfInteraction = "使用\u0081\u0084";
			}
			else if (DialogLocalization.language == "German")
			{
				typeOfInteraction = "Nutzen";
			}
			else if (DialogLocalization.language == "French")
			{
				typeOfInteraction = "Utiliser";
			}
			else if (DialogLocalization.language == "Spanish")
			{
				typeOfInteraction = "Utilizar";
			}
			else if (DialogLocalization.language == "Italian")
			{
				typeOfInteraction = "Usare";
			}
			else if (DialogLocalization.language == "Portuguese")
			{
				typeOfInteraction = "Usar";
			}
			else if (DialogLocalization.language == "Russian")
			{
				typeOfInteraction = "" + (((char)(1074))) + (((char)(1083))) + (((char)(1080))) + (((char)(1103))) + (((char)(1090))) + (((char)(1100)))
				                    + "";
			}
			else
			{
				typeOfInteraction = "Use";
			}
		}
		if (localizedInteraction == LOCALIZED_INTERACTIONS.LOOK)
		{
			if (DialogLocalization.language == "English")
			{
				typeOfInteraction = "Look";
			}
			else if (DialogLocalization.language == "Chinese")
			{
				typeOfInteraction = "" + (((char)(35266))) + "";
			}
			else if (DialogLocalization.language == "Korean")
			{
				typeOfInteraction = "" + (((char)(48372))) + (((char)(51060))) + (((char)(45796))) + "";
			}
			else if (DialogLocalization.language == "Japanese")
			{
				typeOfInteraction = "" + (((char)(35211))) + (((char)(12427))) + "";
			}
			else if (DialogLocalization.language == "German")
			{
				typeOfInteraction = "Sehen";
			}
			else if (DialogLocalization.language == "French")
			{
				typeOfInteraction = "Voir";
			}
			else if (DialogLocalization.language == "Spanish")
			{
				typeOfInteraction = "Mirar";
			}
			else if (DialogLocalization.language == "Italian")
			{
				typeOfInteraction = "Vedere";
			}
			else if (DialogLocalization.language == "Portuguese")
			{
				typeOfInteraction = "Olhar";
			}
			else if (DialogLocalization.language == "Russian")
			{
				typeOfInteraction = "" + (((char)(1057))) + (((char)(1084))) + (((char)(1086))) + (((char)(1090))) + (((char)(1088))) + ""
				                    + (((char)(1080))) + "";
			}
			else
			{
				typeOfInteraction = "Look";
			}
		}
		if (localizedInteraction == LOCALIZED_INTERACTIONS.SEARCH)
		{
			if (DialogLocalization.language == "English")
			{
				typeOfInteraction = "Search";
			}
			else if (DialogLocalization.language == "Chinese")
			{
				typeOfInteraction = "" + (((char)(25628))) + (((char)(32034))) + "";
			}
			else if (DialogLocalization.language == "Korean")
			{
				typeOfInteraction = "찾다";
			}
			else if (DialogLocalization.language == "Japanese")
			{
				typeOfInteraction = "" + (((char)(25506))) + (((char)(12377))) + "";
			}
			else if (DialogLocalization.language == "German")
			{
				typeOfInteraction = "Suchen";
			}
			else if (DialogLocalization.language == "French")
			{
				typeOfInteraction = "Fouiller";
			}
			else if (DialogLocalization.language == "Spanish")
			{
				typeOfInteraction = "Buscar";
			}
			else if (DialogLocalization.language == "Italian")
			{
				typeOfInteraction = "Cercare";
			}
			else if (DialogLocalization.language == "Portuguese")
			{
				typeOfInteraction = "Procurar";
			}
			else if (DialogLocalization.language == "Russian")
			{
				typeOfInteraction = "" + (((char)(1080))) + (((char)(1089))) + (((char)(1082))) + (((char)(1072))) + (((char)(1090))) + (((char)(1100)))
				                    + "";
			}
			else
			{
				typeOfInteraction = "Search";
			}
		}
		if (localizedInteraction == LOCALIZED_INTERACTIONS.KILL)
		{
			if (DialogLocalization.language == "English")
			{
				typeOfInteraction = "Kill";
			}
			else if (DialogLocalization.language == "Chinese")
			{
				typeOfInteraction = "杀";
			}
			else if (DialogLocalization.language == "Korean")
			{
				typeOfInteraction = "죽";
			}
			else if (DialogLocalization.language == "Japanese")
			{
				typeOfInteraction = "" + (((char)(27578))) + (((char)(12377))) + "";
			}
			else if (DialogLocalization.language == "German")
			{
				typeOfInteraction = "umbringen";
			}
			else if (DialogLocalization.language == "French")
			{
				typeOfInteraction = "tuer";
			}
			else if (DialogLocalization.language == "Spanish")
			{
				typeOfInteraction = "matar";
			}
			else if (DialogLocalization.language == "Italian")
			{
				typeOfInteraction = "uccidere";
			}
			else if (DialogLocalization.language == "Portuguese")
			{
				typeOfInteraction = "matar";
			}
			else if (DialogLocalization.language == "Russian")
			{
				typeOfInteraction = "" + (((char)(1091))) + (((char)(1073))) + (((char)(1080))) + (((char)(1074))) + (((char)(1072))) + (((char)(1090)))
				                    + (((char)(1100))) + "";
			}
			else
			{
				typeOfInteraction = "Kill";
			}
		}
		if (localizedInteraction == LOCALIZED_INTERACTIONS.TAKE)
		{
			if (DialogLocalization.language == "English")
			{
				typeOfInteraction = "Take";
			}
			else if (DialogLocalization.language == "Chinese")
			{
				typeOfInteraction = "" + (((char)(21462))) + "";
			}
			else if (DialogLocalization.language == "Korean")
			{
				typeOfInteraction = "갖다";
			}
			else if (DialogLocalization.language == "Japanese")
			{
				typeOfInteraction = "" + (((char)(21462))) + (((char)(12427))) + "";
			}
			else if (DialogLocalization.language == "German")
			{
				typeOfInteraction = "nehmen";
			}
			else if (DialogLocalization.language == "French")
			{
				typeOfInteraction = "prendre";
			}
			else if (DialogLocalization.language == "Spanish")
			{
				typeOfInteraction = "tomar";
			}
			else if (DialogLocalization.language == "Italian")
			{
				typeOfInteraction = "prendere";
			}
			else if (DialogLocalization.language == "Portuguese")
			{
				typeOfInteraction = "tomar";
			}
			else if (DialogLocalization.language == "Russian")
			{
				typeOfInteraction = "" + (((char)(1073))) + (((char)(1088))) + (((char)(1072))) + (((char)(1090))) + (((char)(1100))) + ""
				                    + "";
			}
			else
			{
				typeOfInteraction = "Take";
			}
		}
		if (localizedInteraction == LOCALIZED_INTERACTIONS.GO)
		{
			if (DialogLocalization.language == "English")
			{
				typeOfInteraction = "Go";
			}
			else if (DialogLocalization.language == "Chinese")
			{
				typeOfInteraction = "" + (((char)(21435))) + "";
			}
			else if (DialogLocalization.language == "Korean")
			{
				typeOfInteraction = "" + (((char)(44032))) + (((char)(45796))) + "";
			}
			else if (DialogLocalization.language == "Japanese")
			{
				typeOfInteraction = "" + (((char)(34892))) + (((char)(12367))) + "";
			}
			else if (DialogLocalization.language == "German")
			{
				typeOfInteraction = "gehen";
			}
			else if (DialogLocalization.language == "French")
			{
				typeOfInteraction = "aller";
			}
			else if (DialogLocalization.language == "Spanish")
			{
				typeOfInteraction = "ir";
			}
			else if (DialogLocalization.language == "Italian")
			{
				typeOfInteraction = "andare";
			}
			else if (DialogLocalization.language == "Portuguese")
			{
				typeOfInteraction = "ir";
			}
			else if (DialogLocalization.language == "Russian")
			{
				typeOfInteraction = "идти";
			}
			else
			{
				typeOfInteraction = "Go";
			}
		}
	}
	
	/// <summary>
	/// Nothing happens while timeOut is non-zero. Otherwise it runs the first passing InteractLogic
	/// entry, then the KILL check, then restarts the two-second TimeOut, whether or not any entry
	/// passed.
	/// </summary>
	public virtual void Interact()
	{
		if (timeOut == 0)
		{
			bool skipDefault = false;
			if (interactLogic.Length > 0)
			{
				foreach (InteractLogic interactLogicCurrent in interactLogic)
				{
					if (!(interactLogicCurrent == null))
					{
						bool allConditionsTrue = true;
						// An entry with no conditions always passes; null conditions are skipped,
						// not counted as failures.
						if (interactLogicCurrent.conditions.Length > 0)
						{
							foreach (InteractLogicStatements condition in interactLogicCurrent.conditions)
							{
								if (!(condition == null) && (IsLogicTrue(condition) == false))
								{
									allConditionsTrue = false;
									break;
								}
							}
						}
						if (allConditionsTrue == true)
						{
							print(("INTERACT: Condition activated: \"" + interactLogicCurrent.description + "\""));
							// Turns the player toward this object when the player has a
							// CameraRelativeControl.
							if (((typeof(Actors) != null) && (Actors.player != null)) && (CameraRelativeControl)((Component)Actors.player)
							    .GetComponent(typeof(CameraRelativeControl)) != null)
							{
								CameraRelativeControl cameraRelativeControl = (CameraRelativeControl)((Component)Actors.player).GetComponent(
									typeof(CameraRelativeControl));
								cameraRelativeControl.FaceInteraction(transform);
							}
							if ((interactLogicCurrent.destroyGameObjects != null) && interactLogicCurrent.destroyGameObjects.Length > 0)
							{
								foreach (string destroyTarget in interactLogicCurrent.destroyGameObjects)
								{
									// GameObject.Find matches an active object by name and returns
									// one, so a name shared by several objects destroys only one
									// of them per entry.
									if (destroyTarget != string.Empty && GameObject.Find(destroyTarget) != null)
									{
										UnityEngine.Object.Destroy(GameObject.Find(destroyTarget));
									}
								}
							}
							if ((interactLogicCurrent.createGameObjects != null) && interactLogicCurrent.createGameObjects.Length > 0)
							{
								foreach (GameObject instantiateMe in interactLogicCurrent.createGameObjects)
								{
									if (instantiateMe != null)
									{
										// Spawned at the prefab's own position and rotation; the
										// next array spawns at this object's pose instead.
										UnityEngine.Object.Instantiate(instantiateMe);
									}
								}
							}
							if ((interactLogicCurrent.createGameObjectsAtLocalTransform != null) && interactLogicCurrent.createGameObjectsAtLocalTransform.Length > 0)
							{
								foreach (GameObject instantiateMe in interactLogicCurrent.createGameObjectsAtLocalTransform)
								{
									if (instantiateMe != null)
									{
										UnityEngine.Object.Instantiate(instantiateMe, transform.position, transform.rotation);
									}
								}
							}
							// Engine.LoadLevel does not switch the level within this call, so the
							// entry's remaining actions still run.
							if (interactLogicCurrent.loadLevel != string.Empty)
							{
								// With a position code the start position is saved too; otherwise
								// LoadLevel clears it.
								if (interactLogicCurrent.loadLevelPositionCode != string.Empty)
								{
									Engine.LoadLevelWithPositionCode(interactLogicCurrent.loadLevel, interactLogicCurrent.loadLevelPositionCode);
								}
								else
								{
									Engine.LoadLevel(interactLogicCurrent.loadLevel);
								}
							}
							// At most one dialog branch runs. startDialog restarts only when it
							// and DialogUI have both ended; failing that, dialogToInstantiate is
							// spawned if DialogUI has ended, and failing that, the random list is
							// used.
							if (interactLogicCurrent.startDialog != null && (((interactLogicCurrent.startDialog.status == DCSTATUS.ENDED)
							                                                  && (typeof(DialogUI) != null)) && DialogUI.status
							                                                 == DUISTATUS.ENDED))
							{
								skipDefault = true;
								interactLogicCurrent.startDialog.status = DCSTATUS.START;
							}
							else if (((interactLogicCurrent.dialogToInstantiate != null) && (typeof(DialogUI) != null)) && DialogUI
							         .status == DUISTATUS.ENDED)
							{
								skipDefault = true;
								GameObject createdDialog = (GameObject)UnityEngine.Object.Instantiate(interactLogicCurrent.dialogToInstantiate
									);
								if (createdDialog != null)
								{
									// With this flag set, this object is untagged until the
									// spawned dialog object is destroyed.
									if (interactLogicCurrent.stopInteractionWhileInstantiatedDialogExists)
									{
										StartCoroutine(BlockInteractionWhileThisExists(createdDialog));
									}
								}
							}
							else if (!skipDefault && (interactLogicCurrent.randomDialogPlay.Length > 0) && (typeof(
										DialogUI) != null) && DialogUI.status == DUISTATUS.ENDED)
							{
								// Plays the current index, then advances with wrap-around: with
								// three dialogs, index 2 plays and the next call plays 0, so after
								// the random start the list cycles in order; a null entry still
								// advances the index.
								DialogController randomDialogToPlay = interactLogicCurrent.randomDialogPlay[interactLogicCurrent.currentRandomDialog];
								if (randomDialogToPlay != null)
								{
									randomDialogToPlay.status = DCSTATUS.START;
								}
								interactLogicCurrent.currentRandomDialog = interactLogicCurrent.currentRandomDialog + 1;
								if (interactLogicCurrent.currentRandomDialog >= interactLogicCurrent.randomDialogPlay.Length)
								{
									interactLogicCurrent.currentRandomDialog = 0;
								}
							}
							// Target priority: the sendMessageToGo object, else an object found by
							// the name in sendMessageTo, else this object when that name is
							// "<SELF>". The name lookup comes first, so an object actually named
							// <SELF> would receive the message. DontRequireReceiver keeps a
							// missing method silent.
							if (((interactLogicCurrent.sendMessageToGo != null) && interactLogicCurrent.sendMessageFunctionName != string.Empty
							))
							{
								interactLogicCurrent.sendMessageToGo.SendMessage(interactLogicCurrent.sendMessageFunctionName, SendMessageOptions.DontRequireReceiver
								);
							}
							else if (((interactLogicCurrent.sendMessageTo != string.Empty) && (interactLogicCurrent.sendMessageFunctionName
							                                                                   != string.Empty) && GameObject.Find(interactLogicCurrent.sendMessageTo) != null))
							{
								GameObject gameObjectToReceiveRelayMessage = GameObject.Find(interactLogicCurrent.sendMessageTo);
								gameObjectToReceiveRelayMessage.SendMessage(interactLogicCurrent.sendMessageFunctionName, SendMessageOptions.DontRequireReceiver
								);
							}
							else if (((interactLogicCurrent.sendMessageTo == "<SELF>") && interactLogicCurrent.sendMessageFunctionName != string
							          .Empty))
							{
								gameObject.SendMessage(interactLogicCurrent.sendMessageFunctionName, SendMessageOptions.DontRequireReceiver
								                      );
							}
							// Writes through Engine, so the key gets the profile slot prefix; any
							// other action value writes nothing.
							if (interactLogicCurrent.playerPrefsAction == INTERACT_PLAYERPREFS_ACTION.SetString)
							{
								Engine.SetString(interactLogicCurrent.playerPrefsKey, interactLogicCurrent.playerPrefsStringArg);
							}
							else if (interactLogicCurrent.playerPrefsAction == INTERACT_PLAYERPREFS_ACTION.SetInt)
							{
								Engine.SetInt(interactLogicCurrent.playerPrefsKey, interactLogicCurrent.playerPrefsIntArg);
							}
							else if (interactLogicCurrent.playerPrefsAction == INTERACT_PLAYERPREFS_ACTION.SetFloat)
							{
								Engine.SetFloat(interactLogicCurrent.playerPrefsKey, interactLogicCurrent.playerPrefsFloatArg);
							}
							// Loot runs before either self-destruction below.
							if (interactLogicCurrent.doLoot != null)
							{
								interactLogicCurrent.doLoot.DoLoot();
							}
							// Destroy takes effect after the current frame's updates, so the rest
							// of this call, including the KILL check and TimeOut, still runs;
							// destroyGameObject removes the whole object, destroyInteraction only
							// this component.
							if (interactLogicCurrent.destroyGameObject == true)
							{
								UnityEngine.Object.Destroy(gameObject);
							}
							if (interactLogicCurrent.destroyInteraction == true)
							{
								UnityEngine.Object.Destroy(this);
							}
							// Later entries are not checked once one has run.
							break;
						}
					}
				}
			}
			// Runs after the entries, whether or not one passed, and not while a stealth kill is
			// already under way. For an object placed directly under a Damager,
			// FixInteractionParentIssues makes that object the grandparent, so the
			// AI_ActorController must sit there; without one only the log line is written.
			if (localizedInteraction == LOCALIZED_INTERACTIONS.KILL && ! Actors.pa.stealthKill)
			{
				Debug.Log("Start Stealth Kill");
				if (((transform.parent != null) && (transform.parent.parent != null)) && (AI_ActorController)((Component)transform.parent.parent
				     ).GetComponent(typeof(AI_ActorController)) != null)
				{
					AI_ActorController aic = (AI_ActorController)((Component)transform.parent.parent).GetComponent(typeof(AI_ActorController));
					// The AI's mode, the player's stealthKill flag and stealthKillAIC are all set
					// before the camera starts.
					aic.mode = AIMODE.STEALTH_KILL;
					Actors.pa.stealthKill = true;
					Actors.pa.stealthKillAIC = aic;
					Actors.pa.StartStealthKillCamera();
				}
			}
			// Started by name so StopCoroutine by name can find it; stopping first keeps only one
			// running.
			StopCoroutine("TimeOut");
			StartCoroutine("TimeOut");
		}
	}
	
	public virtual IEnumerator TimeOut()
	{
		// WaitForSeconds uses scaled time, so with the time scale at 0 the two-second block does
		// not run out.
		timeOut = 2f;
		yield return new WaitForSeconds(2f);
		timeOut = 0f;
	}
	
	public virtual IEnumerator BlockInteractionWhileThisExists(GameObject obj)
	{
		// Untagging and rebuilding Interaction.objects drops this object from the shared list; the
		// loop then polls once per frame until the dialog object is destroyed, and the tag and
		// list are restored.
		gameObject.tag = "Untagged";
		Interaction.objects = GameObject.FindGameObjectsWithTag("Interact");
		while (obj != null)
		{
			yield return null;
		}
		gameObject.tag = "Interact";
		Interaction.objects = GameObject.FindGameObjectsWithTag("Interact");
	}
	
	/// <summary>
	/// Passes if the token test passes, else falls back to the key test on the same statement, so a
	/// token statement with a blank ppKey fails once its token test fails. The token test runs only
	/// for TokenFromLDC statements while DialogUI.dui holds at least one token.
	/// </summary>
	public virtual bool IsLogicTrue(InteractLogicStatements @event)
	{
		bool isTrue = true;
		if ((@event.logicType == INTERACT_LOGIC_TYPE.TokenFromLDC && DialogUI.dui.tokens.Length > 0) && ProcessTokenLogicEvent(@event) == isTrue)
		{
			return isTrue;
		}
		if ((ProcessPlayerPrefsLogicEvent(@event) == isTrue))
		{
			return isTrue;
		}
		return false;
	}
	
	/// <summary>
	/// Reads the key through Engine, with the slot prefix, when Engine.com exists, else from raw
	/// PlayerPrefs. In order: a blank or missing key fails, a string with GreaterThan or LessThan
	/// fails, DoesNotExist and Exists answer from presence, and only then is the stored value
	/// compared as a number or as text.
	/// </summary>
	public virtual bool ProcessPlayerPrefsLogicEvent(InteractLogicStatements @event)
	{
		bool isTrue = true;
		// A blank key always fails, even for DoesNotExist; any other operator fails when the key
		// is missing.
		if ((@event.ppKey == string.Empty || ((@event.ppOperator != INTERACT_LOGIC_OPERATOR.DoesNotExist && Engine.com != null) && !Engine.HasKey(@event.ppKey)) || ((@event.ppOperator != 
			INTERACT_LOGIC_OPERATOR.DoesNotExist && Engine.com == null) && !PlayerPrefs.HasKey(@event.ppKey))))
		{
			Debug.Log((("INTERACT: PlayerPrefs Key (\"" + @event.ppKey)
			           + "\") Does not exist or is blank - logic returned false."));
			return false;
		}
		else
		{
			if (@event.logicType == INTERACT_LOGIC_TYPE.PrefString && ((@event.ppOperator == INTERACT_LOGIC_OPERATOR.GreaterThan || @event.ppOperator == INTERACT_LOGIC_OPERATOR.LessThan)))
			{
				Debug.Log((("INTERACT: PlayerPrefs strings are not compatible with greater than / less than operators "
				            + "- logic returned false.")));
				return false;
			}
		}
		// DoesNotExist passes when the key is absent; if the key exists, it falls through, matches
		// none of the comparisons below and returns false.
		if ((((((@event.ppKey != string.Empty) && @event.ppOperator == INTERACT_LOGIC_OPERATOR.DoesNotExist) && Engine.com != null) &&
		      !((Engine.HasKey(@event.ppKey?.ToString () ) == isTrue))) || ((@event.ppOperator == INTERACT_LOGIC_OPERATOR.DoesNotExist && Engine.com
				== null) && !((PlayerPrefs.HasKey(@event.ppKey?.ToString () ) == isTrue)))))
		{
			Debug.Log((("INTERACT: PlayerPrefs Key (\"" + @event.ppKey) + "\") Does not exist - logic returned true."));
			return true;
		}
		// Exists passes here; a missing key has already failed at the first check.
		if (((((@event.ppKey != string.Empty) && @event.ppOperator == INTERACT_LOGIC_OPERATOR.Exists) && Engine.com != null) && (Engine.HasKey(@event
		      .ppKey?.ToString () ) == isTrue)) || (@event.ppOperator == INTERACT_LOGIC_OPERATOR.Exists && Engine.com == null) && (PlayerPrefs.HasKey(
		             @event.ppKey?.ToString () ) == isTrue))
		{
			Debug.Log((("INTERACT: PlayerPrefs Key (\"" + @event.ppKey) + "\") Exists - logic returned true."));
			return true;
		}
		string ppArgument = string.Empty;
		string ppValue = null;
		// Value and argument are both turned into text with the current culture, so they parse
		// back alike. A logicType other than the three Pref kinds leaves ppValue null and
		// ppArgument empty; then only IsNot can pass, since null and empty text differ.
		if (Engine.com != null && (Engine.HasKey(@event.ppKey?.ToString () ) == isTrue))
		{
			if (@event.logicType == INTERACT_LOGIC_TYPE.PrefString)
			{
				ppValue = Engine.GetString(@event.ppKey?.ToString () );
				ppArgument = @event.stringArg;
			}
			else if (@event.logicType == INTERACT_LOGIC_TYPE.PrefFloat)
			{
				ppValue = Engine.GetFloat(@event.ppKey?.ToString () ).ToString();
				ppArgument = @event.floatArg.ToString();
			}
			else if (@event.logicType == INTERACT_LOGIC_TYPE.PrefInt)
			{
				ppValue = Engine.GetInt(@event.ppKey?.ToString () ).ToString();
				ppArgument = @event.intArg.ToString();
			}
		}
		else if ((Engine.com == null) && (PlayerPrefs.HasKey(@event.ppKey?.ToString () ) == isTrue))
		{
			if (@event.logicType == INTERACT_LOGIC_TYPE.PrefString)
			{
				ppValue = PlayerPrefs.GetString(@event.ppKey?.ToString () );
				ppArgument = @event.stringArg;
			}
			else if (@event.logicType == INTERACT_LOGIC_TYPE.PrefFloat)
			{
				ppValue = PlayerPrefs.GetFloat(@event.ppKey?.ToString () ).ToString();
				ppArgument = @event.floatArg.ToString();
			}
			else if (@event.logicType == INTERACT_LOGIC_TYPE.PrefInt)
			{
				ppValue = PlayerPrefs.GetInt(@event.ppKey?.ToString () ).ToString();
				ppArgument = @event.intArg.ToString();
			}
		}
		interactFloatRef tempPPValueAsFloat = new interactFloatRef();
		interactFloatRef tempConstValueAsFloat = new interactFloatRef();
		bool isTokenParsable = false;
		bool logicReturnsTrue = false;
		Debug.Log((("INTERACT: Current Values - token = " + ppValue) + " "));
		// When both sides parse as floats they are compared as numbers, so a PrefFloat of 3
		// matches floatArg 3.0; otherwise the raw texts are compared, so PrefString "open" matches
		// stringArg "open".
		if (@event.ppOperator == INTERACT_LOGIC_OPERATOR.Equals)
		{
			if (ParseTokenAsFloat(ppValue, tempPPValueAsFloat) == false)
			{
				// isTokenParsable is set true when either side fails to parse, and that sends the
				// test to the text comparison.
				isTokenParsable = true;
			}
			if (ParseTokenAsFloat(ppArgument, tempConstValueAsFloat) == false)
			{
				isTokenParsable = true;
			}
			if ((isTokenParsable == false) && (tempPPValueAsFloat.value == tempConstValueAsFloat.value))
			{
				Debug.Log((("INTERACT: LDC LOGIC MATCH: " + tempPPValueAsFloat.value) + " == " + tempConstValueAsFloat.value));
				logicReturnsTrue = true;
			}
			else if ((isTokenParsable && ppValue == ppArgument))
			{
				Debug.Log((("INTERACT: LDC LOGIC MATCH: " + ppValue) + " == " + ppArgument));
				logicReturnsTrue = true;
			}
		}
		else if (@event.ppOperator == INTERACT_LOGIC_OPERATOR.IsNot)
		{
			if (ParseTokenAsFloat(ppValue, tempPPValueAsFloat) == false)
			{
				isTokenParsable = true;
			}
			if (ParseTokenAsFloat(ppArgument, tempConstValueAsFloat) == false)
			{
				isTokenParsable = true;
			}
			if ((isTokenParsable == false) && (tempPPValueAsFloat.value != tempConstValueAsFloat.value))
			{
				Debug.Log((("LDC LOGIC MATCH: " + tempPPValueAsFloat.value) + " != " + tempConstValueAsFloat.value));
				logicReturnsTrue = true;
			}
			else if ((isTokenParsable && ppValue != ppArgument))
			{
				Debug.Log((("INTERACT: LDC LOGIC MATCH: " + ppValue) + " != " + ppArgument));
				logicReturnsTrue = true;
			}
		}
		else if (@event.ppOperator == INTERACT_LOGIC_OPERATOR.GreaterThan)
		{
			if (ParseTokenAsFloat(ppValue, tempPPValueAsFloat) == false)
			{
				isTokenParsable = true;
			}
			if (ParseTokenAsFloat(ppArgument, tempConstValueAsFloat) == false)
			{
				isTokenParsable = true;
			}
			// Not less-or-equal means strictly greater: 5 against 3 passes, 3 against 3 does not.
			if ((isTokenParsable == false) && ((tempPPValueAsFloat.value <= tempConstValueAsFloat.value) == false))
			{
				Debug.Log((("INTERACT: LDC LOGIC MATCH: " + tempPPValueAsFloat.value) + " > " + tempConstValueAsFloat.value));
				logicReturnsTrue = true;
			}
		}
		else if (@event.ppOperator == INTERACT_LOGIC_OPERATOR.LessThan)
		{
			if (ParseTokenAsFloat(ppValue, tempPPValueAsFloat) == false)
			{
				Debug.Log((("INTERACT: Unable to parse '{0}'."
				             + ppValue)));
				isTokenParsable = true;
			}
			if (ParseTokenAsFloat(ppArgument, tempConstValueAsFloat) == false)
			{
				Debug.Log((("INTERACT: Unable to parse '{0}'."
				             + ppValue)));
				isTokenParsable = true;
			}
			if ((isTokenParsable == false) && ((tempPPValueAsFloat.value >= tempConstValueAsFloat.value) == false))
			{
				Debug.Log((("INTERACT: LDC LOGIC MATCH: " + tempPPValueAsFloat.value) + " < " + tempConstValueAsFloat.value));
				logicReturnsTrue = true;
			}
		}
		if ((logicReturnsTrue) == true)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// float.Parse uses the current culture; any exception, including one for null input, returns
	/// false and leaves destination.value as it was.
	/// </summary>
	public virtual bool ParseTokenAsFloat(string stringToParse, interactFloatRef destination)
	{
		try
		{
			destination.value = float.Parse(stringToParse);
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}
	
	/// <summary>
	/// Same shape as the key comparison, but on the dialog token at index event.token, compared
	/// with event.compare under event.operator; event.token must be a valid index into
	/// DialogUI.dui.tokens. Parse failures and matches are logged only while DialogUI's
	/// debugLogicMessagesInConsole option is on.
	/// </summary>
	public virtual bool ProcessTokenLogicEvent(InteractLogicStatements @event)
	{
		string tokenValueAtStart = DialogUI.dui.tokens[@event.token].value?.Clone() as string;
		floatRef tempTokenValueAsFloat = new floatRef();
		floatRef tempConstValueAsFloat = new floatRef();
		bool isTokenParsable = false;
		bool logicReturnsTrue = false;
		if (@event.@operator == DS_LOGIC_OPERATOR.Equals)
		{
			if (DialogUI.ParseTokenAsFloat(tokenValueAtStart, tempTokenValueAsFloat) == false)
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC: Unable to parse '{0}'."
					            + tokenValueAtStart)));
				}
				isTokenParsable = true;
			}
			if (DialogUI.ParseTokenAsFloat(@event.compare?.Clone () as string, tempConstValueAsFloat) == false)
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC: Unable to parse '{0}'."
					            + @event.compare)));
				}
				isTokenParsable = true;
			}
			// Equals and IsNot fall back to comparing the raw strings when either side fails
			// DialogUI.ParseTokenAsFloat; GreaterThan and LessThan then stay false.
			if ((isTokenParsable == false) && (tempTokenValueAsFloat.value == tempConstValueAsFloat.value))
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC LOGIC MATCH: " + tempTokenValueAsFloat.value) + " == " + tempConstValueAsFloat.value));
				}
				logicReturnsTrue = true;
			}
			else if ((isTokenParsable && tokenValueAtStart == @event.compare?.Clone () as string))
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC LOGIC MATCH: " + tokenValueAtStart) + " == " + @event.compare));
				}
				logicReturnsTrue = true;
			}
		}
		else if (@event.@operator == DS_LOGIC_OPERATOR.IsNot)
		{
			if (DialogUI.ParseTokenAsFloat(tokenValueAtStart, tempTokenValueAsFloat) == false)
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC: Unable to parse '{0}'."
					            + tokenValueAtStart)));
				}
				isTokenParsable = true;
			}
			if (DialogUI.ParseTokenAsFloat(@event.compare?.Clone () as string, tempConstValueAsFloat) == false)
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC: Unable to parse '{0}'."
					            + @event.compare)));
				}
				isTokenParsable = true;
			}
			if ((isTokenParsable == false) && (tempTokenValueAsFloat.value != tempConstValueAsFloat.value))
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC LOGIC MATCH: " + tempTokenValueAsFloat.value) + " != " + tempConstValueAsFloat.value));
				}
				logicReturnsTrue = true;
			}
			else if ((isTokenParsable && tokenValueAtStart != @event.compare?.Clone () as string))
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC LOGIC MATCH: " + tokenValueAtStart) + " != " + @event.compare));
				}
				logicReturnsTrue = true;
			}
		}
		else if (@event.@operator == DS_LOGIC_OPERATOR.GreaterThan)
		{
			if (DialogUI.ParseTokenAsFloat(tokenValueAtStart, tempTokenValueAsFloat) == false)
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC: Unable to parse '{0}'."
					            + tokenValueAtStart)));
				}
				isTokenParsable = true;
			}
			if (DialogUI.ParseTokenAsFloat(@event.compare?.Clone () as string, tempConstValueAsFloat) == false)
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC: Unable to parse '{0}'."
					            + @event.compare)));
				}
				isTokenParsable = true;
			}
			if ((isTokenParsable == false) && ((tempTokenValueAsFloat.value <= tempConstValueAsFloat.value) == false))
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC LOGIC MATCH: " + tempTokenValueAsFloat.value) + " > " + tempConstValueAsFloat.value));
				}
				logicReturnsTrue = true;
			}
		}
		else if (@event.@operator == DS_LOGIC_OPERATOR.LessThan)
		{
			if (DialogUI.ParseTokenAsFloat(tokenValueAtStart, tempTokenValueAsFloat) == false)
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC: Unable to parse '{0}'."
					            + tokenValueAtStart)));
				}
				isTokenParsable = true;
			}
			if (DialogUI.ParseTokenAsFloat(@event.compare?.Clone () as string, tempConstValueAsFloat) == false)
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC: Unable to parse '{0}'."
					            + @event.compare)));
				}
				isTokenParsable = true;
			}
			// Not greater-or-equal means strictly less: 2 against 3 passes, 3 against 3 does not.
			if ((isTokenParsable == false) && ((tempTokenValueAsFloat.value >= tempConstValueAsFloat.value) == false))
			{
				if ((DialogUI.dui != null) && (DialogUI.dui.options.debugLogicMessagesInConsole == true))
				{
					Debug.Log((("LDC LOGIC MATCH: " + tempTokenValueAsFloat.value) + " < " + tempConstValueAsFloat.value));
				}
				logicReturnsTrue = true;
			}
		}
		if ((logicReturnsTrue) == true)
		{
			return true;
		}
		return false;
	}
	
	public virtual void Main()
	{
	}
}
