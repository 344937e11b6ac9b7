/*
 * Opens store pages for two apps through AndroidNativeUtility, one static method per page.
 */
using UnityEngine;

public class AppPageViewer : MonoBehaviour 
{
    public static void OpenRushFightAppPage()
    {
		AndroidNativeUtility.OpenAppRatingPage("https://play.google.com/store/apps/details?id=com.examplestudio.rushfight");
    }

	public static void OpenFlippyHillsAppPage()
	{
		AndroidNativeUtility.OpenAppRatingPage("https://play.google.com/store/apps/details?id=com.examplestudio.FlippyHills");
	}
}
