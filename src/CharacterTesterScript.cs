/*
 * Logs a randomly chosen one of six fixed strings every 301 frames.
 */
using UnityEngine;

public class CharacterTesterScript : MonoBehaviour {

    int timer;
    string[] phrazes = new string[6] {"Psidjic ebaniy", "Vot tak taak", "Kartoplya",
    "Ebat' ti krisyonok blyat'", "Ti pochti uvolen", "Ploho rabotaesh"};
    void Start()
    {
    }
    void Update()
    {
        // Pre-increment fires when timer reaches 301, then resets it to zero.
        if(++timer > 300)
        {
            GeneratePhraze();
            timer = 0;
        }
    }

    void GeneratePhraze()
    {
        int rand = Random.Range(0, phrazes.Length);
        var phraze = phrazes[rand];
        Debug.Log(phraze);
    }
}
