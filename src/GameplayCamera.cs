/*
 * Serves as the gameplay camera that other scripts reach through a static instance to spawn UI
 * prefabs: logo transitions, the endless and passable debrief panels, and the video and gamble
 * ribbons. Start plays the slide-out logo transition. That transition destroys itself at the end,
 * because it is not marked as driven by the transition controller. Debriefs are parented to the
 * bottom anchor and ribbons to the HUD canvas's right middle point. Each is reset to zero rotation
 * and placed 2 units along local Z.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayCamera : MonoBehaviour {

	// Instance
	public static GameplayCamera instance;

	// Canvas
	public GameObject prefabOfTransitionLogo;
	public GameObject prefabOfCanvasLogoTransition;

	public GameObject prefabOfDebriefEndlessLite;
	public GameObject prefabObDebriefPassableLite;

	public GameObject prefabOfVideoRibbon;

	public GameObject prefabOfGambleRibbon;

	public Transform transformOfBottom;

	public Transform transformOfCamera;

	// Coordinates
	public Vector3 leftTopCornerPoint;

	void Awake()
	{
		// Set in Awake so it is ready for other scripts' Start. A later GameplayCamera would
		// overwrite it.
		instance = this;
	}

	void Start()
	{
		TransitionLogoSlideOut ();
	}



	public void TransitionLogoSlideIn()
	{
		// With false, the prefab keeps its local transform relative to the camera, and zero
		// position then centres it on the camera.
		GameObject transitionInstance =  Instantiate (prefabOfTransitionLogo, transformOfCamera, false);
		transitionInstance.transform.localPosition = Vector3.zero;
	}

	public void TransitionLogoSlideOut()
	{
		GameObject transitionInstance = Instantiate (prefabOfCanvasLogoTransition, Vector3.zero, Quaternion.identity);
		CanvasLogoTransition transitionComponent = transitionInstance.GetComponent<CanvasLogoTransition> ();
		// Passing false makes the transition destroy its own object when done instead of notifying
		// TransitionController.
		transitionComponent.FadeOut (false);
	}
		
	public void Debrief_Endless_Lite_Show()
	{
		GameObject debriefComponentInstance = Instantiate (prefabOfDebriefEndlessLite, transformOfBottom, false);
		debriefComponentInstance.transform.localEulerAngles = Vector3.zero;
		// Debriefs sit 2 units ahead of the bottom anchor along its local Z.
		debriefComponentInstance.transform.localPosition = new Vector3 (0f, 0f, 2f);
		DebriefEndlessLite debriefEndlessComponent = debriefComponentInstance.GetComponent<DebriefEndlessLite> ();
		debriefEndlessComponent.Show ();
	}

	public void Debrief_Passable_Lite_Show()
	{
		GameObject debriefComponentInstance = Instantiate (prefabObDebriefPassableLite, transformOfBottom, false);
		debriefComponentInstance.transform.localEulerAngles = Vector3.zero;
		debriefComponentInstance.transform.localPosition = new Vector3 (0f, 0f, 2f);
		DebriefPassableLite debriefPassableComponent = debriefComponentInstance.GetComponent<DebriefPassableLite> ();
		debriefPassableComponent.Show ();
	}

	public void ShowVideoRibbon()
	{
		// Ribbons are scaled 40 times on every axis under the HUD anchor.
		float ribbonScale = 40f;
		Transform ribbonParent = GameplayHUDCanvas.instance.rightMiddlePoint;
		GameObject ribbonInstance = Instantiate (prefabOfVideoRibbon, ribbonParent, false);
		ribbonInstance.transform.localEulerAngles = Vector3.zero;
		ribbonInstance.transform.localPosition = new Vector3 (0f, 0f, 2f);
		ribbonInstance.transform.localScale = new Vector3 (ribbonScale, ribbonScale, ribbonScale);
	}

	public void ShowGambleRibbon()
	{
		float ribbonScale = 40f;
		Transform ribbonParent = GameplayHUDCanvas.instance.rightMiddlePoint;
		GameObject ribbonInstance = Instantiate (prefabOfGambleRibbon, ribbonParent, false);
		ribbonInstance.transform.localEulerAngles = Vector3.zero;
		ribbonInstance.transform.localPosition = new Vector3 (0f, 0f, 2f);
		ribbonInstance.transform.localScale = new Vector3 (ribbonScale, ribbonScale, ribbonScale);
	}
}
