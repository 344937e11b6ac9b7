/*
 * Defines the calls a level store tile must support, so observer and setup code can drive tiles
 * without knowing their concrete type.
 */
using UnityEngine;

namespace CylaLin
{
    public abstract class AbstractLevelsStoreItem : MonoBehaviour
    {
        public abstract void Initialize(LevelSummary _levelSummary);
        public abstract void AssignItemNumber (int _number);
        public abstract void UnlockInstantly();
        public abstract void Deselect();
        public abstract void AssignIndex (int _index);
    }
}
