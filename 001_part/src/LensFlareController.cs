/*
 * Dims every lens flare in the scene according to its horizontal distance from the main camera.
 * Start collects all flares once, records their starting brightness, notes the one tagged
 * SunLensFlare and schedules LensFlareUpdate to repeat. Each update rescales the other flares and
 * leaves the sun flare at its own setting. Flares created after Start are not in the list.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Camera))]
public class LensFlareController : MonoBehaviour
{
    [NonSerialized]
    public static LensFlareController com;

    public LensFlare[] theFlares = new LensFlare[0];
    public float[] originalBrightness = new float[0];

    /// <summary>
    /// Clamped to the range 1 to 30 when scheduling; the default 4 gives an update every 0.25 s.
    /// </summary>
    public float howManyUpdatesPerSecond = 4;
    /// <summary>
    /// Distance at which a flare still shows its full brightness. With 33, a flare of brightness 2
    /// at 66 units shows 1.
    /// </summary>
    public float distanceMultiplier = 33;

    /// <summary>
    /// -1 means there is no sun flare, since no index matches it.
    /// </summary>
    int sunFlareID = -1;

    int i;

    Transform cam;
    float dist;

    public virtual void Awake()
    {
        com = this;
    }

    public virtual void Start()
    {

        theFlares = FindObjectsOfType(typeof(LensFlare)) as LensFlare[];

        if (theFlares != null && theFlares.Length > 0)
        {

            originalBrightness = new float[theFlares.Length];

            if (theFlares.Length > 0)
            {
                i = 0;
                foreach (var theFlare in theFlares)
                {
                    if (theFlare != null) originalBrightness[i] = theFlare.brightness;
                    // If several flares carry the tag, the last one is kept.
                    if (theFlare.gameObject.tag == "SunLensFlare") sunFlareID = i;
                    i += 1;
                }
            }

            Debug.Log("Found " + theFlares.Length.ToString() + " Lens Flares. Starting Lens Flare Controller ...");
            // Cancelling first leaves only one repeating schedule active.
            CancelInvoke("LensFlareUpdate");
            InvokeRepeating("LensFlareUpdate", 0.25f, 1 / Mathf.Clamp(howManyUpdatesPerSecond, 1, 30));
        }

    }

    public virtual void LensFlareUpdate()
    {
        if (theFlares.Length > 0 && typeof(Camera) != null && Camera.main)
        {

            i = 0;
            cam = Camera.main.transform;

            foreach (var theFlare in theFlares)
            {
                if (theFlare != null && i != sunFlareID)
                {
                    // Only x and z count, so differences in height have no effect.
                    dist = Vector2.Distance(new Vector2(theFlare.transform.position.x, theFlare.transform.position.z), new Vector2(cam.position.x, cam.position.z));
                    // Brightness falls off inversely with distance and is capped at the original
                    // value. At 0 units the division gives infinity, which is clamped back to the
                    // original.
                    theFlare.brightness = Mathf.Clamp(originalBrightness[i] / (dist / distanceMultiplier), 0, originalBrightness[i]);
                }

                i += 1;
            }


        }
    }
}
