/*
 * Holds two local-notification components. LocalPushReciever has empty enable, disable and receive
 * hooks. LocalPushTest builds a cross-platform notification: CreateNotification sets the alert
 * body, fire time and repeat interval, attaches a user-info dictionary, and fills the iOS action
 * settings and the Android title, ticker, sound and large-icon names. It returns the notification
 * without scheduling it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

public class LocalPushReciever : MonoBehaviour {

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void ReceiveLocalPush()
	{
	}
}

public class LocalPushTest : MonoBehaviour {

	private CrossPlatformNotification CreateNotification (long _fireAfterSec, eNotificationRepeatInterval _repeatInterval)
	{
		// A typed string dictionary, held through the non-generic IDictionary that is assigned to
		// UserInfo.
		IDictionary _userInfo											= new Dictionary<string, string>();
		_userInfo["data"]												= "add what is required";
		
		var _iOSSpecificProperties = new CrossPlatformNotification.iOSSpecificProperties();
		_iOSSpecificProperties.HasAction = true;
		_iOSSpecificProperties.AlertAction = "alert action";
		
		var _androidSpecificProperties = new CrossPlatformNotification.AndroidSpecificProperties();
		_androidSpecificProperties.ContentTitle	= "Crossy Raider";
		_androidSpecificProperties.TickerText	= "You have received a free gift!";
		_androidSpecificProperties.CustomSound = "Notification.mp3";
		_androidSpecificProperties.LargeIcon = "Icon128x128.png";

		// FireDate is the local time at the moment of the call plus _fireAfterSec; for example,
		// 3600 schedules it one hour later.
		CrossPlatformNotification notification							= new CrossPlatformNotification()
		{
			AlertBody													= "Play game to get a Free Gift!",
			FireDate													= System.DateTime.Now.AddSeconds(_fireAfterSec),
			RepeatInterval												= _repeatInterval,
			UserInfo													= _userInfo,
			iOSProperties												= _iOSSpecificProperties,
			AndroidProperties											= _androidSpecificProperties
		};
		
		return notification;
	}

}
