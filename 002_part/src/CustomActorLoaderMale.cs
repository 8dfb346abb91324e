/*
 * Sets up a male face-room head. Start first applies editor-only defaults. It then either applies
 * a saved custom face or falls back to a stock black template with a fixed skin tone and a hidden
 * face renderer. The custom face is made of a texture loaded from disk by a coroutine, plus a
 * taper amount, base texture and skin tone read through Engine. Awake stores the instance in the
 * static com and can hide both renderers, which LoadTexture re-enables when it finishes.
 * HideFaceRoomFace runs after every Start and hides the face again when the custom-actor
 * conditions fail. LoadFaceRoomNow reloads by re-running Awake and Start on com.
 */
using System.Collections;
using UnityEngine;

public class CustomActorLoaderMale : MonoBehaviour
{
    public Renderer baseModel;
    public Renderer theRenderer;
    public bool textureLoaded = false;
    public bool bumpLoaded = false;
    public MegaTaper megataper;
    public bool debugDontLoad = false;
    public bool debugLeaveInPlace = false;
    public bool hideRenderersUntilFaceIsLoaded = false;

    private bool debug = true;
    /// <summary>
    /// Holds the most recently awakened loader; LoadFaceRoomNow reloads through it, so with several
    /// loaders only the last one to wake is reloaded.
    /// </summary>
    public static CustomActorLoaderMale com = null;

    /// <summary>
    /// Flags are cleared on this component before com is re-run. When com is this component, the
    /// cleared hideRenderersUntilFaceIsLoaded stops Awake from hiding the renderers that were just
    /// enabled.
    /// </summary>
    public void LoadFaceRoomNow()
    {
        textureLoaded = false;
        bumpLoaded = false;
        hideRenderersUntilFaceIsLoaded = false;
        if (theRenderer != null)
        {
            theRenderer.enabled = true;
        }
        Debug.Log("CUSTOM ACTOR LOADER MALE: LoadFaceRoomNow()");
        if (com != null)
        {
            com.Awake();
        }
        if (com != null)
        {
            com.Start();
        }
    }

    void Awake()
    {
        com = this;
        // Renderer converts to bool, so an unassigned or destroyed renderer skips the hiding step.
        if (hideRenderersUntilFaceIsLoaded && baseModel && theRenderer)
        {
            baseModel.enabled = false;
            theRenderer.enabled = false;
        }
    }

    void Start()
    {
        // In a build, every debug switch is forced off, so inspector settings only matter in the
        // editor.
        if (!Application.isEditor)
        {
            debug = false;
            debugLeaveInPlace = false;
            debugDontLoad = false;
        }
        else
        {
            debug = true;
        }

        if (megataper == null && GameObject.Find("Unity_Head") != null)
        {
            megataper = GameObject.Find("Unity_Head").GetComponent<MegaTaper>();
        }

        if (Application.isEditor)
        {
            // Only the editor gets this placeholder photo; a build keeps the material's existing
            // texture until LoadTexture replaces it.
            theRenderer.materials[0].mainTexture = Resources.Load("3D/Actors/FaceRoom/Source/Mel Source Photo Android") as Texture2D;
        }
        theRenderer.materials[1].mainTexture = Resources.Load("3D/Actors/FaceRoom/Source/Overlay_Android") as Texture2D;

        bool customActorLoaded = false;

        // The custom path needs WELLENEX_RESTORED absent and FACEROOM_CUSTOM_ACTOR present, and in
        // the editor also debugDontLoad off. If FaceRoomVoiceRoomAllowed then fails,
        // customActorLoaded stays false and the fallback below runs.
        if (Engine.HasKey("WELLENEX_RESTORED") == false &&
            ((Application.isEditor && debugDontLoad == false && Engine.HasKey("FACEROOM_CUSTOM_ACTOR")) ||
             (!Application.isEditor && Engine.HasKey("FACEROOM_CUSTOM_ACTOR"))))
        {
            if (Engine.FaceRoomVoiceRoomAllowed())
            {
                // The coroutine runs asynchronously, so the rest of Start finishes before the
                // texture arrives.
                StartCoroutine(LoadTexture());

                // Load Megataper
                if (megataper != null && Engine.HasKey("FACEROOM_CUSTOM_HEAD_SHAPE"))
                {
                    megataper.amount = Engine.GetFloat("FACEROOM_CUSTOM_HEAD_SHAPE");
                }

                // Load Base Model
                if (baseModel != null && Engine.HasKey("FACEROOM_CUSTOM_BASE_TEXTURE"))
                {
                    baseModel.materials[1].mainTexture = Resources.Load(Engine.GetString("FACEROOM_CUSTOM_BASE_TEXTURE")) as Texture2D;
                    // All three channels must exist; if any is missing, the materials keep their
                    // colours and only a log line is written.
                    if (Engine.HasKey("FACEROOM_SKIN_TONE_R") && Engine.HasKey("FACEROOM_SKIN_TONE_G") && Engine.HasKey("FACEROOM_SKIN_TONE_B"))
                    {
                        Color tone = new Color();
                        tone.r = Engine.GetFloat("FACEROOM_SKIN_TONE_R");
                        tone.g = Engine.GetFloat("FACEROOM_SKIN_TONE_G");
                        tone.b = Engine.GetFloat("FACEROOM_SKIN_TONE_B");
                        tone.a = 1;
                        baseModel.materials[0].color = tone;
                        theRenderer.materials[0].color = tone;
                        if (theRenderer.materials[1] != null)
                        {
                            theRenderer.materials[1].color = tone;
                        }
                    }
                    else
                    {
                        Debug.Log("CUSTOM ACTOR LOADER MALE: Couldn't find FACEROOM_SKIN_TONE_R/G/B in PlayerPrefs.");
                    }
                }
                // Frees Resources assets no longer referenced, such as textures replaced above.
                Resources.UnloadUnusedAssets();
                customActorLoaded = true;
            }
        }

        // The fallback uses a fixed tone of (0.95, 0.73, 0.67), whose alpha defaults to 1.
        if (!customActorLoaded)
        {
            if (baseModel != null)
            {
                baseModel.materials[1].mainTexture = Resources.Load("3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - Black") as Texture2D;
                baseModel.materials[0].color = new Color(0.95f, 0.73f, 0.67f);
                theRenderer.materials[0].color = new Color(0.95f, 0.73f, 0.67f);
                if (theRenderer.materials[1] != null)
                {
                    theRenderer.materials[1].color = new Color(0.95f, 0.73f, 0.67f);
                }
                Resources.UnloadUnusedAssets();
                baseModel.enabled = true;
            }

            // Only the base model stays visible in the fallback.
            if (theRenderer != null)
            {
                theRenderer.enabled = false;
            }
        }

        // Editor-only override that shows the face for inspection.
        if (Application.isEditor && debugLeaveInPlace && hideRenderersUntilFaceIsLoaded == false)
        {
            if (Engine.FaceRoomVoiceRoomAllowed())
            {
                theRenderer.enabled = true;
            }
        }

        StartCoroutine("HideFaceRoomFace");
    }

    IEnumerator HideFaceRoomFace()
    {
        Debug.LogWarning("HIDE FACEROOM FACE");
        // Yielding an int waits one frame before the conditions are checked.
        yield return 2;
        if (!Engine.FaceRoomVoiceRoomAllowed() ||
            !Engine.HasKey("FACEROOM_CUSTOM_ACTOR") ||
            Engine.HasKey("WELLENEX_RESTORED"))
        {
            print("CUSTOM ACTOR LOADER MALE - Hiding FaceRoom Face.");
            theRenderer.enabled = false;
            // Hides again after a second, overriding anything that re-enabled the renderer
            // meanwhile, such as LoadTexture completing.
            yield return new WaitForSeconds(1);
            theRenderer.enabled = false;
        }
    }

    IEnumerator LoadTexture()
    {
        string texturePath = "file://" + Application.persistentDataPath + Engine.saveSlot + "/ActorCustomTexture.png";

        if (debug)
        {
            Debug.Log("CUSTOM ACTOR: Loading texture from: " + texturePath);
        }

        WWW www = new WWW(texturePath);
        yield return www;

        // On a non-empty error, the face texture and renderer state stay unchanged.
        if (www.error != null && www.error != "")
        {
            Debug.Log("CUSTOM ACTOR: Texture Load failed: " + www.error);
        }
        else if (www != null && www.texture != null)
        {
            theRenderer.materials[0].mainTexture = www.texture;
            theRenderer.gameObject.SetActive(true);

            textureLoaded = true;
            if (debug)
            {
                Debug.Log("CUSTOM ACTOR: Texture Loaded successfully");
            }
            if (theRenderer != null)
            {
                theRenderer.enabled = true;
            }
        }

        // The base model is enabled whether or not the load succeeded, undoing any hiding done in
        // Awake.
        if (baseModel != null)
        {
            baseModel.enabled = true;
        }
    }

    IEnumerator LoadBump()
    {
        string bumpPath = "file://" + Application.persistentDataPath + Engine.saveSlot + "/ActorCustomBump.png";

        if (debug)
        {
            Debug.Log("CUSTOM ACTOR: Loading bump from: " + bumpPath);
        }

        WWW www2 = new WWW(bumpPath);
        yield return www2;

        if (www2.error != null && www2.error != "")
        {
            Debug.Log("CUSTOM ACTOR: Bump Load failed: " + www2.error);
        }
        else if (www2 != null && www2.texture != null)
        {
            // Sets the bump map on the renderer's first material instance through the _BumpMap
            // property.
            theRenderer.material.SetTexture("_BumpMap", www2.texture);
            bumpLoaded = true;
            if (debug)
            {
                Debug.Log("CUSTOM ACTOR: Bump Loaded successfully");
            }
        }
    }
}
