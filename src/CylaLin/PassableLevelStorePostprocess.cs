/*
 * Runs after all store items have registered and fixes their lock state and the initial selection.
 * Items add themselves to passableItems in Initialize; the list is reset in Awake.
 * PostprocessItems unlocks the item after each finished one and offers the one after each unlocked
 * one for purchase. It then unlocks any locked gaps below the highest unlocked item. On the first
 * call only, it selects an item and turns to its page.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CylaLin
{
public class PassableLevelStorePostprocess : MonoBehaviour 
{
    public static PassableLevelStorePostprocess instance;
    public List<PassableLevelsStoreItem> passableItems;
    /// <summary>
    /// Holds the index of the item after the last finished one seen in a pass, or 0 if none.
    /// SelectLastUnlocked selects this item.
    /// </summary>
    private int _lastUnlockedItem = 0;
    private bool _isFirstPostprocess = true;

    private void Awake()
    {
        instance = this;
        passableItems = new List<PassableLevelsStoreItem>();
    }

	public void PostprocessItems()
    {
        UnlockLockedAfterFinished();
        UnlockLockedBetweenUnlocked();
        SelectCorrectItem();
    }

    private void UnlockLockedAfterFinished()
    {
        // The pass runs forward, so an item unlocked here is seen unlocked on the next step.
        // UnlockInstantly gives it zero stars, so the item after it becomes purchasable. For
        // [finished, locked, locked], item 1 is unlocked and item 2 becomes available.
        for (int i = 0; i < passableItems.Count; i++) {
            if (IsLevelFinished(passableItems[i])) {
                UnlockNextLockedLevel(i);
            } else if (IsLevelUnlocked(passableItems[i])) {
				MakeAvailableNextLocked(i);
            }
        }
    }

    private bool IsLevelFinished(PassableLevelsStoreItem item)
    {
        if (item.isUnlocked && item.starsAchieved > 0) {
            return true;
        }

        return false;
    }

	private bool IsLevelUnlocked(PassableLevelsStoreItem item)
    {
        if (item.isUnlocked) {
            return true;
        }

        return false;
    }

    private void UnlockNextLockedLevel(int _index)
    {
        if (_index < passableItems.Count - 1 && passableItems[_index].isUnlocked == true) {
            _lastUnlockedItem = _index + 1;
            passableItems[_index + 1].UnlockInstantly();
        }
    }

	private void MakeAvailableNextLocked(int _index)
	{
		if (_index < passableItems.Count - 1 && passableItems[_index + 1].isUnlocked == false) {
			passableItems[_index + 1].MakeAvailableForPurchase();
		}
	}

    private void UnlockLockedBetweenUnlocked()
    {
        int lastUnlockedIndex = 0;

        for (int i = 0; i < passableItems.Count; i++) {
            if (passableItems[i].isUnlocked == true) {
                lastUnlockedIndex = i;
            }
        }

        // Every locked index below the highest unlocked one is opened and flagged new; for
        // [unlocked, locked, unlocked], item 1 is. With nothing unlocked, the bound is 0 and
        // nothing changes.
        for (int j = 0; j < lastUnlockedIndex; j++) {
            if (passableItems[j].isUnlocked == false) {
                passableItems[j].UnlockInstantly();
                passableItems[j].MarkAsNew();
            }
        }
    }

	private void SelectCorrectItem()
	{
        if (_isFirstPostprocess) {
            _isFirstPostprocess = false;

			if (PassableStoreBookmark.instance != null) {
				SelectItemFromBookmark();
			} else {
				SelectLastUnlocked();
			}
		}
	}

	private void SelectItemFromBookmark()
	{
        passableItems[PassableStoreBookmark.instance.item].Select();
        // Pages hold eight items, so item 17 is on page 2.
        int page = PassableStoreBookmark.instance.item / 8;
        PageViewer.instance.GoToPage(page);
		// The bookmark is removed once used, so later store visits fall back to the last unlocked
		// item.
		Destroy(PassableStoreBookmark.instance.gameObject);
	}

	private void SelectLastUnlocked()
	{
        passableItems[_lastUnlockedItem].Select();
        int page = _lastUnlockedItem / 8;
        PageViewer.instance.GoToPage(page);
    }
}

}
