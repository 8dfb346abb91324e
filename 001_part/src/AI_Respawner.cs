/*
 * Fades out and removes a dead actor's corpse. Once fadeOut is set and the AI_ActorController is
 * disabled, Update holds the body still and waits corpseTime seconds with blood streams running
 * from lost parts. It then lowers the alpha of the body, shadow, floor blood and torn parts over
 * fadeOutTime seconds, or sinks the body when shaders are off. Awake and Start record each
 * renderer's shared material and original shader and pick a transparent shader for it. When the
 * fade ends, a pooled actor has its material copies destroyed and its originals put back by
 * CleanMaterials before it is despawned to the EnemiesPool, while any other actor is destroyed
 * outright.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AI_ActorController))]
public class AI_Respawner : MonoBehaviour {

	/// <summary>
	/// Set in Awake from the required AI_ActorController; Start, Update and CleanMaterials all read
	/// its mesh, shadow and critical-damage renderers through it.
	/// </summary>
	private AI_ActorController aic;
	/// <summary>
	/// Optional; when present, its motion is stopped every frame while the corpse waits and fades.
	/// </summary>
	private ActorCharacterController acc;
	private bool startComplete;
	
	/// <summary>
	/// Set only by OnSpawned; at the end of the fade it decides between despawning to the pool and
	/// destroying the object.
	/// </summary>
	public bool createdFromPool;
	
	/// <summary>
	/// Each of these holds one renderer's original material and shader and the transparent shader
	/// swapped in during the fade.
	/// </summary>
	public RespawnerSetup actor;
	public RespawnerSetup floorBlood;
	public RespawnerSetup floorBlood2;
	public RespawnerSetup tornL;
	public RespawnerSetup tornR;
	public RespawnerSetup tornH;
	public RespawnerSetup shadow;
	
	/// <summary>
	/// Gate for the whole corpse sequence in Update; nothing happens until it is true and the AI
	/// controller is disabled.
	/// </summary>
	public bool fadeOut;
	
    /// <summary>
    /// Seconds the corpse stays fully visible before fading; it is counted down in Update.
    /// </summary>
    public float corpseTime = 8;
    /// <summary>
    /// Seconds for fadeOpacity to fall from 1 to 0; with the defaults the body fades over 2 seconds
    /// after an 8 second wait.
    /// </summary>
    public float fadeOutTime = 2;
    public float fadeOpacity = 1;
    /// <summary>
    /// Copies of corpseTime and fadeOpacity taken in Awake before any countdown, so OnSpawned can
    /// reset a reused actor.
    /// </summary>
    private float spawnCorpseTime;
    private float spawnFadeOpacity;
	
    // Back from the pool: the corpse state is put back as it was before the first death.
    public virtual void OnSpawned ()
    {
        createdFromPool = true;
        fadeOut = false;
        // Update does not run while the component is disabled.
        enabled = false;
        corpseTime = spawnCorpseTime;
        fadeOpacity = spawnFadeOpacity;
    }
	
	public virtual void Start ()
	{
		if(GetComponent(typeof(ActorCharacterController)))
		acc = (ActorCharacterController)GetComponent(typeof(ActorCharacterController));
		
		// Start runs after Awake, so aic is already set when the body's material is recorded here.
		if(aic != null)
		{
			actor.originalMaterial = aic.references.meshRenderer.sharedMaterial;
			actor.originalShader = aic.references.meshRenderer.sharedMaterial.shader;
			// MEDIUM and HIGH shader levels use the clothes transparent shader for the body; any
			// other level uses the vertex-color one.
			if(Engine.options.shaders == ENGINELEVEL.MEDIUM || Engine.options.shaders == ENGINELEVEL.HIGH)
			actor.transparentShader = Shader.Find ("Transparent Player Clothes");
			else
			actor.transparentShader = Shader.Find ("Mobile/Transparent/Vertex Color");
		}
	}

	
	public virtual void Awake () 
	{
		// Captured before anything can change them, so OnSpawned can restore the inspector values.
		spawnCorpseTime = corpseTime;
		spawnFadeOpacity = fadeOpacity;
		if(GetComponent(typeof(AI_ActorController)) != null)
		{
		
			aic = (AI_ActorController)GetComponent(typeof(AI_ActorController));
			
			// The two floor blood objects may be absent and are recorded only when set.
			if(aic.criticalDamage.floorBlood != null)
			{
				floorBlood.originalMaterial = aic.criticalDamage.floorBlood.renderer.sharedMaterial;
				floorBlood.originalShader = aic.criticalDamage.floorBlood.renderer.sharedMaterial.shader;
				floorBlood.transparentShader = Shader.Find ("Mobile/Transparent/Vertex Color");
			}
			
			if(aic.criticalDamage.floorBlood2 != null)
			{
				floorBlood2.originalMaterial = aic.criticalDamage.floorBlood2.renderer.sharedMaterial;
				floorBlood2.originalShader = aic.criticalDamage.floorBlood2.renderer.sharedMaterial.shader;
				floorBlood2.transparentShader = Shader.Find ("Mobile/Transparent/Vertex Color");
			}
			
			tornL.originalMaterial = aic.criticalDamage.leftLimbTorn.renderer.sharedMaterial;
			tornL.originalShader = aic.criticalDamage.leftLimbTorn.renderer.sharedMaterial.shader;
			tornL.transparentShader = Shader.Find ("Transparent Player Clothes");
			
			tornR.originalMaterial = aic.criticalDamage.rightLimbTorn.renderer.sharedMaterial;
			tornR.originalShader = aic.criticalDamage.rightLimbTorn.renderer.sharedMaterial.shader;
			tornR.transparentShader = Shader.Find ("Transparent Player Clothes");
			
			tornH.originalMaterial = aic.criticalDamage.headTorn.renderer.sharedMaterial;
			tornH.originalShader = aic.criticalDamage.headTorn.renderer.sharedMaterial.shader;
			tornH.transparentShader = Shader.Find ("Transparent Player Clothes");
			
			shadow.originalMaterial = aic.references.shadowRenderer.sharedMaterial;
			shadow.originalShader = aic.references.shadowRenderer.sharedMaterial.shader;
			shadow.transparentShader = Shader.Find ("Mobile/Transparent/Vertex Color");
		}
		startComplete = true;
	}
	
	public virtual void Update () 
	{
		// Runs only for a dead actor: fadeOut set and the AI controller disabled.
		if(fadeOut && aic.enabled == false)
		{
			// Kinematic, so physics no longer moves the corpse during the wait and the fade.
			if(this.rigidbody != null)
			this.rigidbody.isKinematic = true;
			
			if(acc != null)
			acc.Stop ();
			
			// Two phases: while corpseTime is above zero it counts down; after that fadeOpacity
			// drops to zero, then the actor is removed.
			if(corpseTime <= 0)
			{
				if(fadeOpacity > 0)
				{
					// The per-frame step scales with fadeOutTime: at 60 fps with fadeOutTime 2,
					// each frame removes about 0.0083, reaching 0 after about 120 frames.
					fadeOpacity -= Time.deltaTime/fadeOutTime;
					
					// Blood streams are switched off for as long as the fade runs.
					if(aic.criticalDamage.rightLimbStreamEmitter != null)
					aic.criticalDamage.rightLimbStreamEmitter.emit = false;
						
					if(aic.criticalDamage.leftLimbStreamEmitter != null)
					aic.criticalDamage.leftLimbStreamEmitter.emit = false;
					
					if(aic.criticalDamage.headStreamEmitter != null)
					aic.criticalDamage.headStreamEmitter.emit = false;
					
					// Swap the shaders of both the enemy's mesh, its shadow and its blood
					if(Engine.options.shaders != ENGINELEVEL.NONE)
					{
						// Reading .material gives this renderer its own material copy, so the
						// shader and colour changes do not reach other actors sharing the asset;
						// the check avoids reassigning the shader every frame.
						if(aic.references.meshRenderer.material.shader != actor.transparentShader) 
						aic.references.meshRenderer.material.shader = actor.transparentShader;
						
						if(aic.references.shadowRenderer != null && aic.references.shadowRenderer.material.shader != shadow.transparentShader) 
						aic.references.shadowRenderer.material.shader = shadow.transparentShader;
						
						if(aic.criticalDamage.floorBlood != null && aic.criticalDamage.floorBlood.renderer.material.shader != floorBlood.transparentShader) 
						aic.criticalDamage.floorBlood.renderer.material.shader = floorBlood.transparentShader;
						
						if(aic.criticalDamage.floorBlood2 != null && aic.criticalDamage.floorBlood2.renderer.material.shader != floorBlood2.transparentShader) 
						aic.criticalDamage.floorBlood2.renderer.material.shader = floorBlood2.transparentShader;
						
						if(aic.criticalDamage.leftLimbTorn.renderer.material.shader != tornL.transparentShader) 
						aic.criticalDamage.leftLimbTorn.renderer.material.shader = tornL.transparentShader;
						
						if(aic.criticalDamage.rightLimbTorn.renderer.material.shader != tornR.transparentShader) 
						aic.criticalDamage.rightLimbTorn.renderer.material.shader = tornR.transparentShader;
						
						if(aic.criticalDamage.headTorn.renderer.material.shader != tornH.transparentShader) 
						aic.criticalDamage.headTorn.renderer.material.shader = tornH.transparentShader;
						
						// Change the opacity of both the enemy's mesh, its shadow and its blood
						Color tempColor = aic.references.meshRenderer.material.color;
						// The body alpha follows fadeOpacity directly, from 1 down to 0.
						tempColor.a = fadeOpacity;
						aic.references.meshRenderer.material.color = tempColor;
						
						if(aic.references.shadowRenderer != null)
						{
							Color shadowColor = aic.references.shadowRenderer.material.color;
							// Capped at 0.5, so the shadow stays at half alpha until fadeOpacity
							// drops below 0.5 and then fades along with it.
							shadowColor.a = Mathf.Clamp(fadeOpacity, 0,0.5f);
							aic.references.shadowRenderer.material.color = shadowColor;
						}
						
						if(aic.criticalDamage.floorBlood != null)
						{
							Color floorBloodColor = aic.criticalDamage.floorBlood.renderer.material.color;
							// Floor blood is capped at 0.333 in the same way.
							floorBloodColor.a = Mathf.Clamp(fadeOpacity, 0,0.333f);
							aic.criticalDamage.floorBlood.renderer.material.color = floorBloodColor;
						}
						
						if(aic.criticalDamage.floorBlood2 != null)
						{
							Color floorBloodColor2 = aic.criticalDamage.floorBlood2.renderer.material.color;
							floorBloodColor2.a = Mathf.Clamp(fadeOpacity, 0,0.333f);
							aic.criticalDamage.floorBlood2.renderer.material.color = floorBloodColor2;
						}
						
						Color tornLColor = aic.criticalDamage.leftLimbTorn.renderer.material.color;
						tornLColor.a = Mathf.Clamp(fadeOpacity, 0,0.5f);
						aic.criticalDamage.leftLimbTorn.renderer.material.color = tornLColor;
						
						Color tornRColor = aic.criticalDamage.rightLimbTorn.renderer.material.color;
						tornRColor.a = Mathf.Clamp(fadeOpacity, 0,0.5f);
						aic.criticalDamage.rightLimbTorn.renderer.material.color = tornRColor;
						
						Color tornHColor = aic.criticalDamage.headTorn.renderer.material.color;
						tornHColor.a = Mathf.Clamp(fadeOpacity, 0,0.5f);
						aic.criticalDamage.headTorn.renderer.material.color = tornHColor;
					}
					else // Else, just move the enemy objects below the ground, so they can't be seen
					{
						// Sinks 0.2 units per second; with fadeOutTime 2 and a starting opacity of
						// 1, the body ends about 0.4 units lower.
						float yPos = transform.position.y;
						yPos -= 0.2f * Time.deltaTime;
						Vector3 tempPos = transform.position;
						tempPos.y = yPos;
						transform.position = tempPos;
					}
					
				}
				else
				{
					// Reached once fadeOpacity is zero or below.
					if(createdFromPool)
					{
						// Materials are swapped only when shaders are on, so only then are the
						// copies destroyed and the originals restored before the object returns to
						// the pool.
						if(Engine.options.shaders != ENGINELEVEL.NONE)
						CleanMaterials ();
						
						PathologicalGames.PoolManager.Pools["EnemiesPool"].Despawn (transform);
					}
					else
					{
					// An enemy is ALWAYS created from a pool by the game,
					// this is used in case the enemy was created from other routes
						Destroy (aic.references.meshRenderer.material);
						if(aic.references.shadowRenderer != null)
						Destroy (aic.references.shadowRenderer.material);
						if(aic.criticalDamage.floorBlood != null)
						Destroy (aic.criticalDamage.floorBlood.renderer.material);
						if(aic.criticalDamage.floorBlood2 != null)
						Destroy (aic.criticalDamage.floorBlood2.renderer.material);
						Destroy (aic.criticalDamage.leftLimbTorn.renderer.material);
						Destroy (aic.criticalDamage.rightLimbTorn.renderer.material);
						Destroy (aic.criticalDamage.headTorn.renderer.material);
						
						// The material copies are destroyed first, then the renderers, then the
						// object itself.
						Destroy (aic.references.meshRenderer);
						if(aic.references.shadowRenderer != null)
						Destroy (aic.references.shadowRenderer);
						if(aic.criticalDamage.floorBlood != null)
						Destroy (aic.criticalDamage.floorBlood.renderer);
						if(aic.criticalDamage.floorBlood2 != null)
						Destroy (aic.criticalDamage.floorBlood2.renderer);
						Destroy (aic.criticalDamage.leftLimbTorn.renderer);
						Destroy (aic.criticalDamage.rightLimbTorn.renderer);
						Destroy (aic.criticalDamage.headTorn.renderer);
						
						Destroy (gameObject);
					}
				}
			}
			else
			{
				// Counts down in seconds; with corpseTime 8 the fade starts about 8 seconds after
				// death.
				corpseTime -= Time.deltaTime;
				
				// Re-enabled on every waiting frame, so each lost part that has an emitter keeps
				// streaming until the fade begins.
				if(aic.criticalDamage.headGone && aic.criticalDamage.headStreamEmitter != null)
				aic.criticalDamage.headStreamEmitter.emit = true;
				
				if(aic.criticalDamage.leftLimbGone && aic.criticalDamage.leftLimbStreamEmitter != null)
				aic.criticalDamage.leftLimbStreamEmitter.emit = true;
				
				if(aic.criticalDamage.rightLimbGone && aic.criticalDamage.rightLimbStreamEmitter != null)
				aic.criticalDamage.rightLimbStreamEmitter.emit = true;
			}
		}
	}
	
	/// <summary>
	/// Destroys the per-renderer material copies made during the fade and puts back the materials
	/// recorded in Awake and Start, so the actor uses its original materials when reused; Update
	/// calls it just before despawning.
	/// </summary>
	public virtual void CleanMaterials()
	{
		Destroy (aic.references.meshRenderer.material);
		if(aic.references.shadowRenderer != null)
		Destroy (aic.references.shadowRenderer.material);
		
		if(createdFromPool)
		{
			if(aic.criticalDamage.floorBlood != null)
			Destroy (aic.criticalDamage.floorBlood.renderer.material);
			if(aic.criticalDamage.floorBlood2 != null)
			Destroy (aic.criticalDamage.floorBlood2.renderer.material);
		}
	
		Destroy (aic.criticalDamage.leftLimbTorn.renderer.material);
		Destroy (aic.criticalDamage.rightLimbTorn.renderer.material);
		Destroy (aic.criticalDamage.headTorn.renderer.material);
		
		aic.references.meshRenderer.material = actor.originalMaterial;
		
		if(aic.references.shadowRenderer != null)
		aic.references.shadowRenderer.material = shadow.originalMaterial;
		
		if(aic.criticalDamage.floorBlood != null)
		aic.criticalDamage.floorBlood.renderer.material = floorBlood.originalMaterial;
		
		if(aic.criticalDamage.floorBlood2 != null)
		aic.criticalDamage.floorBlood2.renderer.material = floorBlood2.originalMaterial;
		
		aic.criticalDamage.leftLimbTorn.renderer.material = tornL.originalMaterial;
		aic.criticalDamage.rightLimbTorn.renderer.material = tornR.originalMaterial;
		aic.criticalDamage.headTorn.renderer.material = tornH.originalMaterial;
	}
}
