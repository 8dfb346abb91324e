/*
 * Keeps a static handle to the live instance and a static array of every C4Controller found when
 * it wakes, so any code can refresh pickup prompts on all charges through UpdateTakeInteractions.
 * On detonation it instantiates the configured prefabs, then sends each configured message to an
 * object found by name, optionally passing the detonation transform. It also hides its own
 * renderer and pulses that material's tint alpha every physics step. Awake must run before the
 * static members hold anything useful.
 */
using UnityEngine;

[System.Serializable]
public class C4Optimizer : MonoBehaviour {


	[System.NonSerialized]
	public static C4Optimizer com;
	
	/// <summary>
	/// Starts as an empty array, so UpdateTakeInteractions loops over nothing before Awake fills
	/// it.
	/// </summary>
	[System.NonSerialized]
	public static C4Controller[] c4Controllers = new C4Controller[0];
	
	private Transform player;
	
	[Header("C4 Audio Distance")]
	public bool doAudioAlerts = true;
	//when the player's distance to the C4 falls below this, you will hear a beep.
	public float c4AudioDistance = 30;
	
	
	[Header("Events")]
	//when the C4 is detonated, these objects are going to appear
	public GameObject[] createTheseObjectsWhenC4IsDetonated = new GameObject[0];
	public C4OptimizerSendMessage[] sendMessagesWhenC4IsDetonated = new C4OptimizerSendMessage[0];
	
	[Header("Material Management")]
	public string materialColorProperty = "_TintColor";
	public int tintColorID;
	/// <summary>
	/// Read once in Awake; the pulse keeps its RGB and replaces only alpha.
	/// </summary>
	public Color originalColor;
	public float pingPongTimeMultiplier = 0.333f;
	public float pingPongValue = 0.25f;
	/// <summary>
	/// Alpha is PingPong(time * 0.333, 0.25) + 0.25, so it swings between 0.25 and 0.5, one rise
	/// and fall taking about 1.5 seconds.
	/// </summary>
	public float pingPongOffset = 0.25f;
	
	
	public static void UpdateTakeInteractions()
	{
		Debug.Log("C4 OPTIMIZER: Update Take Interactions ...");
		if(c4Controllers != null && c4Controllers.Length > 0)
		{
			foreach(C4Controller ui in c4Controllers)
			{
				if(ui != null)
				{
					ui.UpdateTakeInteraction();
				}
			}
		}
	}
	
	public virtual void Awake () {
		com = this;
		if(renderer != null)
		{
			renderer.material = (Material)Instantiate(renderer.material);
			renderer.enabled = false;
			// Resolved once so the per-step SetColor avoids a string lookup.
			tintColorID = Shader.PropertyToID(materialColorProperty);
			originalColor = renderer.material.GetColor(tintColorID);
		}
		
		//get reference to player
		if(GameObject.Find("Player") != null)
		{
			player = GameObject.Find("Player").transform;
		}
		
		// Only objects active at this moment are found; charges spawned later stay out of the
		// array.
		c4Controllers =  FindObjectsOfType(typeof(C4Controller)) as C4Controller[];

	} //end Awake()
	
	public virtual void C4Detonated (Transform detonationPoint) {

		
		//1. we need to create objects in the level design
		CreateObjects(createTheseObjectsWhenC4IsDetonated);
		
		//2. send messages when C4IsDetonated
		if(sendMessagesWhenC4IsDetonated != null && sendMessagesWhenC4IsDetonated.Length > 0)
		{
			foreach(C4OptimizerSendMessage ui in sendMessagesWhenC4IsDetonated)
			{
				// Entries with an empty object or method name are skipped; Find returns the first
				// active object carrying that name.
				if(ui != null && ui.sendMessageGoToFind != string.Empty && ui.sendMessageFunctionName != string.Empty && GameObject.Find(ui.sendMessageGoToFind) != null)
				{
					if(ui.sendTransformAsArgument == true)
					{
						// DontRequireReceiver means no error when the target lacks the method.
						GameObject.Find(ui.sendMessageGoToFind).SendMessage(ui.sendMessageFunctionName, detonationPoint, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						GameObject.Find(ui.sendMessageGoToFind).SendMessage(ui.sendMessageFunctionName, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}//end if(sendMessagesWhenC4IsDetonated.Length > 0
	
	} //end C4Detonated()
	
	public virtual void CreateObjects ( GameObject[]  gos  ){

		//create the following game objects.
		if(gos != null && gos.Length > 0)
		{
			foreach(GameObject ui in gos)
			{
				if(ui != null)
				{
					Instantiate(ui);
				}
			}
		}
	
	} //end CreateObjects()
	
	//floating effect
	public virtual void FixedUpdate () {
		if(renderer == null)
		{
			return;
		}
					//0.333f   0.25f   0.25f
		renderer.material.SetColor(tintColorID, new Color(originalColor.r, originalColor.g, originalColor.b, Mathf.PingPong(Time.timeSinceLevelLoad * pingPongTimeMultiplier, pingPongValue) + pingPongOffset));
	
	} //FixedUpdate()
}
