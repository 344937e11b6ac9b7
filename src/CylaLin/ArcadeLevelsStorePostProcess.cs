/*
 * Derives each arcade tile's state from its neighbours and chooses the initial selection. Tiles
 * add themselves to arcadeItems during Initialize, in list order. PostprocessItems makes the tile
 * after each unlocked one purchasable and unlocks any locked tile below the highest unlocked
 * index. On its first run only, it selects either the bookmarked tile or the highest unlocked tile
 * and turns the page viewer to it. Start also asks for a services connection when auto-login is
 * enabled.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CylaLin
{
    public class ArcadeLevelsStorePostProcess : MonoBehaviour
    {
        public static ArcadeLevelsStorePostProcess instance;

        public List<ArcadeLevelsStoreItem> arcadeItems;

        /// <summary>
        /// Index of the highest unlocked tile, set by MakeAvailableBetweenUnlocked and read by
        /// SelectLastUnlocked. It stays 0 when no tile is unlocked.
        /// </summary>
        int _lastUnlockedItem;
        /// <summary>
        /// Limits SelectCorrectItem to the first pass, so purchases that rerun the post-process
        /// keep the current selection.
        /// </summary>
        bool _isFirstPostprocess = true;

        void Awake ()
        {
            instance = this;
            arcadeItems = new List<ArcadeLevelsStoreItem>();
        }

        void Start ()
        {
            bool _isAutoconnect = true;

            _isAutoconnect = ServicesManager.instance.IsAutoLoginEnabled();

            if (_isAutoconnect)
            {
                ServicesManager.instance.Connect();
            }
        }

        public void PostprocessItems ()
        {
            MakeAvailableNextAfterUnlocked();
            // Because this runs after the availability pass, a gap tile already made purchasable
            // is then unlocked and switched to default graphics.
            MakeAvailableBetweenUnlocked();
            SelectCorrectItem();
        }

        /// <summary>
        /// For the list [unlocked, locked, locked], only item 1 becomes available. Item 2 waits
        /// until item 1 is unlocked.
        /// </summary>
        void MakeAvailableNextAfterUnlocked ()
        {
            for (int i = 0; i < arcadeItems.Count; i++)
            {
                if (IsLevelUnlocked(arcadeItems[i]))
                {
                    MakeAvailableNextLocked(i);
                }
            }
        }

        bool IsLevelUnlocked (ArcadeLevelsStoreItem item)
        {
            if (item.isUnlocked)
            {
                return true;
            }

            return false;
        }

        void UnlockNextLockedLevel (int _index)
        {
            if (_index < arcadeItems.Count - 1)
            {
                if (arcadeItems[_index].isUnlocked)
                {
                    _lastUnlockedItem = _index + 1;
                    arcadeItems[_index + 1].UnlockInstantly();
                }
            }
        }

        /// <summary>
        /// The bounds check skips the last tile, which has no successor. A successor that is
        /// already unlocked is left alone.
        /// </summary>
        void MakeAvailableNextLocked (int _index)
        {
            if (_index < arcadeItems.Count - 1)
            {
                if (arcadeItems[_index + 1].isUnlocked == false)
                {
                    arcadeItems[_index + 1].MakeAvailableForPurchase();
                }
            }
        }

        /// <summary>
        /// Unlocks and marks as new every locked item before the highest unlocked index, which is
        /// kept as the last unlocked item. For example, if 0 and 4 are unlocked, items 1 to 3 are
        /// unlocked. With nothing unlocked, last stays 0 and nothing changes.
        /// </summary>
        void MakeAvailableBetweenUnlocked ()
        {
            int last = 0;

            for (int i = 0; i < arcadeItems.Count; i++)
            {
                if (arcadeItems[i].isUnlocked)
                {
                    last = i;
                }
            }

            for (int i = 0; i < last; i ++)
            {
                if (arcadeItems[i].isUnlocked == false)
                {
                    arcadeItems[i].UnlockInstantly();
                    arcadeItems[i].MarkAsNew();
                }
            }

            _lastUnlockedItem = last;
        }

        void SelectCorrectItem ()
        {
            if (_isFirstPostprocess)
            {
                _isFirstPostprocess = false;

                if (ArcadeStoreBookmark.instance != null)
                {
                    SelectItemFromBookmark();
                }
                else
                {
                    SelectLastUnlocked();
                }
            }
        }

        /// <summary>
        /// Pages hold eight tiles, so bookmarked item 19 gives page 19 / 8 = 2. Destroying the
        /// bookmark afterwards makes later store loads without a new bookmark fall back to the
        /// highest unlocked tile.
        /// </summary>
        void SelectItemFromBookmark ()
        {
            arcadeItems[ArcadeStoreBookmark.instance.item].Select();
            int page = ArcadeStoreBookmark.instance.item / 8;

            PageViewer.instance.GoToPage(page);

            Destroy(ArcadeStoreBookmark.instance.gameObject);
        }

        /// <summary>
        /// Selects the highest unlocked item and opens its page.
        /// </summary>
        void SelectLastUnlocked ()
        {
            arcadeItems[_lastUnlockedItem].Select();
            // Integer division maps indices 0 to 7 to page 0 and 8 to 15 to page 1.
            int page = _lastUnlockedItem / 8;

            PageViewer.instance.GoToPage(page);
        }
    }
}
