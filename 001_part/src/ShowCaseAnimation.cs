/*
 * Runs an animation viewer that plays one of the clips named in animations on two character rigs
 * at once, a plain body and an armoured body, and switches clips in step. Arrow keys move through
 * the list and number keys toggle the sword, the shield and the armour. Every frame, Update
 * rebuilds the clip name through GetAnimationName, cross-blends both rigs when something changed,
 * and then fires sounds through the four cue methods. The cue methods read the clip's playhead and
 * use shared timers to do this. previousAnimationName is written at the end of each Update, so the
 * rest of the frame can see whether the clip has just changed.
 */
using UnityEngine;

[System.Serializable]

public class showCaseAnimation:MonoBehaviour {
	/*
	Certainly, i've added more complexity to this simple script than what this specific example requires.
	The purpose is to give you a flexible code that can be build upon for implementing more complex use of animations.
	*/
	public string[] animations;
	/// <summary>
	/// Index into animations. The arrow keys wrap it at both ends.
	/// </summary>
	private int currentAnimationID;
	/// <summary>
	/// currentAnimationName is the list entry, possibly with "Sword" appended, and is the clip
	/// actually playing. previousAnimationName is the one that played last frame.
	/// </summary>
	private string currentAnimationName,previousAnimationName;
	private bool showSword=true,showShield=true;
	/// <summary>
	/// True while the armoured mesh is shown instead of the plain one. It also adds the armour
	/// noise cues.
	/// </summary>
	private bool armorPlate;
	
	public Transform adventurer,adventurerArmor;
	public Transform sword,shield;
	public Transform[] footStepAudio;
	public Transform[] footStepAudioRun;
	/// <summary>
	/// Shared by FootStepSound and FootStepRunSound, so a run step and a walk step less than 0.4 s
	/// apart cannot both play.
	/// </summary>
	float lastFootStepTime;
	/// <summary>
	/// Armed flag for footsteps. A cue clears it, and Update re-arms it 0.4 s after the last step.
	/// </summary>
	bool footStepToogle=true;
	public Transform swooshAudio;
	float lastSwooshTime;
	bool swooshToogle=true;
	public Transform noiseAudio;
	float lastNoiseTime;
	bool noiseToogle=true;
	public Transform treasureChest,lever;
	
	public void Start() {
		currentAnimationID=0;
		currentAnimationName=GetAnimationName(animations[currentAnimationID]);
		previousAnimationName=currentAnimationName;
		// Only the current clip is raised to full weight. Both rigs must have clips with these
		// names, since every later switch blends both of them.
		adventurer.animation.Blend(currentAnimationName,1);
	}
	
	public void Update() {
		guiText.text="Press left and right arrow keys to switch animations. Currently playing: ";
		guiText.text+=currentAnimationName;
		// Set by any input that can change the resolved clip name or the visible rig, and handled
		// once further down.
		bool animationSwitched=false;
		
		if(Input.GetKeyDown(KeyCode.RightArrow)) {
			animationSwitched=true;
			currentAnimationID++;
			if(currentAnimationID>=animations.Length)
				currentAnimationID=0;
		}
		
		if(Input.GetKeyDown(KeyCode.LeftArrow)) {
			animationSwitched=true;
			currentAnimationID--;
			if(currentAnimationID<0)
				currentAnimationID=animations.Length-1;
		}
		
		// Toggling the sword counts as a switch because GetAnimationName adds or drops the "Sword"
		// suffix, for example walk to walkSword.
		if(Input.GetKeyDown(KeyCode.Alpha1)) {
			if(showSword==true) {
				showSword=false;
				animationSwitched=true;
				sword.renderer.enabled=false;
			} else {
				showSword=true;
				animationSwitched=true;
				sword.renderer.enabled=true;
			}
		}
		
		// The shield only changes what is visible and never changes a clip name, so no blend is
		// needed.
		if(Input.GetKeyDown(KeyCode.Alpha2)) {
			if(showShield==true) {
				showShield=false;
				shield.renderer.enabled=false;
			} else {
				showShield=true;
				shield.renderer.enabled=true;
			}
		}
		
		// Armour swaps which rig's mesh renders. Both rigs keep animating, so the hidden one stays
		// in sync.
		if(Input.GetKeyDown(KeyCode.Alpha3)) {
			if(armorPlate==false) {
				adventurerArmor.Find("adventureArmor").renderer.enabled=true;
				adventurer.Find("adventurer").renderer.enabled=false;
				armorPlate=true;
			} else {
				adventurerArmor.Find("adventureArmor").renderer.enabled=false;
				adventurer.Find("adventurer").renderer.enabled=true;
				armorPlate=false;
			}
			animationSwitched=true;
		}
		
		if(animationSwitched) {
			currentAnimationName=GetAnimationName(animations[currentAnimationID]);
			float normalizedTime;
			// One-shot clips restart from 0. Looping clips keep the old playhead so the gait stays
			// in phase. For example, walk at 2.6 becomes walkSword at 2.6.
			if(GetRewind(currentAnimationName))
				normalizedTime=0;
			else
				normalizedTime=adventurer.animation[previousAnimationName].normalizedTime;
			// Previous goes to 0 before current goes to 1. When the name did not change, as with
			// an armour toggle, the same clip therefore ends at full weight instead of zero.
			adventurer.animation.Blend(previousAnimationName,0);
			adventurer.animation.Blend(currentAnimationName,1);
			adventurer.animation[currentAnimationName].normalizedTime=normalizedTime;
			adventurerArmor.animation.Blend(previousAnimationName,0);
			adventurerArmor.animation.Blend(currentAnimationName,1);
			adventurerArmor.animation[currentAnimationName].normalizedTime=normalizedTime;
			// The chest and lever props render only while their matching clip is selected. They
			// are re-evaluated only on a switch.
			if(currentAnimationName=="openChest") {
				treasureChest.renderer.enabled=true;
				treasureChest.GetChild(0).renderer.enabled=true;
			} else {
				treasureChest.renderer.enabled=false;
				treasureChest.GetChild(0).renderer.enabled=false;
			}
			if(currentAnimationName=="pullLever" || currentAnimationName=="pullLeverBack") {
				lever.GetChild(0).renderer.enabled=true;
				lever.GetChild(1).renderer.enabled=true;
			} else {
				lever.GetChild(0).renderer.enabled=false;
				lever.GetChild(1).renderer.enabled=false;
			}
		}
		
		// Re-arm each sound 0.4 s after it last played, so a cue window up to 0.2 wide fires only
		// once per pass.
		if(Time.time>lastFootStepTime+0.4f)
			footStepToogle=true;
		
		if(Time.time>lastSwooshTime+0.4f)
			swooshToogle=true;
		
		if(Time.time>lastNoiseTime+0.4f)
			noiseToogle=true;
		
		// Each case lists the playhead fractions (0 to 1 within one loop) at which its sounds
		// should fire. The sound methods compare these values against the current fraction.
		switch(currentAnimationName) {
		case "walk":
		case "walkSword":
		case "run":
		case "runSword":
		case "strafeR":
		case "strafeRSword":
		case "strafeL":
		case "strafeLSword":
		case "crouchWalk":
		case "crouchWalkSword":
		case "crouchStrafeR":
		case "crouchStrafeRSword":
		case "crouchStrafeL":
		case "crouchStrafeLSword":
			// Walking cycles step twice per loop, near the end and near the middle.
			FootStepSound(0.95f);
			FootStepSound(0.45f);
			if(armorPlate) {
				NoiseSound(0.95f);
				NoiseSound(0.45f);
			}
			break;
		
		case "sprint":
		case "sprintSword":
		case "crouchRun":
		case "crouchRunSword":
			FootStepRunSound(0.95f);
			FootStepRunSound(0.45f);
			if(armorPlate) {
				NoiseSound(0.95f);
				NoiseSound(0.45f);
			}
			break;
		
		case "jump":
			FootStepSound(0.55f);
			if(armorPlate)
				NoiseSound(0.55f);
			break;
		
		case "swordStrike1":
			// The check is true only on the first frame of the clip, because previousAnimationName
			// catches up at the end of Update. Showing the sword here sets showSword, which later
			// switches pick up as Sword-suffixed names.
			if(currentAnimationName!=previousAnimationName && !showSword) {
				showSword=true;
				sword.renderer.enabled=true;
			}
			SwooshSound(0.3f);
			break;
		
		case "swordStrike1Stuck":
			if(currentAnimationName!=previousAnimationName && !showSword) {
				showSword=true;
				sword.renderer.enabled=true;
			}
			SwooshSound(0.3f);
			FootStepRunSound(0.8f);
			FootStepSound(0.95f);
			if(armorPlate)
				NoiseSound(0.8f);
			break;
		
		case "swordStrike2":
			if(currentAnimationName!=previousAnimationName && !showSword) {
				showSword=true;
				sword.renderer.enabled=true;
			}
			SwooshSound(0.4f);
			break;
		
		case "swordStrike3":
			if(currentAnimationName!=previousAnimationName && !showSword) {
				showSword=true;
				sword.renderer.enabled=true;
			}
			FootStepRunSound(0.1f);
			FootStepRunSound(0.28f);
			FootStepRunSound(0.4f);
			FootStepSound(0.8f);
			FootStepSound(0.95f);
			SwooshSound(0.5f);
			if(armorPlate) {
				NoiseSound(0.28f);
				NoiseSound(0.8f);
			}
			break;
		
		case "die1":
			// Dying hides both props once on entry. Switching afterwards to walk therefore
			// resolves to plain "walk", because showSword is now false.
			if(currentAnimationName!=previousAnimationName) {
				if(showShield) {
					showShield=false;
					shield.renderer.enabled=false;
				}
				if(showSword) {
					showSword=false;
					sword.renderer.enabled=false;
				}
			}
			FootStepRunSound(0.48f);
			FootStepSound(0.8f);
			if(armorPlate) {
				NoiseSound(0.48f);
				NoiseSound(0.8f);
			}
			break;
		
		case "die2":
			if(currentAnimationName!=previousAnimationName) {
				if(showShield) {
					showShield=false;
					shield.renderer.enabled=false;
				}
				if(showSword) {
					showSword=false;
					sword.renderer.enabled=false;
				}
			}
			FootStepRunSound(0.43f);
			FootStepSound(0.8f);
			if(armorPlate) {
				NoiseSound(0.43f);
				NoiseSound(0.8f);
			}
			break;
		
		case "shieldBlock":
			if(currentAnimationName!=previousAnimationName) {
				if(!showShield) {
					showShield=true;
					shield.renderer.enabled=true;
				}
				if(!showSword) {
					showSword=true;
					sword.renderer.enabled=true;
				}
			}
			break;
		
		case "openChest":
			if(currentAnimationName!=previousAnimationName) {
				if(showShield) {
					showShield=false;
					shield.renderer.enabled=false;
				}
				if(showSword) {
					showSword=false;
					sword.renderer.enabled=false;
				}
			}
			// The chest's own "open" clip is slaved to the character's playhead every frame, so
			// lid and hands move together. It is started only if it is not already playing.
			if(!treasureChest.animation.IsPlaying("open"))
				treasureChest.animation.Play("open");
			treasureChest.animation["open"].normalizedTime=adventurer.animation["openChest"].normalizedTime;
			break;
		
		case "swordStance":
			if(currentAnimationName!=previousAnimationName && !showSword) {
				showSword=true;
				sword.renderer.enabled=true;
			}
			break;
		
		case "pullLever":
		case "pullLeverBack":
			if(currentAnimationName!=previousAnimationName) {
				if(showShield) {
					showShield=false;
					shield.renderer.enabled=false;
				}
				if(showSword) {
					showSword=false;
					sword.renderer.enabled=false;
				}
			}
			// Same slaving as the chest. Each lever direction has its own lever clip, driven by
			// the character's matching clip.
			if(currentAnimationName=="pullLever") {
				if(!lever.animation.IsPlaying("leverPull"))
					lever.animation.Play("leverPull");
				lever.animation["leverPull"].normalizedTime=adventurer.animation["pullLever"].normalizedTime;
			} else {
				if(!lever.animation.IsPlaying("leverPullBack"))
					lever.animation.Play("leverPullBack");
				lever.animation["leverPullBack"].normalizedTime=adventurer.animation["pullLeverBack"].normalizedTime;
			}
			break;
		}
		// This must be the last step. It closes the one-frame window for the entry checks above
		// and sets which clip the next switch fades out.
		previousAnimationName=currentAnimationName;
	}
	
	/// <summary>
	/// Appends "Sword" only while the sword is shown and only to the listed locomotion and idle
	/// names. Every other name is returned unchanged, so for example "jump" stays "jump".
	/// </summary>
	public string GetAnimationName(string animationName) {
		if(showSword) {
			switch(animationName) {
			case "idle":
			case "walk":
			case "run":
			case "sprint":
			case "strafeR":
			case "strafeL":
			case "crouch":
			case "crouchWalk":
			case "crouchRun":
			case "crouchStrafeR":
			case "crouchStrafeL":
				//Adding "sword" to names that use both sword and shield, and those for which the base animations also exist without the sword
				animationName+="Sword";
				break;
			}
		}
		return animationName;
	}
	
	/// <summary>
	/// True for clips that should restart from 0 when selected. Names not listed keep the previous
	/// clip's playhead.
	/// </summary>
	public bool GetRewind(string animationName) {
		switch(animationName) {
		case "jump": //A jump animation looks better if we return the start of it.
		case "swordStance":
		case "swordStrike1":
		case "swordStrike1Stuck":
		case "swordStrike2":
		case "swordStrike3":
		case "die1":
		case "die2":
		case "openChest":
		case "pullLever":
		case "pullLeverBack":
			return true;
		}
		return false;
	}
	
	public void FootStepSound(float normalizedTime) {
		// Only the fractional part of the playhead is used, so looping clips cue every cycle. For
		// example, 3.93 gives 0.93, which is within 0.1 of 0.95 and plays a step.
		float footStepTime=adventurer.animation[currentAnimationName].normalizedTime-Mathf.Floor(adventurer.animation[currentAnimationName].normalizedTime);
		if(Mathf.Abs(footStepTime-normalizedTime)<0.1f && footStepToogle) {
			// Picks one of the footstep sources at random and varies its pitch and volume, so
			// repeated steps do not sound identical.
			int i=(int)Mathf.Floor(Random.value*footStepAudio.Length);
			footStepAudio[i].audio.Play();
			footStepAudio[i].audio.pitch=Random.Range(0.65f,0.75f);
			footStepAudio[i].audio.volume=Random.Range(0.45f,0.55f);
			lastFootStepTime=Time.time;
			footStepToogle=false;
		}
	}
	
	public void FootStepRunSound(float normalizedTime) {
		float footStepTime=adventurer.animation[currentAnimationName].normalizedTime-Mathf.Floor(adventurer.animation[currentAnimationName].normalizedTime);
		if(Mathf.Abs(footStepTime-normalizedTime)<0.1f && footStepToogle) {
			// Run steps use their own source list and a higher pitch and volume range, but the
			// same armed flag and timer as walk steps.
			int i=(int)Mathf.Floor(Random.value*footStepAudioRun.Length);
			footStepAudioRun[i].audio.Play();
			footStepAudioRun[i].audio.pitch=Random.Range(0.75f,0.85f);
			footStepAudioRun[i].audio.volume=Random.Range(0.65f,0.75f);
			lastFootStepTime=Time.time;
			footStepToogle=false;
		}
	}
	
	public void SwooshSound(float normalizedTime) {
		float swooshTime=adventurer.animation[currentAnimationName].normalizedTime-Mathf.Floor(adventurer.animation[currentAnimationName].normalizedTime);
		// The swoosh has its own flag and timer, so it never suppresses or is suppressed by
		// footsteps.
		if(Mathf.Abs(swooshTime-normalizedTime)<0.1f && swooshToogle) {
			swooshAudio.audio.Play();
			swooshAudio.audio.pitch=Random.Range(0.9f,1.2f);
			swooshAudio.audio.volume=Random.Range(0.65f,0.75f);
			lastSwooshTime=Time.time;
			swooshToogle=false;
		}
	}
	
	public void NoiseSound(float normalizedTime) {
		float noiseTime=adventurer.animation[currentAnimationName].normalizedTime-Mathf.Floor(adventurer.animation[currentAnimationName].normalizedTime);
		// The armour noise is gated independently, which lets it play on the same cue as a
		// footstep.
		if(Mathf.Abs(noiseTime-normalizedTime)<0.1f && noiseToogle) {
			noiseAudio.audio.Play();
			noiseAudio.audio.pitch=Random.Range(1.0f,1.3f);
			noiseAudio.audio.volume=Random.Range(0.65f,0.75f);
			lastNoiseTime=Time.time;
			noiseToogle=false;
		}
	}
}
