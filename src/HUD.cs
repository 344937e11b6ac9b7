/*
 * Spawns transition logos and the small debrief panels on request, and exposes itself through a
 * static instance set in Awake. Logos are parented to the main camera and keep their prefab local
 * transform. Debrief panels are parented to a pivot, set to zero local rotation, placed 2 units
 * along its local z, and then told to Show.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    [SerializeField] public static HUD instance;
    [SerializeField] public GameObject prefabOfTransitionLogo;
    [SerializeField] public GameObject prefabOfDebriefEndlessLite;
    [SerializeField] public GameObject prefabObDebriefPassableLite;
    [SerializeField] public GameObject prefabOfTransitionRomb;
    [SerializeField] public Transform debriefingLitePivot;

    private void Awake()
    {
        instance = this;
    }

	void Start () {
		
	}

    public void TransitionLogoSlideIn()
    {
        Instantiate(prefabOfTransitionLogo, Camera.main.transform, false);
    }

    public void TransitionLogoSlideOut()
    {
        // Slide-out uses the same prefab as slide-in and then calls SlideOut on its
        // TransitionLogoOut, so the prefab must carry that component.
        GameObject transitionLogo = Instantiate(prefabOfTransitionLogo, Camera.main.transform, false);
        transitionLogo.GetComponent<TransitionLogoOut>().SlideOut();
    }

    public void Debrief_Endless_Lite_Show()
    {
        GameObject debriefEndlessLite = Instantiate(prefabOfDebriefEndlessLite, debriefingLitePivot, false);
        debriefEndlessLite.transform.localEulerAngles = Vector3.zero;
        // A z of 2 puts the panel 2 units along the pivot's local forward axis, centred on it.
        debriefEndlessLite.transform.localPosition = new Vector3(0.0f, 0.0f, 2.0f);

        DebriefEndlessLite debrief = debriefEndlessLite.GetComponent<DebriefEndlessLite>();
        debrief.Show();
    }

    public void Debrief_Passable_Lite_Show()
    {
        GameObject debriefPassableLite = Instantiate(prefabObDebriefPassableLite, debriefingLitePivot, false);
        debriefPassableLite.transform.localEulerAngles = Vector3.zero;
        debriefPassableLite.transform.localPosition = new Vector3(0.0f, 0.0f, 2.0f);

        DebriefPassableLite debrief = debriefPassableLite.GetComponent<DebriefPassableLite>();
        debrief.Show();
    }
}
