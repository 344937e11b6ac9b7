/*
 * Sends Unity Analytics custom events, one static method per kind of player action. Each method
 * builds a fresh one-entry dictionary that pairs a fixed event name with the caller's string under
 * a fixed key. The methods keep no state, so they can be called from any scene in any order; the
 * store and billing code use the navigation, purchase and refund senders.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
 
public class AnalyticsManager
{
	public static void SendAnalyticsNavigation(string _scene)
    {
		string name = "navigation";

		Dictionary<string, object> properties = 
			new Dictionary<string, object>();
		
        properties.Add("scene", _scene);

        Analytics.CustomEvent(name, properties);
    }

	public static void SendAnalyticsLevelPassed(string _level)
    {
        // Unlike the other senders, this one also writes the level to the Unity console before
        // sending.
        Debug.Log("level passed analytics: " + _level);

        string name = "LevelPassed";

        Dictionary<string, object> properties =
            new Dictionary<string, object>();

        properties.Add("level", _level);

        Analytics.CustomEvent(name, properties);
    }

	/// <summary>
	/// Purchase and refund events carry the SKU under the same "product" key, so only the event
	/// name tells them apart.
	/// </summary>
	public static void SendAnalyticsPurchase(string _id)
    {
		string name = "purchasing";

		Dictionary<string, object> properties = 
			new Dictionary<string, object>();

		properties.Add("product", _id);

        Analytics.CustomEvent(name, properties);
    }

	public static void SendAnalyticsRefund(string _id)
    {
		string name = "refunding";

		Dictionary<string, object> properties = 
			new Dictionary<string, object>();

		properties.Add("product", _id);

        Analytics.CustomEvent(name, properties);
    }

    public static void SendAnalyticsEvent(string _specify)
    {
        string name = "event";

        Dictionary<string, object> properties =
            new Dictionary<string, object>();

        properties.Add("specify", _specify);

        Analytics.CustomEvent(name, properties);
    }

	public static void SendAnalyticsPurchasingLevels(string _levelname)
	{
		string name = "purchasing level";

		Dictionary<string, object> properties =
			new Dictionary<string, object>();

		properties.Add("level", _levelname);

		Analytics.CustomEvent(name, properties);
	}

} // AnalyticsManager class
