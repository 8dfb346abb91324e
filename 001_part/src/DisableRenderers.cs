/*
 * Hides renderers when the scene starts. In builds this always happens, while in the editor it
 * happens only when showInEditor is off, so objects can stay visible while editing.
 */
using System;
using UnityEngine;

[Serializable]
public class DisableRenderers : MonoBehaviour
{
	public bool showInEditor;

	public bool hideRendererInSelf;

	public DisableRenderers()
	{
	}

	public new virtual void Start()
	{
		if (!Application.isEditor || (Application.isEditor && !showInEditor))
		{
			// This overload returns this object's own Transform together with its active
			// descendants; inactive children are not returned and keep their renderers enabled.
			Component[] componentsInChildren = ((UnityEngine.Component)this).GetComponentsInChildren(typeof(Transform));
			int num = 0;
			Component[] array = componentsInChildren;
			for (int length = ((Array)array).Length; num < length; num++)
			{
				Transform val = (Transform)(object)array[num];
				if ((UnityEngine.Object)val != (UnityEngine.Object)null && ((UnityEngine.Component)val).renderer != (UnityEngine.Object)null)
				{
					((UnityEngine.Component)val).renderer.enabled = false;
				}
			}

			if (hideRendererInSelf && ((UnityEngine.Component)this).GetComponent(typeof(Renderer)) != null)
			{
				((Renderer)((UnityEngine.Component)this).GetComponent(typeof(Renderer))).enabled = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
