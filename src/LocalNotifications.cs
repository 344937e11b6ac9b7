/*
 * Static helpers over the Android local notification manager: schedule one notification, cancel
 * all scheduled ones, or hide shown ones. Each scheduled notification gets a new id from
 * IdFactory, and _time is passed to the builder as its delay.
 */
using UnityEngine;
using SA.Common.Pattern;
using SA.Common.Util;

public class LocalNotifications : MonoBehaviour 
{
	public LocalNotifications()
	{
		
	}

	public static void CreateSheduledNotification(int _time)
	{
		AndroidNotificationBuilder builder = new AndroidNotificationBuilder(
			IdFactory.NextId,
			"Flippy Hills",
			"How about smash some chickens?",
			_time
		);

		Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(builder);
	}

	public static void CancelAllSheduledNotifications()
	{
		Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
	}

	public static void HideAllNotifications()
	{
		Singleton<AndroidNotificationManager>.Instance.HideAllNotifications();
	}
}
