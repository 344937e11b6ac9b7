/*
 * Drives the gambling machine's Animator by trigger names and receives its animation events. Some
 * events play sounds; the present-drop, present-flight and gift-shown events are forwarded to
 * UnityEvents set in the inspector. The first instance registers itself as instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class GamblingMachine : MonoBehaviour {
	
	public static GamblingMachine instance;
	public Animator animatorComponent;
	public UnityEvent onPresentDroped, onPresentFlied, onGiftShowed;
	public Transform pivotOfPresent;
	public bool isPunchAllowed = true;
	// Use this for initialization
	void Awake () {

		Singleton();
	}
	
	
	void Singleton(){
		
		if (instance == null){
			
			instance = this;
		}
	}
	
	
	public Transform GetPresentTransform(){
		
		return pivotOfPresent;
	}	
	
	//==========
	// Animations 
	//==========
	public void PlayIdle(){
		
		// Trigger names must match parameter names in the Animator Controller.
		animatorComponent.SetTrigger("idle");
	}
	
	
	/// <summary>
	/// isPunchAllowed stays false for 0.3 s, then Coroutine_DelayPunching sets it back to true.
	/// </summary>
	public void PlayPunched(){
		
		isPunchAllowed = false;
		animatorComponent.SetTrigger("punch");
		StartCoroutine(Coroutine_DelayPunching());
	}
	
	
	IEnumerator Coroutine_DelayPunching(){
		
		yield return new WaitForSeconds(0.3f);
		isPunchAllowed = true;
		yield return null;
	}
	
	
	public void PlayAction() {
		
		animatorComponent.SetTrigger("action");
	}
	
	
	public void PlayPresentFlight() {
		
		animatorComponent.SetTrigger("present");
	}
	
	
	public void PlayPresentOpen(){
		
		animatorComponent.SetTrigger("opening");
	}
	
	//==========
	// The events of animations
	//==========	
	public void OnMachineScream() {
		
		AudioController.instance.PlayGambleMachineVoice();
	}
	
	
	public void OnMachineScreamWhenOpens() {
		
		
	}	
	
	
	public void OnOpeningDoor() {
		
		
	}
	
	
	public void OnTriggerPull(){
		
		AudioController.instance.PlayGamblingMachineProcessing();		
	}
	
	
	public void OnStartShaking(){
		
		
	}
	
	
	public void OnShakingComplete(){
		
		
	}
	
	
	public void OnPresentDroped(){
		
		if (onPresentDroped != null){
			onPresentDroped.Invoke();
		}
	}		


	public void OnPresentFlied(){
		
		if (onPresentFlied != null){
			onPresentFlied.Invoke();
		}
	}	
	
	
	public void OnPresentFlight(){
		
		
	}			
	
	
	public void OnPresentOpen(){
		
		AudioController.instance.PlayGamblingPresentOpening();
	}
	
	
	public void OnGiftShowed(){
		
		if (onGiftShowed != null){
			onGiftShowed.Invoke();
		}		
	}			
	
}
