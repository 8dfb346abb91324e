/*
 * Defines dialog lines with optional per-language overrides, and a scene component that holds an
 * array of them and prepares them when it starts. On Start, the component resets each line's
 * timeout and looks up the speaking actor and look-at target by scene object name. It then
 * replaces the default title, text and audio path with any non-empty override for the current
 * DialogLocalization.language. Finally it tells MiniDialogUI to force other dialogs to end or to
 * recache. On destroy, it stops MiniDialogUI's audio if it is the current dialog and starts the
 * UI's "RechacheAfterOneFrame" coroutine by name.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class MiniDialogThread
{
public string title = "Actor Name";
public string text = "Conversation";
public string audiopath = "Audio/";
public string findActorTalking;
/// <summary>
/// Filled in Start from findActorTalking when the found object has an NPC component; at most one of
/// actorTalking and actorTalkingAI is set by that lookup.
/// </summary>
public NPC actorTalking;
public AI_ActorController actorTalkingAI;
public string findTransformToLookAt;
public Transform lookAt;
public float duration = 5;
/// <summary>
/// Not saved with the scene; Start copies duration into it, so each play begins from the full
/// duration.
/// </summary>
[NonSerialized] public float timeout;
/// <summary>
/// Each field of a language's data replaces the matching default only when it is non-empty, so a
/// translation can override the text alone and keep the default audio path.
/// </summary>
public MiniDialogThreadLocalizations localizations = new MiniDialogThreadLocalizations();
}
[System.Serializable]
public class MiniDialogThreadLocalizations
{
public MiniDialogThreadLocalData chinese = new MiniDialogThreadLocalData();
public MiniDialogThreadLocalData korean = new MiniDialogThreadLocalData();
public MiniDialogThreadLocalData japanese = new MiniDialogThreadLocalData();
public MiniDialogThreadLocalData german = new MiniDialogThreadLocalData();
public MiniDialogThreadLocalData french = new MiniDialogThreadLocalData();
public MiniDialogThreadLocalData spanish = new MiniDialogThreadLocalData();
public MiniDialogThreadLocalData italian = new MiniDialogThreadLocalData();
public MiniDialogThreadLocalData portuguese = new MiniDialogThreadLocalData();
public MiniDialogThreadLocalData russian = new MiniDialogThreadLocalData();
}
[System.Serializable]
public class MiniDialogThreadLocalData
{
public string title = string.Empty;
public string text = string.Empty;
public string audiopath = string.Empty;
}
[System.Serializable]
public class MiniDialog : MonoBehaviour
{
public bool tellMiniDialogUiToRecacheAtStart = true;
public bool ignoreRangeAndPlay;
/// <summary>
/// Radius of the white wire sphere drawn around the object when it is selected in the editor.
/// </summary>
public float range = 8;
public int currentScreen;
public bool playOnceAndDestroy = true;
public bool forceOtherDialogsToEndEarly;
public GameObject[] createObjectsAtEnd;
public bool justPlayed;
public bool isTranslating;
public MiniDialogThread[] thread = new MiniDialogThread[1];
public virtual void OnDrawGizmosSelected()
{
    Gizmos.DrawIcon( transform.position, "MiniDialog icon.png", true );
    Gizmos.color = Color.white;
    Gizmos.DrawWireSphere( transform.position, range );
}
public virtual void OnDestroy()
{
    // MiniDialogUI.com is checked first because this dialog can be destroyed when no UI instance
    // exists.
    if( MiniDialogUI.com != null ){
        if( MiniDialogUI.com.currentDialog == this ){
            Debug.Log( "MINI DIALOG: Force Stop MiniDialog Audio." );
            if( MiniDialogUI.com.audio != null ){
                MiniDialogUI.com.audio.Stop();
            }
        }
        // The coroutine is started by its string name on the UI's own MonoBehaviour, so it keeps
        // running after this object is gone.
        MiniDialogUI.com.StartCoroutine( "RechacheAfterOneFrame" );
    }
}
public virtual void Awake()
{
    gameObject.tag = "MiniDialog";
}
public virtual void Start()
{
    int i = 0;
    int threadCount = thread.Length;
    for( ; i < threadCount; ++i ){
        MiniDialogThread e = thread[ i ];
        if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( e, null ) == false ){
            // timeout is the countdown field and duration is the configured length; each non-null
            // thread is reset here.
            e.timeout = e.duration;
        }
    }
    if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( thread, null ) == false && thread.Length > 0 ){
        int i_ = 0;
        int threadCount_ = thread.Length;
        for( ; i_ < threadCount_; ++i_ ){
            MiniDialogThread t = thread[ i_ ];
            if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( t, null ) == false ){
                // When an object with this name exists, an NPC component takes precedence over
                // AI_ActorController, and the other reference is cleared. If neither component is
                // found, both references keep their serialized values.
                if( t.findActorTalking != string.Empty && GameObject.Find( t.findActorTalking ) != null ){
                    if( GameObject.Find( t.findActorTalking ).GetComponent( typeof(NPC) ) != null ){
                        t.actorTalking = (NPC)GameObject.Find( t.findActorTalking ).GetComponent( typeof(NPC) );
                        t.actorTalkingAI = null;
                    } else if( GameObject.Find( t.findActorTalking ).GetComponent( typeof(AI_ActorController) ) != null ){
                        t.actorTalking = null;
                        t.actorTalkingAI = (AI_ActorController)GameObject.Find( t.findActorTalking ).GetComponent( typeof(AI_ActorController) );
                    }
                }
                // lookAt is overwritten only when the named object is found; otherwise the
                // serialized Transform stays.
                if( t.findTransformToLookAt != string.Empty && GameObject.Find( t.findTransformToLookAt ) != null ){
                    t.lookAt = GameObject.Find( t.findTransformToLookAt ).transform;
                }
                // The language string is matched exactly, for example "German", so any other value
                // leaves the defaults unchanged. The defaults are overwritten in place on the
                // thread objects.
                if( DialogLocalization.language == "Chinese" ){
                    if( t.localizations.chinese.title != string.Empty ) t.title = t.localizations.chinese.title;
                    if( t.localizations.chinese.text != string.Empty ) t.text = t.localizations.chinese.text;
                    if( t.localizations.chinese.audiopath != string.Empty ) t.audiopath = t.localizations.chinese.audiopath;
                } else if( DialogLocalization.language == "Korean" ){
                    if( t.localizations.korean.title != string.Empty ) t.title = t.localizations.korean.title;
                    if( t.localizations.korean.text != string.Empty ) t.text = t.localizations.korean.text;
                    if( t.localizations.korean.audiopath != string.Empty ) t.audiopath = t.localizations.korean.audiopath;
                } else if( DialogLocalization.language == "Japanese" ){
                    if( t.localizations.japanese.title != string.Empty ) t.title = t.localizations.japanese.title;
                    if( t.localizations.japanese.text != string.Empty ) t.text = t.localizations.japanese.text;
                    if( t.localizations.japanese.audiopath != string.Empty ) t.audiopath = t.localizations.japanese.audiopath;
                } else if( DialogLocalization.language == "German" ){
                    if( t.localizations.german.title != string.Empty ) t.title = t.localizations.german.title;
                    if( t.localizations.german.text != string.Empty ) t.text = t.localizations.german.text;
                    if( t.localizations.german.audiopath != string.Empty ) t.audiopath = t.localizations.german.audiopath;
                } else if( DialogLocalization.language == "French" ){
                    if( t.localizations.french.title != string.Empty ) t.title = t.localizations.french.title;
                    if( t.localizations.french.text != string.Empty ) t.text = t.localizations.french.text;
                    if( t.localizations.french.audiopath != string.Empty ) t.audiopath = t.localizations.french.audiopath;
                } else if( DialogLocalization.language == "Spanish" ){
                    if( t.localizations.spanish.title != string.Empty ) t.title = t.localizations.spanish.title;
                    if( t.localizations.spanish.text != string.Empty ) t.text = t.localizations.spanish.text;
                    if( t.localizations.spanish.audiopath != string.Empty ) t.audiopath = t.localizations.spanish.audiopath;
                } else if( DialogLocalization.language == "Italian" ){
                    if( t.localizations.italian.title != string.Empty ) t.title = t.localizations.italian.title;
                    if( t.localizations.italian.text != string.Empty ) t.text = t.localizations.italian.text;
                    if( t.localizations.italian.audiopath != string.Empty ) t.audiopath = t.localizations.italian.audiopath;
                } else if( DialogLocalization.language == "Portuguese" ){
                    if( t.localizations.portuguese.title != string.Empty ) t.title = t.localizations.portuguese.title;
                    if( t.localizations.portuguese.text != string.Empty ) t.text = t.localizations.portuguese.text;
                    if( t.localizations.portuguese.audiopath != string.Empty ) t.audiopath = t.localizations.portuguese.audiopath;
                } else if( DialogLocalization.language == "Russian" ){
                    if( t.localizations.russian.title != string.Empty ) t.title = t.localizations.russian.title;
                    if( t.localizations.russian.text != string.Empty ) t.text = t.localizations.russian.text;
                    if( t.localizations.russian.audiopath != string.Empty ) t.audiopath = t.localizations.russian.audiopath;
                }
            }
        }
    }
    if( forceOtherDialogsToEndEarly ){
        MiniDialogUI.ForceEndEarly( this );
    } else if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( typeof(MiniDialogUI), null ) == false && tellMiniDialogUiToRecacheAtStart ){
        MiniDialogUI.Cache( this );
    }
}
public virtual void Main()
{
}
}
