/*
 * Carries the store position across scene loads: item index, item count and hard mode. The play
 * button sets it, and the store postprocessor uses and destroys it.
 */
using UnityEngine;

public class PassableStoreBookmark : MonoBehaviour
{
	public static PassableStoreBookmark instance;
	public int item;
	public int length;
	public bool isHardMode;

	public static void CreatePassableStoreBookmark(int _currentItemIndex, bool _isHardMode, int _itemsLength)
	{
		if (instance != null) {
			// The old bookmark is removed immediately, so the new object's Awake sees no live
			// instance and takes over. The fields are filled after Awake has run.
			DestroyImmediate(instance.gameObject);
		}

		GameObject obj = new GameObject("Bookmark passable store");
		PassableStoreBookmark bookmark = obj.AddComponent<PassableStoreBookmark>();
		bookmark.item = _currentItemIndex;
		bookmark.isHardMode = _isHardMode;
		bookmark.length = _itemsLength;
	}

	void Awake()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			DestroyImmediate(gameObject);
		}
	}

	public void GoNextItem()
	{
		// With length 10 and item 9, item becomes 10 and is set back to 9.
		item ++;

		// item never goes past the last item.
		if (item > length - 1) {
			item = length - 1;
		}
	}
}
