/*
 * Models one purchasable level tile in the arcade store, backed by a save file for that level.
 * Initialize registers the tile with the post-process list and loads its saved state: with no file
 * the tile shows locked graphics, and with a file it shows default graphics. A tile is unlocked,
 * available for purchase or locked, and Select, Deselect and the Show methods swap between the
 * selected and unselected graphic sets of each state. Buying spends coins, saves the unlocked flag
 * and reruns the post-process. Play stores the level summary and a bookmark, then asks for a scene
 * switch.
 */
using UnityEngine;

namespace CylaLin
{
    public class ArcadeLevelsStoreItem : AbstractLevelsStoreItem
    {
        public Animation idleAnimationComponent;
        public Animation selectAnimationComponent;

        public GameObject defaultGraphics;
        public GameObject defaultSelectedGraphics;
        public GameObject defaultUnselectedGraphics;

        public GameObject lockedGraphics;

        public GameObject purchasingGraphics;
        public GameObject purchasingSelectedGraphics;
        public GameObject purchasingUnselectedGraphics;

        public GameObject newIcnObject;

        public LevelSummary summary;

        public TextMesh labelNumber;
        public TextMesh labelScore;
        public TextMesh labelName;
        public TextMesh labelPrice;

        public AlignObjectWithTextMesh labelPriceAlignmentComponent;
        public AlignWithTextMeshTwoPoint highscoreAlignment;

        public bool isUnlocked;
        public bool isAvailable;
        public bool isSelected;

        /// <summary>
        /// Set by AssignIndex and written into the bookmark by CreateBookmark. The post-process
        /// later uses it to index its own item list.
        /// </summary>
        int index;

        public override void AssignIndex(int _index)
        {
            index = _index;
        }

        /// <summary>
        /// The summary message and the bookmark are both objects kept across scene loads, so they
        /// carry the chosen level and this tile's position into later scenes.
        /// </summary>
        public void OnPlayButton() 
        {
            CreateLevelSummaryMessage();
            StopStoreMusic();
            PlayButtonSound();
            OpenCharactersStore();
            CreateBookmark();
        }

        void CreateBookmark ()
        {
            // The bookmark records the observer's total item count alongside this tile's index.
            int itemsLength = LevelItemsObserver.instance.items.Count;
            ArcadeStoreBookmark.CreateArcadeStoreBookmark(index, itemsLength);
        }

        void CreateLevelSummaryMessage ()
        {
            LevelSummaryMessage.GenerateLevelSummaryMessage(summary, false);
        }

        void OpenCharactersStore ()
        {
            TransitionController.Instance.SwitchScene(Scenes.CharactersStore);
        }

        void StopStoreMusic ()
        {
            if (AudioController.instance != null)
            {
                AudioController.instance.StopDynamicMusic();
            }
        }

        void PlayButtonSound ()
        {
            if (AudioController.instance != null)
            {
                AudioController.instance.PlayUIButtonClick();
            }
        }

        /// <summary>
        /// The price check uses coins &gt;= price, so a price of 50 with exactly 50 coins succeeds.
        /// Unlock runs before the coins are spent and the label is refreshed.
        /// </summary>
        public void OnPurchaseButton()
        {
            if (IsCoinsEnought())
            {
                Unlock();
                SpendCoins();
                UpdateCoinsLabel();
                PlayPurchasingSound();

                AnalyticsManager.SendAnalyticsPurchasingLevels(summary.filename);
            }
            else
            {
                OnNotEnoughtCoins();
                AnalyticsManager.SendAnalyticsEvent("not enought coins for level");
            }
        }

        /// <summary>
        /// Returns true when the coins cover the price or exceed it. For example, 49 coins against
        /// a price of 50 returns false.
        /// </summary>
        bool IsCoinsEnought ()
        {
            int coins = CoinsStorage.instance.GetCoins();
            if (coins >= summary.price)
            {
                return true;
            }
            return false;
        }

        void SpendCoins ()
        {
            CoinsStorage.instance.SpendCoins(summary.price);
        }

        void UpdateCoinsLabel ()
        {
            LevelsStoreManager.instance.UpdateCoinsLabel();
        }

        /// <summary>
        /// Selecting runs after isUnlocked is set, so the tile shows the default selected set. The
        /// post-process then makes the next locked tile available and fills gaps, and Save writes
        /// the flag to this level's file. Because the post-process picks a selection only on its
        /// first pass, this purchased tile stays selected.
        /// </summary>
        void Unlock ()
        {
            if (!isUnlocked)
            {
                isUnlocked = true;

                Selecting();

                ArcadeLevelsStorePostProcess.instance.PostprocessItems();
                Save();
            }
        }

        void PlayPurchasingSound ()
        {
            AudioController.instance.PlayPurchasingLevel();
        }

        void OnNotEnoughtCoins ()
        {
            LevelsStoreManager.instance.OnNotEnoughtCoins();
        }

        /// <summary>
        /// The soft click plays only when the tile is not already selected, which matches Select
        /// ignoring tiles that are already selected.
        /// </summary>
        public void SelectWithTap()
        {
            if (!isSelected)
            {
                PlaySelectingSound();
            }
            Select();
        }

        /// <summary>
        /// Unlocked and available tiles both go through Selecting, which picks the right graphic
        /// set. Locked tiles only shake and stay unselected.
        /// </summary>
        public void Select()
        {
            if (!isSelected)
            {
                if (isUnlocked)
                {
                    Selecting();
                }
                else if (isAvailable)
                {
                    Selecting();
                }
                else
                {
                    SelectLocked();
                }
            }
        }

        void PlaySelectingSound ()
        {
            if (AudioController.instance != null)
            {
                AudioController.instance.PlayUISoftButtonClick();
            }
        }

        void SelectLocked ()
        {
            selectAnimationComponent.Play("short_shake");
        }

        /// <summary>
        /// DeselectAll runs before isSelected becomes true. If the observer's list contains this
        /// tile, its Deselect sees false and does nothing, so the tile is not immediately cleared.
        /// </summary>
        void Selecting ()
        {
            selectAnimationComponent.Play("short_shake");

            DeselectAll();

            isSelected = true;

            PlayIdleAnimation();

            if (isUnlocked)
            {
                ShowDefaultSelectedGraphics();
            }
            else if (isAvailable)
            {
                ShowAvailableSelectedGraphics();
            }
        }

        void PlayIdleAnimation ()
        {
            idleAnimationComponent.Play("item_idle");
        }

        void StopIdleAnimation ()
        {
            idleAnimationComponent.Play("item_stop");
        }

        /// <summary>
        /// A tile that is neither unlocked nor available keeps its graphics and only stops the idle
        /// animation.
        /// </summary>
        public override void Deselect()
        {
            if (isSelected)
            {
                isSelected = false;

                if (isUnlocked)
                {
                    ShowDefaultGraphics();
                }
                else if (isAvailable)
                {
                    ShowAvailableGraphics();
                }

                StopIdleAnimation();
            }
        }

        void DeselectAll ()
        {
            LevelItemsObserver.instance.DeselectAll();
        }

        /// <summary>
        /// The post-process calls this for the locked tile right after an unlocked one. It shows
        /// the unselected price set and fills in the price label.
        /// </summary>
        public void MakeAvailableForPurchase ()
        {
            isAvailable = true;
            ShowAvailableGraphics();
        }

        public void MarkAsNew ()
        {
            Debug.Log("mark as new");
            newIcnObject.SetActive(true);
        }

        /// <summary>
        /// Assumes the post-process instance already exists. Tiles are appended in call order, and
        /// the post-process treats list position as level order when it finds neighbours and
        /// computes pages.
        /// </summary>
        public override void Initialize(LevelSummary _levelSummary)
        {
            summary = _levelSummary;
            ArcadeLevelsStorePostProcess.instance.arcadeItems.Add(this);
            Load();
        }

        void Load ()
        {
            // The path is the persistent data folder joined with '/' and the level's filename. A
            // null result keeps the tile locked.
            EndlessLevelSerializableData data = Serializer.Deserialize<EndlessLevelSerializableData>(Application.persistentDataPath + '/' + summary.filename);

            if (data == null)
            {
                ShowLockedGraphics();
            }
            else
            {
                ApplyLoadedData(data);
            }
        }

        void ShowLockedGraphics ()
        {
            lockedGraphics.SetActive(true);
            defaultGraphics.SetActive(false);
            purchasingGraphics.SetActive(false);
        }

        void ApplyLoadedData(EndlessLevelSerializableData _loadedData)
        {
            isUnlocked = _loadedData.isUnlocked;
            AssignScoreToItem(_loadedData);
            ShowDefaultGraphics();
        }

        /// <summary>
        /// A missing highscore or the string "0" displays "-". Any other string, such as "1250", is
        /// shown as stored.
        /// </summary>
        void AssignScoreToItem (EndlessLevelSerializableData _data)
        {
            if (_data.highscore == null || _data.highscore == "0")
            {
                SetScoreLabel("-");
            }
            else
            {
                SetScoreLabel(_data.highscore);
            }
        }

        void SetScoreLabel (string _value)
        {
            labelScore.text = _value;
            highscoreAlignment.Align();
        }

        /// <summary>
        /// Every Show method sets all three top-level sets (default, locked and purchasing), so
        /// exactly one of them is active after any call.
        /// </summary>
        void ShowDefaultGraphics()
        {
            defaultGraphics.SetActive(true);
            defaultUnselectedGraphics.SetActive(true);
            defaultSelectedGraphics.SetActive(false);
            lockedGraphics.SetActive(false);
            purchasingGraphics.SetActive(false);
            AssignName();
        }

        void ShowDefaultSelectedGraphics ()
        {
            defaultGraphics.SetActive(true);
            defaultUnselectedGraphics.SetActive(false);
            defaultSelectedGraphics.SetActive(true);
            lockedGraphics.SetActive(false);
            purchasingGraphics.SetActive(false);
            AssignName();
        }

        /// <summary>
        /// The price label is refreshed here but not in ShowAvailableSelectedGraphics, which relies
        /// on this method having filled it in earlier.
        /// </summary>
        void ShowAvailableGraphics ()
        {
            purchasingGraphics.SetActive(true);
            purchasingUnselectedGraphics.SetActive(true);
            purchasingSelectedGraphics.SetActive(false);
            AssingPrice();
            defaultGraphics.SetActive(false);
            lockedGraphics.SetActive(false);
        }

        void AssingPrice ()
        {
            labelPrice.text = summary.price.ToString();
            AlignPrice();
        }

        void AlignPrice ()
        {
            labelPriceAlignmentComponent.Align();
        }

        void ShowAvailableSelectedGraphics ()
        {
            purchasingGraphics.SetActive(true);
            purchasingUnselectedGraphics.SetActive(false);
            purchasingSelectedGraphics.SetActive(true);
            defaultGraphics.SetActive(false);
            lockedGraphics.SetActive(false);
        }

        void AssignName ()
        {
            labelName.text = summary.storeName;
        }

        public override void AssignItemNumber (int _number)
        {
            labelNumber.text = _number.ToString();
        }

        /// <summary>
        /// Unlike Unlock, this neither selects the tile nor reruns the post-process. That lets the
        /// post-process call it inside its own loops without re-entering itself.
        /// </summary>
        public override void UnlockInstantly()
        {
            if (!isUnlocked)
            {
                Debug.Log("Unlocking instantly");
                isUnlocked = true;
                Save();
                ShowDefaultGraphics();
            }
        }

        /// <summary>
        /// Builds a new record, sets only its unlocked flag, and writes it over this level's file.
        /// </summary>
        void Save()
        {
            EndlessLevelSerializableData data = new EndlessLevelSerializableData();
            data.isUnlocked = isUnlocked;

            Serializer.Serialize<EndlessLevelSerializableData>(data, Application.persistentDataPath + '/' + summary.filename);
        }
    }
}
