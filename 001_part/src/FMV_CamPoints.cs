/*
 * Marks the body points that a cut-scene camera can aim at on a character. Start detaches the
 * special points so they stay fixed in the world and fills any empty special slot with the hip.
 * For the player, it searches the children for a transform named Unity_Head and uses it as the
 * face.
 */
using System;
using UnityEngine;

[Serializable]
public class FMV_CamPoints: MonoBehaviour
{

    public bool isPlayer;
	public Transform face;
	public Transform hip;
	public Transform shoulder;
	public Transform special1;
	public Transform special2;
	public Transform special3;

    public virtual void Start()
    {
        if (special1 != null) special1.parent = null;
        if (special2 != null) special2.parent = null;
        if (special3 != null) special3.parent = null;
		
        if (hip != null)
        {
			if (special1 == null) special1 = hip;
			if (special2 == null) special2 = hip;
			if (special3 == null) special3 = hip;			
        }

        if (isPlayer) SetupPlayer();
    }

    public virtual void SetupPlayer()
    {
        var subs = GetComponentsInChildren(typeof(Transform));
		foreach (var sub in subs) {
            // If several children share the name, the last one found wins.
            if (sub as Transform != null && ((sub as Transform).name == "Unity_Head")) face = sub as Transform;
        }
	}

}
