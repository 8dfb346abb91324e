/*
 * Loads a saved custom face onto a male actor, with an optional staged reveal. Awake can hide both
 * renderers. Start then loads the face texture and bump map in parallel and applies the head
 * shape, a base texture in material slot 1 and a saved skin tone on slot 0 and the face. Without a
 * custom actor, it applies a default template texture and tone instead. One frame later, Start
 * destroys the face renderer if no custom actor key exists. LoadTexture shows the body whether it
 * succeeds or fails, and shows the face only on success.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CustomActorLoaderMale : MonoBehaviour
{
	public Renderer baseModel;

	public Renderer theRenderer;

	public bool textureLoaded;

	public bool bumpLoaded;

	public MegaTaper megataper;

	public bool debugDontLoad;

	public bool debugLeaveInPlace;

	private bool debug;

	public bool hideRenderersUntilFaceIsLoaded;

	/// <summary>
	/// Start overwrites this value before any logging happens.
	/// </summary>
	public CustomActorLoaderMale()
	{
		this.debug = true;
	}

	public virtual void Awake()
	{
		// Converting a Unity object to bool gives false for null or destroyed objects, so hiding
		// needs both renderers present.
		if (this.hideRenderersUntilFaceIsLoaded && (bool)this.baseModel && (bool)this.theRenderer)
		{
			this.baseModel.enabled = false;
			this.theRenderer.enabled = false;
		}
	}

	public virtual IEnumerator Start()
	{
		if (!Application.isEditor)
		{
			this.debug = true;
		}
		else
		{
			this.debug = false;
		}
		if (this.megataper == null && GameObject.Find("Unity_Head") != null)
		{
			this.megataper = (MegaTaper)GameObject.Find("Unity_Head").GetComponent(typeof(MegaTaper));
		}
		if ((Application.isEditor && !this.debugDontLoad && Engine.HasKey("FACEROOM_CUSTOM_ACTOR")) || (!Application.isEditor && Engine.HasKey("FACEROOM_CUSTOM_ACTOR")))
		{
			this.StartCoroutine_Auto(this.LoadTexture());
			this.StartCoroutine_Auto(this.LoadBump());
			if (this.megataper != null && Engine.HasKey("FACEROOM_CUSTOM_HEAD_SHAPE"))
			{
				this.megataper.amount = Engine.GetFloat("FACEROOM_CUSTOM_HEAD_SHAPE");
			}
			if (this.baseModel != null && Engine.HasKey("FACEROOM_CUSTOM_BASE_TEXTURE"))
			{
				// The base model must have at least two materials: slot 1 takes the texture and
				// slot 0 the skin color.
				this.baseModel.materials[1].mainTexture = Resources.Load(Engine.GetString("FACEROOM_CUSTOM_BASE_TEXTURE")) as Texture2D;
				// All three channels must be saved, or else the existing tone is kept.
				if (Engine.HasKey("FACEROOM_SKIN_TONE_R") && Engine.HasKey("FACEROOM_SKIN_TONE_G") && Engine.HasKey("FACEROOM_SKIN_TONE_B"))
				{
					// default(Color) is all zeros, so alpha is set to 1 to keep the tone opaque.
					Color skinTone = default(Color);
					skinTone.r = Engine.GetFloat("FACEROOM_SKIN_TONE_R");
					skinTone.g = Engine.GetFloat("FACEROOM_SKIN_TONE_G");
					skinTone.b = Engine.GetFloat("FACEROOM_SKIN_TONE_B");
					skinTone.a = 1f;
					// The same tone goes on the body and the face so that they match.
					this.baseModel.materials[0].color = skinTone;
					this.theRenderer.material.color = skinTone;
				}
			}
			Resources.UnloadUnusedAssets();
		}
		else
		{
			if (this.baseModel != null)
			{
				// Fallback look: a template texture from Resources plus a fixed tone, given to
				// both the body and the face just as a saved tone would be.
				this.baseModel.materials[1].mainTexture = Resources.Load("3D/Actors/FaceRoom/Tex_ClothesAndHair/BaseTemplate - Black") as Texture2D;
				this.baseModel.materials[0].color = new Color(0.95f, 0.73f, 0.67f);
				this.theRenderer.material.color = new Color(0.95f, 0.73f, 0.67f);
				Resources.UnloadUnusedAssets();
				// No LoadTexture runs in this branch, so the body is shown here in case Awake hid
				// it.
				this.baseModel.enabled = true;
			}
			if (this.theRenderer != null)
			{
				this.theRenderer.enabled = false;
			}
		}
		// When hiding is on, this editor reveal is skipped so that the face waits for its texture.
		if (Application.isEditor && this.debugLeaveInPlace && !this.hideRenderersUntilFaceIsLoaded)
		{
			this.theRenderer.enabled = true;
		}
		// Waits one frame before the final key check.
		yield return null;
		// Without the key, the face renderer is removed entirely rather than only disabled.
		if (!Engine.HasKey("FACEROOM_CUSTOM_ACTOR"))
		{
			MonoBehaviour.print("CUSTOM ACTOR LOADER MALE - Hiding FaceRoom Face.");
			this.theRenderer.enabled = false;
			UnityEngine.Object.Destroy(this.theRenderer);
		}
	}

	public virtual IEnumerator LoadTexture()
	{
		string texturePath = "file://" + Application.persistentDataPath + Engine.saveSlot + "/ActorCustomTexture.png";
		if (this.debug)
		{
			Debug.Log("CUSTOM ACTOR: Loading texture from: " + texturePath);
		}
		WWW www = new WWW(texturePath);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			// On failure only the body is revealed, so the face stays hidden if Awake hid it.
			Debug.LogWarning("CUSTOM ACTOR: Texture could not be loaded: " + www.error);
			if (this.baseModel != null)
			{
				this.baseModel.enabled = true;
			}
			yield break;
		}
		this.theRenderer.material.mainTexture = www.texture;
		this.theRenderer.gameObject.SetActive(true);
		this.textureLoaded = true;
		if (this.debug)
		{
			Debug.Log("CUSTOM ACTOR: Texture Loaded successfully");
		}
		// On success both renderers are shown, which ends the hiding that Awake started.
		if (this.baseModel != null)
		{
			this.baseModel.enabled = true;
		}
		if (this.theRenderer != null)
		{
			this.theRenderer.enabled = true;
		}
	}

	public virtual IEnumerator LoadBump()
	{
		string bumpPath = "file://" + Application.persistentDataPath + Engine.saveSlot + "/ActorCustomBump.png";
		if (this.debug)
		{
			Debug.Log("CUSTOM ACTOR: Loading bump from: " + bumpPath);
		}
		WWW bump = new WWW(bumpPath);
		yield return bump;
		this.theRenderer.material.SetTexture("_BumpMap", bump.texture);
		this.bumpLoaded = true;
		if (this.debug)
		{
			Debug.Log("CUSTOM ACTOR: Bump Loaded successfully");
		}
	}

	public virtual void Main()
	{
	}
}
