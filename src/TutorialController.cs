/*
 * Only logs landing and jumping events to the console.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public void OnCharacterLands()
    {
        Debug.Log("Landing");
    }

    public void OnCharacterJumps()
    {
        Debug.Log("Jumping");
    }
}
