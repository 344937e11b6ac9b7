/*
 * Keeps one notification manager alive across scenes and destroys any duplicate at once. On Start
 * it asks which notification, if any, launched the app, and shows a message for any id other than
 * -1. The public methods forward to LocalNotifications. Scheduling always passes 60 as the delay.
 */
using UnityEngine;
using SA.Common.Pattern;
using SA.Common.Util;

public class NotificationsManager : MonoBehaviour 
{
	public static NotificationsManager instance;

	public NotificationsManager()
	{

	}

	private void Awake()
	{
		Singleton();
	}

	private void Singleton()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			DestroyImmediate(gameObject);
		}
	}

	void Start()
	{
		HandleNotifications();
	}

	private void HandleNotifications()
	{
		// The handler is attached before the request, so the loaded id is not missed.
		AndroidNotificationManager.Instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
		AndroidNotificationManager.Instance.LocadAppLaunchNotificationId();
	}

	private void OnNotificationIdLoaded(int notificationid)
	{
		if(notificationid != -1) {
			AndroidMessage.Create("Flippy", "Reward gift");
		}
	}

	public void CancelAllSheduledNotifications()
	{
		LocalNotifications.CancelAllSheduledNotifications();
	}

	public void HideAllNotifications()
	{
		LocalNotifications.HideAllNotifications();
	}

	public void CreateSheduledNotifications()
	{
		LocalNotifications.CreateSheduledNotification(60);
	}
}
