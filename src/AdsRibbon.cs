/*
 * Shows a panel of ad buttons in one of three layouts and hides it again. Each Show call stops any
 * reveal still running and starts Show_Ads_Coroutine. That coroutine opens the panel, waits 0.2 s,
 * then places the no-ads and video buttons at the left, middle or right points. Awake hides
 * everything, so nothing shows until a Show call. Hide stops the reveal before hiding, so the
 * reveal cannot bring buttons back afterwards.
 */
using UnityEngine;
using System.Collections;

public class AdsRibbon : MonoBehaviour {
	
	[Header("Ads objects")]
	public GameObject objOfAdsPanel;
	public GameObject objOfNoadsButton;
	public GameObject objOfVideoButtons;

	[Header("Positions for ads buttons")]
	public Transform pointOfLeftAds;
	public Transform pointOfMiddleAds;
	public Transform pointOfRightAds;
	
	/// <summary>
	/// Held so Hide, or the next show, can stop a reveal still in progress.
	/// </summary>
	private IEnumerator show_ads_coroutine = null;
	
	
	
	// Buttons click functions
	public void OnNoAds(){
		
		Debug.Log(" Ads Ribon On NOADS");
	}
	
	public void OnVideo(){
		
		Debug.Log(" Ads Ribon On Video");
	}
	

	
	// Publick functions
	public void ShowNoAdsOnly(){
		
		if (show_ads_coroutine != null) {
			StopCoroutine(show_ads_coroutine);
		}
		
		show_ads_coroutine = Show_Ads_Coroutine(true, false);
		StartCoroutine(show_ads_coroutine);
	}
	
	
	public void ShowVideoOnly(){
		
		if (show_ads_coroutine != null) {
			StopCoroutine(show_ads_coroutine);
		}
		
		show_ads_coroutine = Show_Ads_Coroutine(false, true);
		StartCoroutine(show_ads_coroutine);
	}
	
	
	public void ShowNoadsWithVideo(){
		
		if (show_ads_coroutine != null) {
			StopCoroutine(show_ads_coroutine);
		}
		
		show_ads_coroutine = Show_Ads_Coroutine(true, true);
		StartCoroutine(show_ads_coroutine);
	}
	
	
	
	
	// Coroutines 
	IEnumerator Show_Ads_Coroutine (bool enableNoAds, bool enableVideo) {
		
		objOfAdsPanel.SetActive(true);
		
		yield return new WaitForSeconds(0.2f);
		
		if (enableNoAds && enableVideo){
			
			objOfNoadsButton.transform.position = pointOfLeftAds.position;
			objOfNoadsButton.SetActive(true);
			
			yield return new WaitForSeconds(0.2f);
			
			objOfVideoButtons.transform.position = pointOfRightAds.position;
			// The second wait can end after this object was deactivated, so the video button is
			// only turned on while the ribbon is still active in the hierarchy.
			if ( gameObject.activeInHierarchy )
				objOfVideoButtons.SetActive(true);
		}
		else if (enableNoAds){
			
			objOfVideoButtons.SetActive(false);
			objOfNoadsButton.transform.position = pointOfMiddleAds.position;
			objOfNoadsButton.SetActive(true);
		}
		else if (enableVideo){
			
			objOfNoadsButton.SetActive(false);
			objOfVideoButtons.transform.position = pointOfMiddleAds.position;
			objOfVideoButtons.SetActive(true);
		}
		
		yield return null;
	}
	
	public void Hide(){
		
		if (show_ads_coroutine != null) {
			StopCoroutine(show_ads_coroutine);
		}
		
		objOfAdsPanel.SetActive(false);
		objOfNoadsButton.SetActive(false);
		objOfVideoButtons.SetActive(false);
	}
	
	
	void Awake () {
		
		ObjectsHideAll();
	}
	
	
	// Hide fuctions
	void ObjectsHideAll(){
		
		objOfAdsPanel.SetActive(false);
		objOfNoadsButton.SetActive(false);
		objOfVideoButtons.SetActive(false);
	}
	
}
