/*
 * Each physics step, decides whether the engine's cursor is shown, from the build type, joystick
 * count, dialog and menu state and the loaded level's name.
 */
using UnityEngine;

//SUB-ENGINE (v1.02)
//Shows or hides the engine's cursor depending on platform, input devices, UI state and the loaded level.

[System.Serializable]
public class SubEngine : MonoBehaviour {
	
	public virtual void  FixedUpdate (){
		// && binds tighter than ||, giving four cases. The cursor shows on desktop with no
		// joysticks while a dialog runs, the mission thread UI shows or the game is paused. It
		// also shows with joysticks after a dialog ends if that UI shows or the game is paused,
		// and on the four named levels when on desktop or with a joystick. Mobile without a
		// joystick on ChooseProfile hides it.
		if(Engine.build == ENGINEBUILD.DESKTOP && Engine.com.cursor.joystickCount == 0
		   && (!DialogUI.ended || MissionThreadUI.showing || MainUI.paused)
		   || (Engine.com.cursor.joystickCount > 0 && DialogUI.ended && (MissionThreadUI.showing || MainUI.paused)
		   || ((Engine.build == ENGINEBUILD.DESKTOP || Engine.com.cursor.joystickCount > 0) && Application.loadedLevelName == "ChooseProfile")
		   || ((Engine.build == ENGINEBUILD.DESKTOP || Engine.com.cursor.joystickCount > 0) && Application.loadedLevelName == "FaceRoom")
		   || ((Engine.build == ENGINEBUILD.DESKTOP || Engine.com.cursor.joystickCount > 0) && Application.loadedLevelName == "VoiceRoom")
		   || (Engine.build == ENGINEBUILD.DESKTOP || Engine.com.cursor.joystickCount > 0) && Application.loadedLevelName == "WelleNexLogin")) Engine.com.cursor.show = true;
		else Engine.com.cursor.show = false;
	}
	
	public virtual void  OnGUI (){
		// While paused, the check is also rerun on each GUI event, so it does not rely on physics
		// steps alone.
		if(MainUI.paused) FixedUpdate();
	}
	
	public virtual void Main (){}
}
