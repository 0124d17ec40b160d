/*
 * Describes a banner read from server JSON: the image URL, the click URL, its position and anchor,
 * and where its close button sits.
 */
using System;
using UnityEngine;


/// <summary>
/// Serializable with public fields, so JsonUtility fills it by field name.
/// </summary>
[Serializable]
public class PushNotificationInfo
{
	public string ImageUrl;
	public string ClickUrl;
	public float PosX;
	public float PosY;
	public float AnchorX;
	public float AnchorY;
	public float ClosePosX;
	public float ClosePosY;
}

public class PushNotifications : MonoBehaviour {

	public void Start () {
		
	}
}
