/*
 * On start, checks the engine keys for a custom actor. If one is present, it starts two coroutines
 * that load a face texture and a bump map from PNG files in the save slot's persistent data folder
 * onto theRenderer, and it applies the saved head-taper amount and base texture. If none is
 * present, it hides theRenderer. In the editor, debugDontLoad skips loading, and debugLeaveInPlace
 * shows theRenderer and removes this component. The textureLoaded and bumpLoaded flags are set
 * only when their file loads without error.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CustomActorLoaderFemale : MonoBehaviour
{
	public Renderer baseModel;

	public Renderer theRenderer;

	public bool textureLoaded;

	public bool bumpLoaded;

	public MegaTaper megataper;

	public bool debugDontLoad;

	public bool debugLeaveInPlace;

	private bool debug;

	public virtual void Start()
	{
		// Logging is turned on only in player builds and stays off in the editor.
		if (!Application.isEditor)
		{
			this.debug = true;
		}
		else
		{
			this.debug = false;
		}
		// When no taper is assigned, falls back to the MegaTaper on an object named Unity_Head. If
		// that object has none, the field stays null and the head shape is skipped.
		if (this.megataper == null && GameObject.Find("Unity_Head") != null)
		{
			this.megataper = (MegaTaper)GameObject.Find("Unity_Head").GetComponent(typeof(MegaTaper));
		}
		// Equivalent to: the custom actor key exists, and either this is not the editor or
		// debugDontLoad is off.
		if ((Application.isEditor && !this.debugDontLoad && Engine.HasKey("FACEROOM_CUSTOM_ACTOR")) || (!Application.isEditor && Engine.HasKey("FACEROOM_CUSTOM_ACTOR")))
		{
			// Both loads run at the same time, and Start returns before either finishes, so the
			// textures appear a few frames later.
			this.StartCoroutine_Auto(this.LoadTexture());
			this.StartCoroutine_Auto(this.LoadBump());
			if (this.megataper != null && Engine.HasKey("FACEROOM_CUSTOM_HEAD_SHAPE"))
			{
				this.megataper.amount = Engine.GetFloat("FACEROOM_CUSTOM_HEAD_SHAPE");
			}
			if (this.baseModel != null && Engine.HasKey("FACEROOM_CUSTOM_BASE_TEXTURE"))
			{
				this.baseModel.material.mainTexture = Resources.Load(Engine.GetString("FACEROOM_CUSTOM_BASE_TEXTURE")) as Texture2D;
			}
			// Asks Unity to release assets that are no longer referenced, such as a base texture
			// that was just replaced.
			Resources.UnloadUnusedAssets();
		}
		else
		{
			if (this.baseModel != null)
			{
				Resources.UnloadUnusedAssets();
			}
			this.theRenderer.enabled = false;
		}
		// Runs after either branch, so in the editor this shows theRenderer even when loading was
		// skipped.
		if (Application.isEditor && this.debugLeaveInPlace)
		{
			this.theRenderer.enabled = true;
			UnityEngine.Object.Destroy(this);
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
		// On a load error this logs and stops, leaving the renderer's texture and textureLoaded
		// unchanged.
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("CUSTOM ACTOR: Texture Load failed: " + www.error);
			yield break;
		}
		this.theRenderer.material.mainTexture = www.texture;
		this.theRenderer.gameObject.SetActive(true);
		this.textureLoaded = true;
		if (this.debug)
		{
			Debug.Log("CUSTOM ACTOR: Texture Loaded successfully");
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
		if (!string.IsNullOrEmpty(bump.error))
		{
			Debug.Log("CUSTOM ACTOR: Bump Load failed: " + bump.error);
			yield break;
		}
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
