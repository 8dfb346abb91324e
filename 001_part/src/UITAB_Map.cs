/*
 * Draws the map tab. RunGUI calls WindowTab only once the shared background timer has reached 1
 * and the current tab is "Map". WindowTab centres and fades in the panel the same way as the
 * inventory tab. If a map render texture is assigned, it draws the map and an overlay, then the
 * current scene name with a black drop shadow.
 */
using System;
using UnityEngine;

public class UITAB_Map : MonoBehaviour
{
	private float originalWidth = 960.0f;
	private float originalHeight = 640.0f;
	private Vector3 scale;
	private Matrix4x4 svMat;
	
	public MainUI mui;
	public Texture2D white;
	public Texture2D background;
	
	public float alpha;
	public float buttonTimeOut;
	
	private Rect bgShadow;
	
	public RenderTexture MapRT;
	public Texture2D overlay;
	
	private static void SetGUIAlpha(float value)
	{
		Color color = GUI.color;
		color.a = value;
		GUI.color = color;
	}
	
	public virtual void Reset()
	{
		alpha           = 0.0f;
		buttonTimeOut   = 1.0f;
	}
	
	public virtual void RunGUI(Rect bg)
	{
		if(bg != null)
		{
			if(MainUI.backgroundTimer >= 1)
			{
				if(MainUI.currentTab == "Map")
				{
					WindowTab(bg);
				}
			}
		}
	}
	
	public virtual void WindowTab(Rect bg)
	{
		Rect actual;
		
		if(Screen.width	  == 960 && Screen.height == 640)
			actual = bg;
		else
			actual = new Rect(4, 68, 952, 568);
		
		actual.x = (mui.originalWidth / 2)  - (actual.width  / 2);
		actual.y = (mui.originalHeight / 2) - (actual.height / 2);
		if(actual.y < 65) actual.y = 65;
		
		// Alpha value
		if(alpha < 1.0f)
		{
			alpha += MainUI.originalDeltaTime;
			SetGUIAlpha(alpha);
		}
		else
		{
			alpha = 1.0f;
			SetGUIAlpha(alpha);
		}
		// Button Timeout
		if(buttonTimeOut > 0)
		{
			// This cooldown drains at the same rate alpha rises, so it lasts four times as long as
			// the inventory tab's.
			buttonTimeOut -= MainUI.originalDeltaTime;
		}
		else
		{
			buttonTimeOut = 0;
		}
		
		// Draw the Background
		GUI.DrawTexture(actual, background, ScaleMode.StretchToFill, true, 0);
		
		if(MapRT != null)
		{
			GUI.color = Color.white;
			SetGUIAlpha(alpha);
			// The map and overlay fill the caller's bg rect rather than the recentred panel. The
			// map fades in with alpha, while the overlay is drawn at full opacity.
			GUI.DrawTexture(bg, MapRT, ScaleMode.StretchToFill, true, 0);
			
			SetGUIAlpha(1);
			GUI.DrawTexture(bg, overlay, ScaleMode.StretchToFill, true, 0);
			
			if(Scene.comp != null)
			{
				if(Scene.comp.sceneName != String.Empty)
				{
					Rect areaName;
					areaName = actual;
					areaName.x += 25;
					areaName.y += 25;
					areaName.height = 75;
					
					// Draw shadow text
					Rect areaNameShadow = areaName;
					// The shadow copy is drawn first, offset 2 right and 2 down, so the white
					// label drawn next sits on top of it.
					areaNameShadow.x += 2;
					areaNameShadow.y += 2;
					GUI.color = Color.black;
					SetGUIAlpha(alpha);
					GUI.Label(areaNameShadow, Scene.comp.sceneName, mui.uiSkin.customStyles[5]);
					
					// Draw normal text
					GUI.color = Color.white;
					SetGUIAlpha(alpha);
					GUI.Label(areaName, Scene.comp.sceneName, mui.uiSkin.customStyles[5]);
				}
			}
		}
	}
}
