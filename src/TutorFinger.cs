/*
 * Plays a tap animation through the Animator's "trigger" parameter and, when an AudioController
 * exists, a tutorial tap sound.
 */
using UnityEngine;

public class TutorFinger : MonoBehaviour
{
    public Animator animatorController;
    public void TouchEffect()
    {
        animatorController.SetTrigger("trigger");
        PlaySound();
    }

    void PlaySound()
    {
        if (AudioController.instance != null)
        {
            AudioController.instance.PlayTutorialTap();
        }
    }
}
