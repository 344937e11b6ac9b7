/*
 * Represents one level tile in a level store and keeps its lock state, star count and on-screen
 * look in step. Initialize registers the tile with the store postprocessor and loads its saved
 * state from a file named after the level. A missing file leaves the tile locked. Select and
 * Deselect switch between three graphic sets: default for unlocked tiles, purchasing for available
 * ones and locked otherwise. Purchase and play buttons spend coins or leave for the characters
 * scene. Every change to lock state or stars is written back through Save.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CylaLin
{
	public class PassableLevelsStoreItem : AbstractLevelsStoreItem
	{
		#region Public Fields

		public bool isHardLevelItem;

		public Animation idleAnimationComponent;

		public Animation selectAnimationComponent;

		public GameObject defaultGraphics;

		public GameObject defaultSelectedGraphics;

		public GameObject defaultUnselectedGraphics;

		public GameObject lockedGraphics;

		public GameObject purchasingGraphics;

		public GameObject purchasingSelectedGraphics;

		public GameObject purchasingUnselectedGraphics;

		public GameObject crownObject;

		public GameObject newIcnObject;

		public LevelSummary summary;

		public TextMesh labelNumber;

		public TextMesh labelName;

		public SpriteRenderer[] stars;

		public Sprite emptyStarSprite;

		public Sprite starSprite;

		public TextMesh labelPrice;

		public AlignObjectWithTextMesh labelPriceAlignmentComponent;

		public bool isUnlocked = false;

		public int starsAchieved = 0;

		public bool isAvailable = false;

		public bool isSelected = false;

		#endregion Public Fields
		#region Private Fields

		/// <summary>
		/// Position of this tile in the store, given through AssignIndex; it is saved into the
		/// bookmark on play.
		/// </summary>
		private int index;

		#endregion Private Fields

		public override void AssignIndex(int _index)
		{
			index = _index;
		}

		public void OnPlayButton()
		{
			CreateLevelSummaryMessage();
			StopStoreMusic();
			OpenCharactersStore();
			CreateBookmark();
		}

		/// <summary>
		/// The bookmark keeps this index, the mode and the item count, so returning to the levels
		/// store can reopen the same store and reselect this tile.
		/// </summary>
		private void CreateBookmark()
		{
			// Get items length.
			int length = LevelItemsObserver.instance.items.Count;

			// Create bookmark.
			PassableStoreBookmark.CreatePassableStoreBookmark(index, isHardLevelItem, length);
		}

		private void CreateLevelSummaryMessage()
		{
			LevelSummaryMessage.GenerateLevelSummaryMessage(summary, false);
		}

		private void OpenCharactersStore()
		{
			TransitionController.Instance.SwitchScene(Scenes.CharactersStore);
		}

		private void StopStoreMusic()
		{
			if (AudioController.instance != null) {
				AudioController.instance.StopDynamicMusic();
				AudioController.instance.PlayUIButtonClick();
			}
		}

		public void OnPurchaseButton()
		{
			// A price equal to the balance is enough. Unlock runs before the coins are spent,
			// which saves the tile and reruns the postprocess that offers the next tile for
			// purchase.
			if (IsCoinsEnought()) {
				Unlock();
				SpendCoins();
				UpdateCoinsLabel();
				PlayPurchasingSound();
                AnalyticsManager.SendAnalyticsPurchasingLevels(summary.filename);
			} else {
				OnNotEnoughtCoins();
				AnalyticsManager.SendAnalyticsEvent("not enought coins for level");
			}
		}

		private bool IsCoinsEnought()
		{
			int coins = CoinsStorage.instance.GetCoins();

			if (coins >= summary.price) {
				return true;
			}

			return false;
		}

		private void SpendCoins()
		{
			CoinsStorage.instance.SpendCoins(summary.price);
		}

		private void UpdateCoinsLabel()
		{
			LevelsStoreManager.instance.UpdateCoinsLabel();
		}

		private void Unlock()
		{
			if (isUnlocked == false) {
				isUnlocked = true;
				// isUnlocked is already true here, so Selecting shows the default selected look
				// rather than the purchasing one.
				Selecting();
				PassableLevelStorePostprocess.instance.PostprocessItems();
				Save();
			}
		}

		private void PlayPurchasingSound()
		{
			AudioController.instance.PlayPurchasingLevel();
		}

		private void OnNotEnoughtCoins()
		{
			LevelsStoreManager.instance.OnNotEnoughtCoins();
		}

		public void SelectWithTap()
		{
			// The click sound plays only when the tap changes the selection.
			if (isSelected == false) {
				PlaySelectingSound();
			}
			
			Select();
		}

		public void Select()
		{
			// An already selected tile ignores the call. A locked, unavailable tile only shakes
			// and never becomes the selection.
			if (isSelected == false) {
				if (isUnlocked == true) {
					Selecting();
				} else if (isAvailable == true) {
					Selecting();
				} else {
					SelectLocked();
				}
			}
		}

		private void PlaySelectingSound()
		{
			if (AudioController.instance != null) {
				AudioController.instance.PlayUISoftButtonClick();
			}
		}

		private void SelectLocked()
		{
			selectAnimationComponent.Play("short_shake");
		}

		private void Selecting()
		{
			selectAnimationComponent.Play("short_shake");
			// isSelected is set only after DeselectAll, so a deselect sweep that reaches this tile
			// finds it unselected and leaves its graphics alone.
			DeselectAll();
			isSelected = true;
			PlayIdleAnimation();

			if (isUnlocked == true) {
				ShowDefaultSelectedGraphics();
			} else if (isAvailable == true) {
				ShowAvailableSelectedGraphics();
			}
		}

		private void PlayIdleAnimation()
		{
			idleAnimationComponent.Play("item_idle");
		}

		private void StopIdleAnimation()
		{
			idleAnimationComponent.Play("item_stop");
		}

		public override void Deselect()
		{
			if (isSelected == true) {
				isSelected = false;

				// A locked tile has no selected look, so only the idle animation is stopped.
				if (isUnlocked) {
					ShowDefaultGraphics();
				} else if (isAvailable) {
					ShowAvailableGraphics();
				}

				StopIdleAnimation();
			}
		}

		private void DeselectAll()
		{
			LevelItemsObserver.instance.DeselectAll();
		}

		public void MakeAvailableForPurchase()
		{
			isAvailable = true;
			ShowAvailableGraphics();
		}
		
		public void MarkAsNew()
		{
			Debug.Log("mark as new");
			newIcnObject.SetActive(true);
		}

		public override void Initialize(LevelSummary _levelSummary)
		{
			summary = _levelSummary;
			// The postprocessor's list must already exist, because registration happens before any
			// loading.
			PassableLevelStorePostprocess.instance.passableItems.Add(this);
			Load();
		}

		private void Load()
		{
			AdventureLevelSerializableData loadedData = 
				Serializer.Deserialize<AdventureLevelSerializableData>(Application.persistentDataPath + '/' + summary.filename);

			if (loadedData == null) {
				ShowLockedGraphics();
			} else {
				ApplyLoadedData(loadedData);
			}
		}

		private void ShowLockedGraphics()
		{
			lockedGraphics.SetActive(true);
			defaultGraphics.SetActive(false);
			purchasingGraphics.SetActive(false);
		}

		private void ApplyLoadedData(AdventureLevelSerializableData _loadedData)
		{
			isUnlocked = _loadedData.isUnlocked;
			starsAchieved = _loadedData.starsAchieved;
			ShowDefaultGraphics();
		}

		private void ShowDefaultGraphics()
		{
			defaultGraphics.SetActive(true);
			defaultUnselectedGraphics.SetActive(true);
			defaultSelectedGraphics.SetActive(false);
			lockedGraphics.SetActive(false);
			purchasingGraphics.SetActive(false);
			AssignName();
			AssignStars();
		}

		private void ShowDefaultSelectedGraphics()
		{
			defaultGraphics.SetActive(true);
			defaultUnselectedGraphics.SetActive(false);
			defaultSelectedGraphics.SetActive(true);
			lockedGraphics.SetActive(false);
			purchasingGraphics.SetActive(false);
			AssignName();
			AssignStars();
		}

		private void ShowAvailableGraphics()
		{
			purchasingGraphics.SetActive(true);
			purchasingUnselectedGraphics.SetActive(true);
			purchasingSelectedGraphics.SetActive(false);
			// The price text is set before alignment, so alignment measures the new text.
			AssingPrice();
			defaultGraphics.SetActive(false);
			lockedGraphics.SetActive(false);
		}

		private void AssingPrice()
		{
			labelPrice.text = summary.price.ToString();
			AlignPrice();
		}

		private void AlignPrice()
		{
			labelPriceAlignmentComponent.Align();
		}

		private void ShowAvailableSelectedGraphics()
		{
			purchasingGraphics.SetActive(true);
			purchasingUnselectedGraphics.SetActive(false);
			purchasingSelectedGraphics.SetActive(true);
			defaultGraphics.SetActive(false);
			lockedGraphics.SetActive(false);
		}

		private void AssignName()
		{
			labelName.text = summary.storeName;
		}

		private void AssignStars()
		{
			// Stars are drawn only for unlocked tiles. Star i is filled when i is below
			// starsAchieved, so 2 stars over three sprites give filled, filled, empty.
			if (isUnlocked == true) {
				for (int i = 0; i < stars.Length; i++) {
					if (i < starsAchieved) {
						stars[i].sprite = starSprite;
					} else {
						stars[i].sprite = emptyStarSprite;
					}
				}

				ShowCrownBasedOnStars();
			}
		}

		private void ShowCrownBasedOnStars()
		{
			// The crown shows at three or more stars.
			if (starsAchieved > 2) {
				crownObject.SetActive(true);
			} else {
				crownObject.SetActive(false);
			}
		}

		public override void AssignItemNumber(int _number)
		{
			labelNumber.text = _number.ToString();
		}

		public override void UnlockInstantly()
		{
			// A newly opened tile starts at zero stars and is saved before it is drawn. An already
			// unlocked tile keeps its stars.
			if (isUnlocked == false) {
				isUnlocked = true;
				starsAchieved = 0;
				Save();
				ShowDefaultGraphics();
			}
		}

		private void Save()
		{
			AdventureLevelSerializableData data = new AdventureLevelSerializableData {
				isUnlocked = this.isUnlocked,
				starsAchieved = this.starsAchieved
			};

			Serializer.Serialize<AdventureLevelSerializableData>(data, Application.persistentDataPath + '/' + summary.filename);
		}
	}

}
