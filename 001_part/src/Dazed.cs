/*
 * Holds the dazed-marker prefab in static fields so stun code anywhere can spawn a marker for an
 * AI actor or the player without a reference to this component.
 */
using UnityEngine;

public class Dazed : MonoBehaviour {
	static public Dazed com;
	static public Transform obj;

	public Transform dazedPrefab;

	public bool debugPlayerDaze;

	void Awake()
	{
		// The static prefab is only replaced when this instance has one. An earlier instance's
		// prefab is kept otherwise.
		if(dazedPrefab!=null)
			obj=dazedPrefab;

		com=this;
	}

	static public void CreateDazedObject(AI_ActorController aic)
	{
		// Does nothing until some Dazed has awoken with a prefab. The prefab must carry a
		// DazedPrefab component, or the assignment below has nothing to set.
		if(obj!=null){
			Transform t =(Transform)Instantiate(obj);
			DazedPrefab prefab =(DazedPrefab)t.GetComponent(typeof(DazedPrefab));
			prefab.aic=aic;
		}
	}

	static public void CreateDazedObject(PlayerController pc)
	{
		if(obj!=null){
			Transform t =(Transform)Instantiate(obj);
			DazedPrefab prefab =(DazedPrefab)t.GetComponent(typeof(DazedPrefab));
			prefab.pc=pc;
		}
	}
}
