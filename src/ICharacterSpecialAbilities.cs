/*
 * Declares character hooks for round start, jump, landing, death, finish and coin collection.
 */
using UnityEngine;

public interface ICharacterSpecialAbilities
{
    void OnRoundStart();
    void OnJump();
    void OnLand();
    void OnDeath();
    void OnFinish();
    void OnCoinCollect();
}
