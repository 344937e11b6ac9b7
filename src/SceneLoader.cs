/*
 * Loads scenes by Scenes value instead of raw names: GetSceneName maps each value to a scene name,
 * and LoadScene loads it or logs a failure when the name is empty. The Gameplay scene is not fixed
 * but read from the current LevelSummaryMessage, so that message must exist before gameplay loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader{
    public static void LoadScene(Scenes _scene) {
        string scene_name = GetSceneName(_scene);
        // Intro, None, unmapped values, and Gameplay without a summary message all give an empty
        // name and end in the failure log.
        if (scene_name != string.Empty)
        {
            SceneManager.LoadScene(scene_name);
        }
        else { Debug.Log("Scene Loader: scene loading failed"); }
    }

    static string GetSceneName(Scenes _scene){
        switch (_scene) {
            case Scenes.Gamble:
                return "GambleMachine";
            case Scenes.GameMode:
                return "GameMode scene";
            case Scenes.CharactersStore:
                return "Characters store";
            case Scenes.CoinsStore:
                return "Coins Store";
            case Scenes.EndlessDebriefFullscreen:
                return "Debrief_Endless_Fullscreen";
            case Scenes.Gameplay:
                return GetSceneNameUsingSummaryMessage();
            case Scenes.Gift:
                return "Gift";
            case Scenes.EasyLevelsStore:
                return "PassableLevelsStore";
            case Scenes.HardcoreLevelsStore:
                return "HardcoreLevelsStore";
            case Scenes.ArcadeLevelsStore:
                return "ArcadeLevelsStore";
			case Scenes.Intro:
				return string.Empty;
            case Scenes.PassableDebriefFullscreen:
                return "Debrief_Passable_Fullscreen";
            case Scenes.Tutorial:
                return "Tutorial Screen";
            case Scenes.CalmPhoneTutor:
                return "CalmPhoneTutorial";
            case Scenes.None:
                return string.Empty;
            default:
                return string.Empty;
        }
    }

        //Needed for correct level start using LevelSummaryMessage
    static string GetSceneNameUsingSummaryMessage(){
        // With no LevelSummaryMessage instance alive this returns empty, which LoadScene reports
        // as a failed load.
        if (LevelSummaryMessage.instance != null){
            return LevelSummaryMessage.instance.summary.sceneName;
        }
        return string.Empty;
    }
}
