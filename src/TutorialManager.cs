/*
 * Runs the tutorial screen: hides the close button in Awake, then in Start plays tutorial music,
 * marks the tutorial as watched in saved statistics and sends a navigation event. It shows the
 * close button after one second, and on the first touch stops the music and asks
 * TransitionController to switch to gameplay.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

    float timer;
    bool isFinished;
    public GameObject closeButton;
    float life = 1.0f;

    private void Awake()
    {
        HideCloseButton();
    }

    private void HideCloseButton()
    {
        closeButton.SetActive(false);
    }

    void Start () {
        if (AudioController.instance != null)
        {
            AudioController.instance.PlayTutorialMusic();
        }

        NotifyStatisticsAboutTutorial();
        SendAnalytics();
	}

    private void NotifyStatisticsAboutTutorial() {

        StatisticsSerializableData statisticsData = PlayerStatistics.GetData();

        if (statisticsData != null) {
            statisticsData.IsTutorialWatched(true);
            PlayerStatistics.Save(statisticsData);
        }
    }

    private void SendAnalytics()
    {
        AnalyticsManager.SendAnalyticsNavigation("tutorial");
    }

    public void OnTouch()
    {
        Debug.Log("Touch");
        // isFinished lets only the first touch through and also stops the close-button timer; if
        // LevelSummaryMessage.instance is null nothing loads and later touches are ignored.
        if (!isFinished)
        {
            isFinished = true;
            LoadLevelUsingLevelSummaryMessage();
        }
    }    

	void Update () {
        Life();
    }

    private void Life()
    {
        if (!isFinished)
        {
            timer += Time.deltaTime;
            // life is one second; once it has passed, the button is re-activated every frame until
            // a touch.
            if(timer > life)
            {
                ShowCloseButton();
            }
        }
    }

    private void ShowCloseButton()
    {
        closeButton.gameObject.SetActive(true);
    }

    void LoadLevelUsingLevelSummaryMessage() {
        LoadLevel();
    }

    private void LoadLevel() {

        if (LevelSummaryMessage.instance != null) {
            StopTutorialMusic();
            TransitionController.Instance.SwitchScene(Scenes.Gameplay);
        }
    }

    private void StopTutorialMusic() {
        if (AudioController.instance != null) {
            AudioController.instance.StopTutorialMusic();
        }
    }	
}
