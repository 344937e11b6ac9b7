/*
 * Runs a two-step phone tutorial: tutorial music starts in Start, and outside callers report the
 * question fade-out and the timeouts. These trigger the phone fail animation or reveal the next
 * button. The first next press switches to the answer step, hides the button and starts the
 * success and answer animations; the second press stops the music and moves to gameplay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PhoneTutorialMaster : MonoBehaviour
{
    public GameObject nextButton;
    public Animator canvasAnimator;
    public Animator phoneAnimator;

    enum PhoneTutorState
    {
        Question,
        Answer
    }

    /// <summary>
    /// Starts at Question, the first enum member, because nothing sets it before the first next
    /// press.
    /// </summary>
    PhoneTutorState state;

    void Start()
    {
        PlayMusic();
    }

    void PlayMusic ()
    {
        if (AudioController.instance != null) {
            AudioController.instance.PlayTutorialMusic ();
        }
    }

    public void OnQuestionFadeout ()
    {
        StartPhoneFailAnimation ();
    }

    public void OnAnswerTimeout ()
    {
        ShowNextButton ();
    }

    public void OnQuestionTimeout ()
    {
        ShowNextButton ();
    }

    public void OnNextButton ()
    {
        // Each press moves forward at most one step; in Answer the state stays put, so repeated
        // presses keep calling LoadNextScene.
        switch (state) {
        case PhoneTutorState.Question:
            StartAnswerScene ();
            break;
        case PhoneTutorState.Answer:
            LoadNextScene ();
            break;
        }
        // The click sound plays after the step's actions, in both cases.
        PlayButtonSound();
    }

    void PlayButtonSound ()
    {
        if (AudioController.instance != null) {
            AudioController.instance.PlayUIButtonClick ();
        }
    }

    void StartAnswerScene ()
    {
        state = PhoneTutorState.Answer;
        // With the button hidden, OnAnswerTimeout has to show it again before the second press can
        // happen.
        HideNextButton ();
        StartPhoneSuccessAnimation ();
        StartUIAnswerAnimation ();

    }

    void LoadNextScene ()
    {
        StopMusic();
        // The scene switch needs a LevelSummaryMessage to exist; without one the music still stops
        // but the tutorial scene stays loaded.
        if (LevelSummaryMessage.instance != null) {
            TransitionController.Instance.SwitchScene (Scenes.Gameplay);
        }
    }

    void StopMusic ()
    {
        if (AudioController.instance != null) {
            AudioController.instance.StopTutorialMusic ();
        }
    }

    #region Animation

    public void StartPhoneFailAnimation ()
    {
        phoneAnimator.SetTrigger ("fail");
    }

    public void StartPhoneSuccessAnimation ()
    {
        phoneAnimator.SetTrigger ("success");
    }

    public void StartUIAnswerAnimation ()
    {
        canvasAnimator.SetTrigger ("answer");
    }

    void ShowNextButton ()
    {
        nextButton.SetActive (true);
    }

    void HideNextButton ()
    {
        nextButton.SetActive (false);
    }
    #endregion Animation
}
