/*
 * Blends a thin and a fat set of 64 lattice points by a percentage. The result becomes the control
 * points of a free-form deformation component added at start. Awake sets the ready flag. Start
 * first computes the blend into morphPoints, and only then adds the modifier components and hands
 * that array to the deformer.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class PlayerFFDBody : UnityEngine.MonoBehaviour
{

    private MegaModifyObject mega;
    private MegaFFD4x4x4 mod;
    private bool ready;
    public float percentage;
    public UnityEngine.Vector3[] thinPoints;
    public UnityEngine.Vector3[] fatPoints;
    public UnityEngine.Vector3[] morphPoints;
    public PlayerFFDBody ()
    {
        
    }
    
    public virtual void Awake()
    {
        this.ready = true;
    }
    
    public virtual void Start()
    {
        if (this.ready) {
            this.CalculateRealPoints();
            this.mega = ((MegaModifyObject)(this.gameObject.AddComponent(typeof(MegaModifyObject))));
            this.mod = ((MegaFFD4x4x4)(this.gameObject.AddComponent(typeof(MegaFFD4x4x4))));
            this.mod.Offset = new UnityEngine.Vector3(-3.576279E-07f, 0.04194439f, -0.945804f);
            this.mod.gizmoPos = UnityEngine.Vector3.zero;
            this.mod.gizmoRot = UnityEngine.Vector3.zero;
            this.mod.gizmoScale = UnityEngine.Vector3.one;
            this.mod.KnotSize = 0.1f;
            this.mod.inVol = false;
            // This assignment comes after CalculateRealPoints has filled morphPoints, so the
            // deformer receives the blended values.
            this.mod.pt = this.morphPoints;
        }
    }
    
    public virtual void CalculateRealPoints()
    {
        // If any of the three arrays is null or does not have exactly 64 entries, the blend is
        // skipped and morphPoints keeps its inspector values. Otherwise each component is
        // overwritten in place.
        if (((!(RuntimeServices.EqualityOperator(this.thinPoints, null))) && ((Extensions.get_length(this.thinPoints) == 64) && ((!(RuntimeServices.EqualityOperator(this.fatPoints, null))) && ((Extensions.get_length(this.fatPoints) == 64) && ((!(RuntimeServices.EqualityOperator(this.morphPoints, null))) && (Extensions.get_length(this.morphPoints) == 64))))))) {
            for (int i = 0; i < Extensions.get_length(this.thinPoints); i++) {
                this.morphPoints[i].x = this.GetMorphValue(this.thinPoints[i].x, this.fatPoints[i].x, this.percentage);
                this.morphPoints[i].y = this.GetMorphValue(this.thinPoints[i].y, this.fatPoints[i].y, this.percentage);
                this.morphPoints[i].z = this.GetMorphValue(this.thinPoints[i].z, this.fatPoints[i].z, this.percentage);
            }
        }
    }
    
    public virtual float GetMorphValue(  float thin,   float fat,   float morph)
    {
        // Computes thin - (thin - fat) / 100 * morph, so morph 0 gives thin and 100 gives fat.
        // Example: thin 2, fat 4, morph 50 gives divide -2, onePer -0.02, result 2 + 1 = 3.
        float divide = (thin - fat);
        float onePer = ((float)((((divide * 1)) / 100)));
        float result = ((float)((thin - (onePer * morph))));
        // When fat is exactly zero and morph is 99 or more, the result is set to zero rather than
        // the computed value.
        if (((fat == 0) && !(morph < 99))) {
            result = fat;
        }
        return result;
    }
}
