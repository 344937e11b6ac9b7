/*
 * Intro scene whose character, UI and light stay inactive from Awake until Initialize activates
 * them. Play enables both animators, and Destroy removes the whole object.
 */
using UnityEngine;

public class IntroSceneFlight : IntroScene
{
    public Animator characterAnimatorController;
    public Animator uiAnimatorController;
    public GameObject sceneLight;

    void Awake ()
    {
        sceneLight.SetActive(false);
        characterAnimatorController.gameObject.SetActive(false);
        uiAnimatorController.gameObject.SetActive(false);
    }

    public override void Initialize()
    {
        sceneLight.SetActive(true);
        characterAnimatorController.gameObject.SetActive(true);
        uiAnimatorController.gameObject.SetActive(true);
    }

    public override void Play()
    {
        characterAnimatorController.enabled = true;
        uiAnimatorController.enabled = true;
    }

    public override void Destroy()
    {
        // Because of its argument, this call resolves to Unity's static Object.Destroy, not to
        // this parameterless override.
        Destroy(this.gameObject);
    }
}
