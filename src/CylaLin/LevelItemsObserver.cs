/*
 * Holds the scene's list of store items so that one tile can deselect the others. Awake assigns
 * the static instance and a fresh list, so the most recent observer's Awake wins. AddItem appends
 * an item, and DeselectAll calls Deselect on every entry in the list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CylaLin
{
    public class LevelItemsObserver : MonoBehaviour
    {
        public static LevelItemsObserver instance;

        public List<AbstractLevelsStoreItem> items;

        void Awake()
        {
            Singleton();
            InitializeListOfItems();
        }

        void Singleton()
        {
            instance = this;
        }

        void InitializeListOfItems()
        {
            items = new List<AbstractLevelsStoreItem>();
        }

        public void AddItem(AbstractLevelsStoreItem _item)
        {
            items.Add(_item);
        }

        public void DeselectAll()
        {
            foreach (AbstractLevelsStoreItem item in items)
            {
                item.Deselect();
            }
        }

        public static void Create ()
        {
            GameObject gameObject = new GameObject("Items Observer");
            gameObject.AddComponent<LevelItemsObserver>();
        }
    }
}
