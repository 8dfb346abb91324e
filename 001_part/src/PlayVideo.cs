/*
 * Plays a fullscreen handheld movie when the object starts, then waits one second and asks for the
 * configured level. Awake turns off running in the background. LoadNextLevel uses a private flag
 * so each instance requests the level load at most once.
 */
using System.Collections.Generic;
using System;
using Boo.Lang.Runtime;

[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource))]
[System.Serializable]
public class PlayVideo : UnityEngine.MonoBehaviour
{

    public string mobileVideoFilename;
    public bool userCanEscapeMovie;
    public string levelToLoad;
    public bool debug;
    private bool restrictLevelLoad;
    public PlayVideo ()
    {
        this.mobileVideoFilename = "xxx.mp4";
        this.levelToLoad = String.Empty;
        this.debug = true;
    }
    
    public virtual void Awake()
    {
        UnityEngine.Application.runInBackground = false;
    }
    
    public virtual void LoadNextLevel()
    {
        // restrictLevelLoad is set before loading, so any later call, from Start or elsewhere,
        // returns without loading again.
        if (!(this.restrictLevelLoad)) {
            this.restrictLevelLoad = true;
            if (this.debug) {
                UnityEngine.Debug.Log(RuntimeServices.op_Addition("PLAYVIDEO - Loading Level: ", this.levelToLoad));
            }
            Engine.LoadLevel(this.levelToLoad);
        }
    }
    
    public virtual System.Collections.IEnumerator Start()
    {
        if (this.debug) {
            UnityEngine.Debug.Log(RuntimeServices.op_Addition("PLAYVIDEO - Mobile: Playing Clip ", this.mobileVideoFilename));
        }
        UnityEngine.Handheld.PlayFullScreenMovie(this.mobileVideoFilename, UnityEngine.Color.black, UnityEngine.FullScreenMovieControlMode.Full);
        // The one-second wait starts after the movie call returns and ends before the next level
        // is requested.
        yield return new UnityEngine.WaitForSeconds(((float)(1)));
        this.LoadNextLevel();
    }
}
