/*
 * Renders a top-down minimap with a camera that follows the player at a fixed offset into a
 * RenderTexture, then draws that texture as a layered HUD panel. Start picks the texture size from
 * build type, screen width, aspect and memory, then waits one frame before laying out the panel
 * rects. Update throttles camera rendering and chooses a culling mask from the player's map skill
 * and minimumLevelMask. It also turns the camera to match the current camera style. Drawing
 * happens in OnGUI on wide desktop screens, or through RemoteGUI, which also stores its fade for
 * OnGUI. The static com field is set to the latest instance in Awake.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang;
[System.Serializable]
public class MiniMap : UnityEngine.MonoBehaviour
{
    [NonSerialized] public static MiniMap com;
    public UnityEngine.GUISkin skin;
    public Vector3 offset = new Vector3( 0, 62, 0 );
    public Shader replacementShader;
    public RenderTexture renderTex;
    public Texture2D blackTex;
    public Rect bgRect;
    public Rect innerRect;
    public Texture2D greenTex;
    public bool useTint;
    public bool rotateAroundPlayer;
    public Transform playerCamPivot;
    /// <summary>
    /// Seconds the camera stays off between rendered frames; Start sets it to 0 on desktop builds.
    /// </summary>
    float frequency = 0.3f;
    /// <summary>
    /// Starts at 1, so the camera stays disabled for about the first second.
    /// </summary>
    public float counter = 1;
    public float mapOpacity = 0.8f;
    public LayerMask level0Mask;
    public LayerMask level1Mask;
    public LayerMask level2Mask;
    public LayerMask level3Mask;
    public float desktopSizeX;
    public float desktopSizeY;
    public float defaultMapAngle;
    public int minimumLevelMask;
    /// <summary>
    /// Width divided by height, recomputed in SetupRects on the non-wide-desktop path.
    /// </summary>
    float screenRatio = 1.5f;
    float opacity;
    public virtual void Awake()
    {
        com = this;
    }
    public virtual System.Collections.IEnumerator Start()
    {
        if( Engine.build == ENGINEBUILD.DESKTOP ){
            frequency = 0;
        }
        if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( typeof(LevelMap), null ) == false && LevelMap.com != null ){
            transform.rotation = LevelMap.com.transform.rotation;
            defaultMapAngle = transform.eulerAngles.y;
        }
        if( replacementShader != null ) camera.SetReplacementShader( replacementShader, string.Empty );
        int vram = SystemInfo.graphicsMemorySize;
        // Graphics memory is used only in the editor while simulating an Apple device. Everywhere
        // else, system memory decides the texture size.
        if( Application.isEditor == false || Application.isEditor && Engine.com.debug.simulateMobile != MOBILEDEVICE.Apple ){
            vram = SystemInfo.systemMemorySize;
        }
        // The texture is rebuilt only when one is assigned and RGB565 is supported; otherwise the
        // camera keeps its current target.
        if( renderTex != null && SystemInfo.SupportsRenderTextureFormat( UnityEngine.RenderTextureFormat.RGB565 ) == true ){
            renderTex.Release();
            if( Engine.build == ENGINEBUILD.DESKTOP && Screen.width > 1136 ){
                // Uses 20% of the screen, for example 1920x1080 gives a 384x216 texture. The
                // orthographic size is set to 14 only on this path.
                desktopSizeX = Mathf.Round( Screen.width * 0.2f );
                desktopSizeY = Mathf.Round( Screen.height * 0.2f );
                renderTex = new RenderTexture( (int)desktopSizeX, (int)desktopSizeY, 16, UnityEngine.RenderTextureFormat.RGB565, UnityEngine.RenderTextureReadWrite.Linear );
                camera.orthographicSize = 14;
            } else if( (Engine.build == ENGINEBUILD.IOS || Application.isEditor) && (float)Screen.width / Screen.height >= 1.775f ){
                if( vram >= 756 ){
                    Debug.Log( "MINI MAP - creating 512x128 Res MiniMap (Wide)" );
                    renderTex = new RenderTexture( 1024, 128, 16, UnityEngine.RenderTextureFormat.RGB565, UnityEngine.RenderTextureReadWrite.Linear );
                } else {
                    Debug.Log( "MINI MAP - creating 256x64 Res MiniMap (Wide)" );
                    renderTex = new RenderTexture( 512, 64, 16, UnityEngine.RenderTextureFormat.RGB565, UnityEngine.RenderTextureReadWrite.Linear );
                }
            } else if( Engine.build == ENGINEBUILD.DESKTOP && vram >= 1024 ){
                    Debug.Log( "MINI MAP - creating 1024x256 Res MiniMap (Desktop)" );
                renderTex = new RenderTexture( 1024, 256, 16, UnityEngine.RenderTextureFormat.RGB565, UnityEngine.RenderTextureReadWrite.Linear );
            } else if( Engine.build == ENGINEBUILD.DESKTOP && vram < 1024 ){
                    Debug.Log( "MINI MAP - creating 512x128 Res MiniMap (Desktop)" );
                renderTex = new RenderTexture( 512, 128, 16, UnityEngine.RenderTextureFormat.RGB565, UnityEngine.RenderTextureReadWrite.Linear );
            } else {
                Debug.Log( "MINI MAP - creating 256x64 Res MiniMap" );
                renderTex = new RenderTexture( 256, 64, 16, UnityEngine.RenderTextureFormat.RGB565, UnityEngine.RenderTextureReadWrite.Linear );
            }
            renderTex.volumeDepth = 0;
            renderTex.Create();
            camera.targetTexture = renderTex;
        }
        // Waits one frame so that SetupRects runs after other objects have finished Start.
        yield return null;
        SetupRects();
    }
    public virtual void SetupRects()
    {
        if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( typeof(MainUI), null ) == false && MainUI.mui != null ){
            if( Engine.build == ENGINEBUILD.DESKTOP && Screen.width > 1136 ){
                bgRect = new Rect( 320, 0, 320, 64 );
                desktopSizeX = Mathf.Round( Screen.width * 0.2f );
                desktopSizeY = Mathf.Round( Screen.height * 0.2f );
                // Anchors the panel 32 pixels from the bottom-right corner. For example, 1920x1080
                // gives bgRect (1504, 832, 384, 216), and the 6-pixel inset gives innerRect (1510,
                // 838, 372, 204).
                bgRect = new Rect( (Screen.width - (desktopSizeX + 32)), (Screen.height - (desktopSizeY + 32)), desktopSizeX, desktopSizeY );
                innerRect = bgRect;
                innerRect.width -= 12;
                innerRect.x += 6;
                innerRect.height -= 12;
                innerRect.y += 6;
            } else {
                bgRect = new Rect( 320f, 0, 320, 64 );
                screenRatio = ( (float)Screen.width * 1f / ( (float)Screen.height * 1f ) );
                if( screenRatio > 1.5f && Screen.width > 960 ) {
                    // On screens wider than 3:2 and over 960 pixels, the fixed 320x64 panel shifts
                    // right to x = 408.
                    bgRect.x = 408;
                }
                innerRect = bgRect;
                innerRect.width -= 12;
                innerRect.x += 6;
                innerRect.height -= 12;
                innerRect.y += 6;
            }
        }
    }
    public virtual void Update()
    {
        if( Application.isEditor || Engine.build == ENGINEBUILD.DESKTOP ){
            // Recomputing the rects every frame in the editor and on desktop keeps the panel
            // placed correctly after the window is resized.
            SetupRects();
        }
        // Throttle trace: when counter reaches 0, a frame with the camera off turns it on, and the
        // next frame turns it off and resets counter to frequency. With 0.3, one frame renders
        // about every 0.3 s; with 0 on desktop, every other frame renders.
        if( counter > 0 ){
            counter -= Time.deltaTime;
            camera.enabled = false;
        } else {
            if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( typeof(PlayerController), null ) == false && PlayerController.pc != null ){
                // minimumLevelMask raises the level shown above the skill. For example, map 0 with
                // minimum 2 selects level2Mask, and map 3 with minimum 1 selects level3Mask.
                // Values above 3 match no branch and leave the mask unchanged.
                if( PlayerController.pc.skills.map == 0 && minimumLevelMask <= 0 ){
                    camera.cullingMask = level0Mask;
                } else if( PlayerController.pc.skills.map == 1 && minimumLevelMask <= 1 || minimumLevelMask == 1 && PlayerController.pc.skills.map < 1 ){
                    camera.cullingMask = level1Mask;
                } else if( PlayerController.pc.skills.map == 2 && minimumLevelMask <= 2 || minimumLevelMask == 2 && PlayerController.pc.skills.map < 2 ){
                    camera.cullingMask = level2Mask;
                } else if( PlayerController.pc.skills.map == 3 && minimumLevelMask <= 3 || minimumLevelMask == 3 && PlayerController.pc.skills.map < 3 ){
                    camera.cullingMask = level3Mask;
                }
            }
            // The camera is enabled only while no dialog or FMV is running. During a dialog or FMV
            // it stays off and the countdown restarts.
            if( camera.enabled == false && DialogUI.ended == true && FMV.playing == false ){
                camera.enabled = true;
            } else {
                camera.enabled = false;
                counter = frequency;
            }
        }
        if( Actors.player != null && CamMode.com != null ){
            transform.position = Actors.player.position + offset;
            if( rotateAroundPlayer == true && CamMode.com.current == PB_CAM_STYLE.THIRDPERSON ){
                if( playerCamPivot != null ){
                    float value = playerCamPivot.localEulerAngles.y;
                    var tempVector165_ = transform.localEulerAngles;
                    tempVector165_.y = value;
                    transform.localEulerAngles = tempVector165_;
                } else {
                    float value2 = Actors.player.localEulerAngles.y;
                    var tempVector202_ = transform.localEulerAngles;
                    tempVector202_.y = value2;
                    transform.localEulerAngles = tempVector202_;
                }
            } else if( CamMode.com.current == PB_CAM_STYLE.FOLLOW ){
                float value4 = Actors.player.localEulerAngles.y;
                var tempVector247_ = transform.localEulerAngles;
                tempVector247_.y = value4;
                transform.localEulerAngles = tempVector247_;
            } else if( CamMode.com.current == PB_CAM_STYLE.ISO ){
                // In ISO mode the yaw eases toward 225 degrees. Each frame it moves a fraction of
                // Time.deltaTime*2 of the remaining gap, about 3% at 60 fps.
                float value6 = Mathf.Lerp( transform.eulerAngles.y, 225, Time.deltaTime * 2 );
                var tempVector283_ = transform.eulerAngles;
                tempVector283_.y = value6;
                transform.eulerAngles = tempVector283_;
            } else {
                float value8 = Mathf.Lerp( transform.eulerAngles.y, defaultMapAngle, Time.deltaTime * 2 );
                var tempVector323_ = transform.eulerAngles;
                tempVector323_.y = value8;
                transform.eulerAngles = tempVector323_;
            }
        }
        // Editor only: pressing "Attack" applies the replacement shader to the camera again.
        if( Application.isEditor && cInput.GetButtonDown( "Attack" ) && replacementShader != null ){
            camera.SetReplacementShader( replacementShader, string.Empty );
        }
    }
    /// <summary>
    /// Draws the same layers as OnGUI, scaled by the caller's fade: a black backing at 0.75, the
    /// skin frame at 0.25, the map at mapOpacity and an optional green tint at 0.15. The fade is
    /// also stored so that OnGUI uses it.
    /// </summary>
    public virtual void RemoteGUI( float dialogFade )
    {
        opacity = dialogFade;
        if( renderTex != null && renderTex != null && PlayerController.pc.skills.map > 0 ){
            var tempVector343_ = UnityEngine.GUI.color;
            // Only alpha is changed here, so the backing keeps the RGB of whatever GUI.color was
            // set before the call.
            tempVector343_.a = 0.75f * dialogFade;
            UnityEngine.GUI.color = tempVector343_;
            UnityEngine.GUI.DrawTexture( bgRect, blackTex, ScaleMode.StretchToFill );
            UnityEngine.GUI.color = new Color( 1, 1, 1, 0.25f * dialogFade );
            UnityEngine.GUI.Label( bgRect, string.Empty, skin.customStyles[ 0 ] );
            UnityEngine.GUI.color = new Color( 1, 1, 1, mapOpacity * dialogFade );
            UnityEngine.GUI.DrawTexture( innerRect, renderTex, ScaleMode.StretchToFill );
            if( useTint == true ){
                UnityEngine.GUI.color = new Color( 1, 1, 1, 0.15f * dialogFade );
                UnityEngine.GUI.DrawTexture( innerRect, greenTex, ScaleMode.StretchToFill );
            }
        }
    }
    public virtual void UpdateOpacity( float fade )
    {
        opacity = fade;
    }
    public virtual void OnGUI()
    {
        // Draws on its own only on wide desktop screens and while the mission thread UI is hidden.
        // It uses the opacity last set by RemoteGUI or UpdateOpacity, which starts at 0.
        if( Engine.build == ENGINEBUILD.DESKTOP && Screen.width > 1136 && renderTex != null && renderTex != null && MissionThreadUI.showing == false && PlayerController.pc.skills.map > 0 ){
            var tempVector484_ = UnityEngine.GUI.color;
            tempVector484_.a = 0.75f * opacity;
            UnityEngine.GUI.color = tempVector484_;
            UnityEngine.GUI.DrawTexture( bgRect, blackTex, ScaleMode.StretchToFill );
            UnityEngine.GUI.color = new Color( 1, 1, 1, 0.25f * opacity );
            UnityEngine.GUI.Label( bgRect, string.Empty, skin.customStyles[ 0 ] );
            UnityEngine.GUI.color = new Color( 1, 1, 1, mapOpacity * opacity );
            UnityEngine.GUI.DrawTexture( innerRect, renderTex, ScaleMode.StretchToFill );
            if( useTint == true ){
                UnityEngine.GUI.color = new Color( 1, 1, 1, 0.15f * opacity );
                UnityEngine.GUI.DrawTexture( innerRect, greenTex, ScaleMode.StretchToFill );
            }
        }
    }
    public virtual void Main()
    {
    }
}
