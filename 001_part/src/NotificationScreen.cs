using System;
using UnityEngine;

// One notice made in code (new GameObject + AddComponent, then its fields set): at its start it hands the notice to
// NotificationUI and destroys its GameObject.
[Serializable]
public class NotificationScreen : MonoBehaviour
{
	public NOTIFICATION_TYPE notificationType;
	public Texture2D notificationTex;
	public string notificationArgument = string.Empty;

	public virtual void Start()
	{
		string text = notificationArgument;
		if (notificationType == NOTIFICATION_TYPE.ACQUIRE) text = "You have acquired:\n" + notificationArgument;
		else if (notificationType == NOTIFICATION_TYPE.RECEIVEMONEY) text = "You have received:\n" + notificationArgument + " x Salvage";
		else if (notificationType == NOTIFICATION_TYPE.PAYMONEY) text = "You have paid:\n" + notificationArgument + " x Salvage";
		NotificationUI.Add(notificationType, notificationTex, text);
		Destroy(gameObject);
	}
}
