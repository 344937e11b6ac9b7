/*
 * Swaps between two skin objects, showing the action skin when the character jumps; landing
 * changes nothing, and CharacterSkinDefault restores the default.
 */
using UnityEngine;

public class TutorialCharacter : MonoBehaviour
{
    public GameObject characterSkinDefault;
    public GameObject characterSkinAction;

    public void OnCharacterLands()
    {

    }

    public void OnCharacterJumps()
    {
        CharacterSkinAction();
    }

    public void CharacterSkinDefault()
    {
        characterSkinAction.SetActive(false);
        characterSkinDefault.SetActive(true);
    }

    public void CharacterSkinAction()
    {
        characterSkinAction.SetActive(true);
        characterSkinDefault.SetActive(false);
    }
}
