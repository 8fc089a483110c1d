/*
 * Runs the workshop scene's upgrade UI. When enabled, it builds one entity object and one bubble
 * for each saved entity, and the progress bar opens one of three level skin screens. Injection
 * supplies the user, the workshop data and the save commands, and then Init subscribes to the
 * user's experience so that a progress change redraws the bubbles and the bar. Buying an entity
 * upgrade spends coins, raises that entity's level, adds experience and saves. A level skin is
 * bought with coins or with a rewarded ad. Each open or close notice toggles drag on the scene's
 * UIDragAndDrop and calls the public callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALRIRO.Model;
using Model;
using Model.Item.Currency;
using MyOrderPoint;
using UniRx;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace RaldeRa.Workshop
{
    public class UpgradeWorkshop : MonoBehaviour 
    {
        /// <summary>
        /// Called after the drag is switched off, each time a popup or level screen opens.
        /// </summary>
        public Action OnAnyScreenOpened { get; set; }
        public Action OnAnyScreenClosed { get; set; }
        
        
        /// <summary>
        /// Popups, bubbles and level screens are instantiated under this UI root; entity objects go
        /// under entitiesRoot.
        /// </summary>
        [SerializeField] private RectTransform uiRoot;
        [SerializeField] private Transform entitiesRoot;

        [SerializeField] private GameObject levelScreenPrefab;
        [SerializeField] private GameObject entityPrefab;
        [SerializeField] private GameObject entityPopupPrefab;
        [SerializeField] private GameObject bubblePrefab;
        
        
        [Space]
        [SerializeField] private UpgradeLevelProgressBar upgradeLevelProgressBar;


        [Header("Config")]
        [SerializeField] private UpgradeWorkshopConfig workshopConfig;
        [SerializeField] private UpgradeWorkshopEntitiesConfig entitiesConfig;
        
        
        /// <summary>
        /// These four are set only in the injected Init, and CreateEntities and every handler
        /// depend on them.
        /// </summary>
        private WorkshopData workshopData;
        private Model.User.User user;
        private CALRIRO.Commands.SaveWorkshopCommand saveWorkshopCommand;
        private Commands.custom.SaveUserCommand saveUserCommand;
        
        /// <summary>
        /// The user's coins; a user who never had coins has none to spend.
        /// </summary>
        private CoinsCurrency UserCoins => (CoinsCurrency)user.GetItem<CoinsCurrency>() ?? new CoinsCurrency();
        
        /// <summary>
        /// Holds the Init subscriptions; screen and popup subscriptions are disposed with their own
        /// objects or with this component instead.
        /// </summary>
        private CompositeDisposable compositeDisposable;
        
        /// <summary>
        /// One record per built entity, so OnDisable can destroy each entity together with its
        /// bubble.
        /// </summary>
        private List<EntityInfo> entities = new();





        /// <summary>
        /// The level's entities come with their bubbles, and the progress bar opens the level skin screen.
        /// </summary>
        private void OnEnable()
        {
            // Reads workshopData, so it relies on the injected Init having already set it.
            CreateEntities();
            upgradeLevelProgressBar.OnButtonClick = OpenUpgradeLevelScreen;
        }
        
        private void OnDisable()
        {
            // Tears down everything OnEnable built. The Init subscriptions are disposed too and
            // come back only when Init runs again, not on the next OnEnable.
            upgradeLevelProgressBar.OnButtonClick = null;
            foreach (var entityInfo in entities)
            {
                Destroy(entityInfo.entity.gameObject);
                Destroy(entityInfo.bubble.gameObject);
            }
            entities.Clear();
            compositeDisposable?.Dispose();
            compositeDisposable = null;
        }

        
        [Inject]
        private void Init(global::Workshop workshop,
            Model.User.User user,
            CALRIRO.Commands.SaveWorkshopCommand.Factory saveWorkshopCommandFactory,
            Commands.custom.SaveUserCommand.Factory saveUserCommandFactory)
        {
            // Injection entry. After storing the dependencies it runs the public Init and sends a
            // closed notice, so drag on UIDragAndDrop starts switched on.
            this.saveWorkshopCommand = saveWorkshopCommandFactory.Create();
            this.saveUserCommand = saveUserCommandFactory.Create();
            this.user = user;
            this.workshopData = workshop.WorkshopData;
            
            Init();
            CallOnAnyScreenClosed();
        }

        public void Init()
        {
            // Disposing the old set first lets Init be called again without doubling the
            // experience subscriptions.
            compositeDisposable?.Dispose();
            compositeDisposable = new CompositeDisposable();
            // Publishes the user's coins to the shared CurrencyManager, from the UserCoins read at
            // this moment.
            CurrencyManager.Coins = UserCoins;
            
            UserCoins.ReactiveValue.Subscribe(currency => { }).AddTo(compositeDisposable);
            
            
            
            // A user without experience starts at level 1 with 0 progress, and this is saved at
            // once so the stored user has the component.
            if (user.Experience == null)
            {
                user.Experience = new ExperienceComponent();
                user.Experience.Level.Value = 1;
                user.Experience.Progress.Value = 0;
                
                saveUserCommand.Execute();
            }
            
            // Any progress change redraws the upgrade bubbles and moves the progress bar.
            user.Experience.Progress.Subscribe(xp =>
            {
                UpdateEntityBubbles();
                UpdateLevelProgressBar(workshopConfig.GetLevelSkinProgress(xp));
            }).AddTo(compositeDisposable);
            
            
            
            
            
            // The bar is drawn straight away and on each level change, from the experience gathered.
            UpdateLevelProgressBar(workshopConfig.GetLevelSkinProgress(user.Experience.Progress.Value));
            // Only the bar is redrawn on a level change; the bubbles follow progress alone.
            user.Experience.Level.Subscribe(level => UpdateLevelProgressBar(workshopConfig.GetLevelSkinProgress(user.Experience.Progress.Value))).AddTo(compositeDisposable);
        }


        private void CreateEntities()
        {
            // Initialize returns true when it changed the workshop data from the entities config,
            // and only then is the workshop saved before anything is built.
            if (workshopData.Initialize(entitiesConfig))
            {
                saveWorkshopCommand.Execute();
            }
            
            foreach (var entityData in workshopData.EntityDataList)
            {
                // An instance with no UpgradeWorkshopEntity is skipped and never enters entities,
                // so it gets no bubble.
                var monobehPrefab = Object.Instantiate(entityPrefab);
                var monoBeh = monobehPrefab.GetComponent<UpgradeWorkshopEntity>();

                if (monoBeh == null)
                {
                    continue;
                }
                
                // The id from saved data replaces the prefab's serialized id; the bubble's popup
                // and its lookups later find the entity by this id.
                monoBeh.Id = entityData.Entity.id;
                monobehPrefab.transform.SetParent(entitiesRoot);
                monobehPrefab.transform.localPosition = Vector3.zero;
                monobehPrefab.transform.localRotation = Quaternion.identity;
                monobehPrefab.transform.localScale = Vector3.one;

                // The mesh depends on the entity and its saved level number. It is parented with
                // worldPositionStays false, so it keeps its prefab-local pose under the entity.
                monoBeh.MeshInstance = Object.Instantiate(entitiesConfig.GetMeshWorkshop(entityData.Entity, entityData.Level.LevelNumber));
                monoBeh.MeshInstance.transform.SetParent(monoBeh.transform, false);

                var bubble = CreateBubble(monoBeh);

                var entityInfo = new EntityInfo
                {
                    entity = monoBeh,
                    bubble = bubble
                };
                
                entities.Add(entityInfo);
            }
            
            // Draws every bubble once, right after they are all built.
            UpdateEntityBubbles();
        }

        private UpgradeBubble CreateBubble(UpgradeWorkshopEntity entity)
        {
            // The bubble starts inactive under the UI root and is then tied to the entity's
            // placeholder through its own SetParent.
            var bubbleInstance = Object.Instantiate(bubblePrefab, uiRoot);
            bubbleInstance.SetActive(false);

            var bubble = bubbleInstance.GetComponent<UpgradeBubble>();
            
            bubble.SetParent(entity.BubblePlaceholder);

            // The subscription is disposed with the bubble. The bubble hides and the open notice
            // goes out only when the popup actually opened, which fails when the entity cannot
            // level up.
            bubble.OnFreeClicked.Subscribe(_ =>
            {
                if (TryOpenUpgradeEntityPopup(entity, bubble))
                {
                    bubbleInstance.SetActive(false);
                    
                    CallOnAnyScreenOpened();
                }
            }).DisposeWith(bubble);

            return bubble;
        }

        private void UpdateEntityBubbles()
        {
            foreach (var entityInfo in entities)
            {
                // Each bubble is redrawn from the config, its entity and the user's experience,
                // and then has Deactivate called, in that order.
                entityInfo.bubble.UpdateVisual(workshopConfig, entityInfo.entity, user.Experience);
                
                entityInfo.bubble.Deactivate();
            }
        }

        
        private void UpdateLevelSkinScreen(UpgradeLevelScreen screen, int newLevelSkin, int currentLevelSkin)
        {
            // Rebuilds the screen for newLevelSkin: it switches the background, destroys the old
            // model copy, instantiates the active model under ModelParent, and sets the panel and
            // the character pose.
            workshopConfig.ActivateModelBackground(newLevelSkin);
                        
            screen.ModelInstance?.Destroy();
            screen.ModelInstance = Object.Instantiate(workshopConfig.GetActiveModel(), screen.ModelParent);

            var currency = UserCoins.ReactiveValue.Value;
            // Without an argument these give the active skin's pose; the branch below swaps in the
            // pose of the opening skin.
            var characterPosition = workshopConfig.GetCharacterPosition();
            var characterRotation = workshopConfig.GetCharacterRotation();
            var price = screen.Price;

            // Exactly one level above the opening level means the skin was bought while this
            // screen is open. The coins were already spent, so the panel shows them as they are,
            // and the character keeps the previous skin's pose. Example: opened at 3 with 500 coins,
            // bought to 4 for 200: the panel gets 300.
            if (currentLevelSkin + 1 == newLevelSkin)
            {
                characterPosition = workshopConfig.GetCharacterPosition(currentLevelSkin);
                characterRotation = workshopConfig.GetCharacterRotation(currentLevelSkin);
            }

            screen.LeftPanel.UpdateState(currency, price);
            
            screen.Character.position = characterPosition;
            screen.Character.localRotation = characterRotation;
        }
        
        private void OpenUpgradeLevelScreenAsCurrency()
        {
            // The screen is built for the skin one above the current one, shown with that skin's
            // perk text and its after-unlock coin amount.
            var upgradeLevelScreenInstance = Object.Instantiate(levelScreenPrefab, uiRoot);

            var upgradeLevelScreen = upgradeLevelScreenInstance.GetComponent<UpgradeLevelScreen>();
            var nextLevelSkin = workshopConfig.GetLevelSkin(workshopData.CurrentLevelSkin.Value + 1);
            upgradeLevelScreen.InitAsCurrency(nextLevelSkin.PerkDescription, nextLevelSkin.currencyAmount.afterUnlock);
             
            void SpendTryOpenScreen()
            {
                // The screen buys only the skin it was opened for, and nothing changes unless the
                // coins were actually spent.
                if (workshopData.CurrentLevelSkin.Value + 1 != nextLevelSkin.level || !UserCoins.TrySpendCash(upgradeLevelScreen.Price))
                {
                    return;
                }
                
                // The level is read before the increment, so the animations below address the skin
                // that was just left.
                var currentLevelSkin = workshopData.CurrentLevelSkin.Value;
                
                workshopData.CurrentLevelSkin.Value++;
                // Raising the current level and recording the new one as received come before the
                // save, so both are stored together.
                workshopData.ReceiveLevelSkin(workshopData.CurrentLevelSkin.Value);
                
                SaveProfile();
                
               
                // Stops the go animation on the old skin's model, then starts the open-box
                // animation on the active model, run as a coroutine on this component.
                workshopConfig.GetAnimationModel(currentLevelSkin).StopGoAnimation();
                
                var open = workshopConfig.GetAnimationModel().StartOpenBoxAnimation(currentLevelSkin);
                
                open.StartAsCoroutine(this);
            }
            
            upgradeLevelScreen.OnBackButtonClicked.Subscribe(_ =>
            {
                CloseCurrentOpenScreen(upgradeLevelScreenInstance);
                        
                CallOnAnyScreenClosed();
            }).DisposeWith(upgradeLevelScreen);
            
            upgradeLevelScreen.OnBuyButtonClicked.Subscribe(_ =>
            {
                SpendTryOpenScreen();
            }).DisposeWith(upgradeLevelScreen);

            
            // The level at opening. The one-above branch in UpdateLevelSkinScreen applies after a
            // buy made from this screen.
            var currentLevelSkin = workshopData.CurrentLevelSkin.Value;
            
            
            // Both subscriptions redraw the screen, one when the level changes and one when the
            // coins change, and both are disposed with the screen.
            workshopData.CurrentLevelSkin.Subscribe(newLevelSkin =>
            {
                UpdateLevelSkinScreen(upgradeLevelScreen, newLevelSkin, currentLevelSkin);
            }).DisposeWith(upgradeLevelScreen);
            
            
            UserCoins.ReactiveValue.Subscribe(currency =>
            {
                var newLevelSkin = workshopData.CurrentLevelSkin.Value;
                
                UpdateLevelSkinScreen(upgradeLevelScreen, newLevelSkin, currentLevelSkin);
            }).DisposeWith(upgradeLevelScreen);

        }
        
        private bool TryOpenUpgradeEntityPopup(UpgradeWorkshopEntity entity, UpgradeBubble bubble)
        {
            // nextLevel starts as the entity's first configured level and is replaced by the saved
            // level's next one once an upgrade is possible.
            var nextLevel = entitiesConfig.GetEntity(entity.Id).levels[0];
            var entityConfig = entitiesConfig.GetEntity(entity.Id);

            // The saved data is matched to the scene entity by the id set in CreateEntities.
            var entityData = workshopData.EntityDataList.Find(data => data.Entity.id == entity.Id);

            // When no further level exists, no popup is created and the bubble stays as it was.
            if (!entityData.Level.CanNextLevelUp())
            {
                return false;
            }
            
            nextLevel = entityData.Level.GetNextLevel();
                        
            
            // The popup is built with the entity config and the next level, and it shows a copy of
            // the entity's mesh when opened.
            var upgradeEntityPopupInstance = Object.Instantiate(entityPopupPrefab, uiRoot);

           
            upgradeEntityPopupInstance
                .GetComponent<UpgradeEntityPopup>()
                .Init(entityConfig, nextLevel)
                .OnBuyButtonClicked
                .Subscribe(currencyAmount =>
                {
                    // If the coins cannot be spent, the popup stays open and nothing changes.
                    if (!UserCoins.TrySpendCash(currencyAmount))
                    {
                        return;
                    }
                    
                    // The order is spend, upgrade (the level's experience goes to the user), then
                    // save both the workshop and the user, so the stored coins and level match.
                    entityData.Level.Upgrade();
                    // Raising progress also fires the Init subscription, so every bubble and the
                    // level bar are redrawn as well as this bubble.
                    user.Experience.Progress.Value += nextLevel.xp;
                    
                    saveWorkshopCommand.Execute();
                    saveUserCommand.Execute();
                    
                    bubble.UpdateVisual(workshopConfig, entity, user.Experience);
                    
                    CloseCurrentOpenScreen(upgradeEntityPopupInstance);
                    
                    CallOnAnyScreenClosed();
                })
                .DisposeWith(this);
                
                
            upgradeEntityPopupInstance.GetComponent<UpgradeEntityPopup>().OnCloseButtonClicked.Subscribe(_ =>
            {
                CloseCurrentOpenScreen(upgradeEntityPopupInstance);
                
                CallOnAnyScreenClosed();
            }).DisposeWith(this);
            
            
            upgradeEntityPopupInstance.GetComponent<UpgradeEntityPopup>().Open(entity.MeshInstance);
            

            return true;
        }

        /// <summary>
        /// Level screen whose ad button shows a rewarded video, after which the next skin is the player's.
        /// </summary>
        private void OpenUpgradeLevelScreenAsWatchAd()
        {
            var currentLevelSkin = workshopData.CurrentLevelSkin.Value;
            
            var upgradeLevelScreenInstance = Object.Instantiate(levelScreenPrefab, uiRoot);

            var upgradeLevelScreen = upgradeLevelScreenInstance.GetComponent<UpgradeLevelScreen>();
            // The perk text is for the skin one above the level at opening.
            upgradeLevelScreen.InitAsWatchAd(workshopConfig.GetLevelSkin(currentLevelSkin + 1).PerkDescription);
            
            upgradeLevelScreen.OnBackButtonClicked.Subscribe(_ =>
            {
                CloseCurrentOpenScreen(upgradeLevelScreenInstance);
                        
                CallOnAnyScreenClosed();
            }).DisposeWith(upgradeLevelScreen);

            
            upgradeLevelScreen.OnBuyButtonClicked.Subscribe(_ =>
            {
                // The screen gives only the skin it was opened for.
                if (workshopData.CurrentLevelSkin.Value != currentLevelSkin)
                {
                    return;
                }

                // The level-up and the save happen only inside the callback given to the ad proxy
                // under the placement name "workshop_level_skin", so nothing changes unless the
                // proxy calls it.
                RaldetraAdsManagerProxy.TryShowRewardedVideo(null, null, () =>
                {
                    workshopData.CurrentLevelSkin.Value++;
                    workshopData.ReceiveLevelSkin(workshopData.CurrentLevelSkin.Value);
                    SaveProfile();
                }, null, "workshop_level_skin");
            }).DisposeWith(upgradeLevelScreen);

            
            // The level-change redraw goes through UpdateLevelSkinScreen, while the coin-change
            // redraw below builds the screen by hand.
            workshopData.CurrentLevelSkin.Subscribe(newLevelSkin =>
            {
                UpdateLevelSkinScreen(upgradeLevelScreen, newLevelSkin, currentLevelSkin);
            }).DisposeWith(upgradeLevelScreen);
            
            
            UserCoins.ReactiveValue.Subscribe(currency =>
            {
                var newLevel = workshopData.CurrentLevelSkin.Value;
                
                
                workshopConfig.ActivateModelBackground(newLevel);
                
                upgradeLevelScreen.ModelInstance?.Destroy();
                upgradeLevelScreen.ModelInstance = Object.Instantiate(workshopConfig.GetActiveModel(), upgradeLevelScreen.ModelParent);
                
                
                var characterPosition = workshopConfig.GetCharacterPosition();
                var characterRotation = workshopConfig.GetCharacterRotation();
                var price = upgradeLevelScreen.Price;
                                
                // Unlike UpdateLevelSkinScreen, this path takes the price off the coins shown once
                // the level is one above the opening one. For example, 500 coins and a price of
                // 200 show 300.
                if (currentLevelSkin + 1 == newLevel)
                {
                    currency -= price;
                    characterPosition = workshopConfig.GetCharacterPosition(currentLevelSkin);
                    characterRotation = workshopConfig.GetCharacterRotation(currentLevelSkin);
                }
                
                upgradeLevelScreen.LeftPanel.UpdateState(currency, price);
                        
                
                upgradeLevelScreen.Character.position = characterPosition;
                upgradeLevelScreen.Character.localRotation = characterRotation;
            }).DisposeWith(upgradeLevelScreen);
        }
        
        /// <summary>
        /// Level screen that pages through the skins received; use puts the shown skin's materials on.
        /// </summary>
        private void OpenUpgradeLevelScreenAsUseLevel()
        {
            var upgradeLevelScreenInstance = Object.Instantiate(levelScreenPrefab, uiRoot);

            var upgradeLevelScreen = upgradeLevelScreenInstance.GetComponent<UpgradeLevelScreen>();
            // The skin shown on the screen starts at the current one and then moves among the
            // received skins.
            var shownLevelSkin = workshopData.CurrentLevelSkin.Value;
            upgradeLevelScreen.InitAsUse(workshopConfig.GetLevelSkin(shownLevelSkin).PerkDescription);

            void ShowLevelSkin(int step)
            {
                // The received skins are joined with the current one, without duplicates, in
                // ascending order, and the step wraps around. For example, with skins 1, 2 and 3
                // shown at 1, a step of -1 gives (0 - 1 + 3) % 3 = 2, which is skin 3. A skin
                // missing from the list has index -1, so a step of 1 lands on the first skin.
                var received = workshopData.ReceivedLevelSkins.Union(new[] { workshopData.CurrentLevelSkin.Value }).OrderBy(l => l).ToList();
                shownLevelSkin = received[(received.IndexOf(shownLevelSkin) + step + received.Count) % received.Count];
                upgradeLevelScreen.InitAsUse(workshopConfig.GetLevelSkin(shownLevelSkin).PerkDescription);
                // The same level passed twice keeps the one-above branch off, so the shown skin is
                // drawn in the default pose.
                UpdateLevelSkinScreen(upgradeLevelScreen, shownLevelSkin, shownLevelSkin);
            }

            upgradeLevelScreen.OnNextSkinButtonClick = () => ShowLevelSkin(1);
            upgradeLevelScreen.OnPreviousSkinButtonClick = () => ShowLevelSkin(-1);
            // Applies only the materials of the shown skin; the current level and the saved data
            // stay as they are.
            upgradeLevelScreen.OnUseButtonClick = () => workshopConfig.GetLevelSkin(shownLevelSkin).ApplyMaterials();
            
            upgradeLevelScreen.OnBackButtonClicked.Subscribe(_ =>
            {
                CloseCurrentOpenScreen(upgradeLevelScreenInstance);
                        
                CallOnAnyScreenClosed();
            }).DisposeWith(upgradeLevelScreen);
            
            

            
            // Captured at opening; the one-level-above branch only runs if the level changes elsewhere.
            var currentLevelSkin = workshopData.CurrentLevelSkin.Value;
            
            
            workshopData.CurrentLevelSkin.Subscribe(newLevelSkin =>
            {
                UpdateLevelSkinScreen(upgradeLevelScreen, newLevelSkin, currentLevelSkin);
            }).DisposeWith(upgradeLevelScreen);


            UserCoins.ReactiveValue.Subscribe(currency =>
            {
                var newLevelSkin = workshopData.CurrentLevelSkin.Value;
                
                UpdateLevelSkinScreen(upgradeLevelScreen, newLevelSkin, currentLevelSkin);
            }).DisposeWith(upgradeLevelScreen);
        }

        /// <summary>
        /// The progress bar opens the level skin screen: to use the skins received when there is none
        /// after them, to buy the next one once the experience reaches it, else to watch an ad for it.
        /// </summary>
        private void OpenUpgradeLevelScreen()
        {
            // The screen is chosen by the next skin's level and its experience need. For example,
            // at skin 2 with skin 3 needing 100 experience, progress 120 opens the coin screen and
            // progress 80 opens the ad screen. When no skin 3 is configured, the use screen opens.
            var nextLevelSkin = workshopConfig.levelSkins.Find(l => l.level == workshopData.CurrentLevelSkin.Value + 1);
            if (nextLevelSkin == null)
                OpenUpgradeLevelScreenAsUseLevel();
            else if (user.Experience.Progress.Value >= nextLevelSkin.xp)
                OpenUpgradeLevelScreenAsCurrency();
            else
                OpenUpgradeLevelScreenAsWatchAd();
            // Sent whichever of the three screens opened.
            CallOnAnyScreenOpened();
        }

        private void UpdateLevelProgressBar(UpgradeWorkshopConfig.LevelSkinProgress levelSkinProgress)
        {
            upgradeLevelProgressBar.UpdateState(levelSkinProgress);
        }
        
        private void SaveProfile()
        {
            // Saves the workshop first and the user second.
            saveWorkshopCommand.Execute();
            saveUserCommand.Execute();
        }

        
        
        private void CallOnAnyScreenOpened()
        {
            OnAnyScreenOpenedEvent();
        }
        
        private void CallOnAnyScreenClosed()
        {
            OnAnyScreenClosedEvent();
        }

        private void CloseCurrentOpenScreen(GameObject currentOpenScreen)
        {
            // A CanvasGroup must exist on the screen or its children. Input is cut off at once,
            // because Destroy only removes the object at the end of the frame.
            var currentOpenScreenAsCanvasGroup = currentOpenScreen.GetComponentInChildren<CanvasGroup>();
            currentOpenScreenAsCanvasGroup.blocksRaycasts = false;
            currentOpenScreenAsCanvasGroup.interactable = false;
            
            Destroy(currentOpenScreen);
        }
        
        private void OnAnyScreenOpenedEvent()
        {
            // The lookup runs on each notice; when no UIDragAndDrop exists, only the callback
            // runs.
            var uiDragAndDrop = FindObjectOfType<UIDragAndDrop>();

            if (uiDragAndDrop)
            {
                uiDragAndDrop.IgnoreDrag = true;
            }

            OnAnyScreenOpened?.Invoke();
        }
        
        private void OnAnyScreenClosedEvent()
        {
            var uiDragAndDrop = FindObjectOfType<UIDragAndDrop>();
            
            if (uiDragAndDrop)
            {
                uiDragAndDrop.IgnoreDrag = false;
            }

            OnAnyScreenClosed?.Invoke();
        }

        
        /// <summary>
        /// Pairs an entity with its bubble for redraws and for teardown.
        /// </summary>
        private class EntityInfo
        {
            public UpgradeWorkshopEntity entity;
            public UpgradeBubble bubble;
        }
    }
}
