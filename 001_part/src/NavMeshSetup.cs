/*
 * Destroys its own GameObject when it starts, so nothing of it remains.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class NavMeshSetup : UnityEngine.MonoBehaviour
{

    public NavMeshSetup ()
    {
        
    }
    
    public virtual void Start()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
