/*
 * Draws a full-width button along the bottom 64 pixels of the screen. Pressing it destroys an
 * optional object, swaps the button to a loading label, and loads the arena scene half a second
 * later.
 */
using System.Collections.Generic;
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public class DebugSinglePlayerButton : UnityEngine.MonoBehaviour
{

    public UnityEngine.GameObject destroyThisFirst;
    public bool clicked;
    public DebugSinglePlayerButton ()
    {
        
    }
    
    public virtual void OnGUI()
    {
        // The clicked flag stops a second press from destroying again or starting another load
        // coroutine.
        if (!(this.clicked)) {
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(((float)(0)), ((float)((UnityEngine.Screen.height - 64))), ((float)(UnityEngine.Screen.width)), ((float)(64))), "Single Player Arena")) {
                this.clicked = true;
                if (!(this.destroyThisFirst == null)) {
                    UnityEngine.Object.Destroy(this.destroyThisFirst);
                }
                this.StartCoroutine_Auto(this.SinglePlayer());
            }
        }
        else {
            // The return value is ignored, so this label only shows progress and does nothing when
            // pressed.
            UnityEngine.GUI.Button(new UnityEngine.Rect(((float)(0)), ((float)((UnityEngine.Screen.height - 64))), ((float)(UnityEngine.Screen.width)), ((float)(64))), "Loading Single Player Arena .. Please Wait ..");
        }
    }
    
    public virtual System.Collections.IEnumerator SinglePlayer()
    {
        // The short wait gives OnGUI a few frames to draw the loading label before the scene load
        // begins.
        yield return new UnityEngine.WaitForSeconds(0.5f);
        UnityEngine.Application.LoadLevel("ArenaSmall - Zombies");
    }
}
