/*
 * Intro scene that keeps its character, fader, camera, light and floor inactive from Awake until
 * Initialize activates them. Play enables the character and fader animators, and Destroy removes
 * the scene's object.
 */
using UnityEngine;

public class IntroSceneSmash : IntroScene
{
    public Animator characterAnimatorController;
    public Animator faderAnimatorController;
    public GameObject sceneLight;
    public GameObject sceneCamera;
    public GameObject sceneFloor;

    void Awake ()
    {
        characterAnimatorController.gameObject.SetActive(false);
        faderAnimatorController.gameObject.SetActive(false);
        // The scene's own camera stays off until Initialize, so it renders nothing before this
        // scene starts.
        sceneCamera.SetActive(false);
        sceneLight.SetActive(false);
        sceneFloor.SetActive(false);
    }

    public override void Initialize()
    {
        characterAnimatorController.gameObject.SetActive(true);
        faderAnimatorController.gameObject.SetActive(true);
        sceneCamera.SetActive(true);
        sceneLight.SetActive(true);
        sceneFloor.SetActive(true);
    }

    public override void Play()
    {
        characterAnimatorController.enabled = true;
        faderAnimatorController.enabled = true;
    }

    public override void Destroy()
    {
        // Because of its argument, this call resolves to Unity's static Object.Destroy, not to the
        // override it sits in.
        Destroy(this.gameObject);
    }
}
