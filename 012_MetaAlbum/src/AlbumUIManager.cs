/*
 * Runs the album screen, where config items are split into tabs and pages of cells and the player
 * equips, previews or unlocks them. Start builds each tab's pages once and wires the buttons;
 * SetupTabContent then fills the grid for the current tab and records which cell shows which item
 * in two per-tab maps. Clicks, unlocks and equip signals all go through those maps, so they only
 * reach the current tab's cells. Paying for an unlock goes through PayAndUnlock, which spends
 * coins or falls back to a rewarded ad. While the random-unlock animation runs, the buttons are
 * off and a non-null coroutine field blocks cell clicks and ad-availability updates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Commands.custom;
using Model.User;
using MetaAlbum.Commands;
using MetaAlbum.Model;
using Model.Item.Currency;
using Storage;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class AlbumUIManager : MonoBehaviour
{
    [SerializeField]
    [Header("Album Config")]
    protected AlbumConfig m_AlbumConfig;
    [SerializeField]
    [Header("Canvas")]
    protected Canvas m_Canvas;
    [SerializeField]
    protected AlbumView m_albumView;
    [SerializeField]
    protected LayoutGroup m_TabsLayoutGroup;
    /// <summary>
    /// Filled by SetupTabs in the same order as the tab sprites, so a controller's list index is
    /// its tab index.
    /// </summary>
    private List<TabUIController> m_TabsControllers;
    private int m_CurrentTabIndex;
    [SerializeField]
    protected GridLayoutGroup m_PagesGridLayout;
    [SerializeField]
    protected ScrollRect m_PagesScrollRect;
    [SerializeField]
    protected PaginatorUIWidget m_PaginatorUIWidget;
    [SerializeField]
    protected Button m_BackButton;
    [SerializeField]
    [Header("Unlock Buttons")]
    protected Button unlockButton;
    [SerializeField]
    protected GameObject unlockAdLayout;
    [SerializeField]
    protected GameObject unlockCurrencyLayout;
    [SerializeField]
    protected Text unlockCurrencyText;
    [SerializeField]
    private GetGift m_getGiftInstrument;
    [SerializeField]
    private GetGift m_getGiftWelder;
    /// <summary>
    /// Keyed by tab index, this map and the next are inverses of each other; SetupTabContent
    /// replaces both for the current tab on every rebuild.
    /// </summary>
    private Dictionary<int, Dictionary<AlbumCellUIController, AlbumConfig.AlbumItem>> m_cellsGifts;
    private Dictionary<int, Dictionary<AlbumConfig.AlbumItem, AlbumCellUIController>> m_giftsCells;
    private SignalBus _signalBus;
    private Model.User.User _user;
    private GiftsResources _GiftsResources;
    private EquipItemAlbumCommand.Factory _equipItemAlbumCommandFactory;
    private SaveUserCommand _saveUserCommand;
    private ModulesController m_controller;
    private GameObject boardPreviewObject;
    /// <summary>
    /// Built once in Start for every tab, unlike the cell maps, which hold only the tabs shown so
    /// far.
    /// </summary>
    private Dictionary<int, List<AlbumPageItem>> m_TabsAlbumPages;
    private int m_PagesCount;
    /// <summary>
    /// Update moves the scroll position only while this is true; a drag start or a tab rebuild
    /// turns it off.
    /// </summary>
    private bool m_IsAutoscrollingActive;
    private float m_AutoscrollTargetNormalizePosition;
    /// <summary>
    /// In normalized scroll units per second: with a speed of 2 at 60 frames per second, each frame
    /// moves about 0.033.
    /// </summary>
    [SerializeField]
    protected float m_AutoscrollingSpeed;
    /// <summary>
    /// Picked before the animation starts and read again by the finish callback, which unlocks this
    /// item.
    /// </summary>
    private AlbumConfig.AlbumItem m_UnlockRandomRewardAlbumItem;
    /// <summary>
    /// The wait before the animation's first step, in seconds.
    /// </summary>
    [SerializeField]
    protected float m_RandomUnlockSelectDelay;
    /// <summary>
    /// The animation keeps stepping until the summed step delays reach this many seconds.
    /// </summary>
    [SerializeField]
    protected float m_RandomUnlockSelectDuration;
    /// <summary>
    /// Evaluated at elapsed time divided by duration to give the delay between steps.
    /// </summary>
    [SerializeField]
    protected AnimationCurve m_RandomUnlockSelectDelayAnimationCurve;
    /// <summary>
    /// Non-null only while the random-unlock animation runs; TryCallOnCellClicked and
    /// OnRewardedVideoAvailabilityChanged check it.
    /// </summary>
    private Coroutine m_StartUnlockRandomItemAnimationCoroutine;
    /// <summary>
    /// Index of the current page; NearCellPosition and OnPaginatorPageClicked change it, and
    /// OnEnable rebuilds back to it.
    /// </summary>
    private int m_PageIndex;

    /// <summary>
    /// When false, the drag handlers and paginator clicks do nothing; SetActiveAllButtons sets it.
    /// </summary>
    private bool HorizontalScrollEnabled { get; set; }

    private KeyValuePair<AlbumConfig.AlbumItem, AlbumCellUIController> CurrentEquippedAlbumItem
    {
        get
        {
            // FirstOrDefault gives a pair with null key and cell when the current tab shows no
            // equipped cell; the tab's cells have to be registered before this is read.
            return m_giftsCells[m_CurrentTabIndex].FirstOrDefault(i => i.Value.IsEquipped);
        }
    }

    public AlbumConfig AlbumConfig => m_AlbumConfig;
    public GetGift GetGiftInstrument => m_getGiftInstrument;
    public GetGift GetGiftWelding => m_getGiftWelder;

    private AlbumConfig.AlbumItemsData CurrentTab => m_AlbumConfig.AlbumItemsDatas[m_CurrentTabIndex];

    /// <summary>
    /// Reads as 0 when the user holds no coins item.
    /// </summary>
    private double Coins => _user.GetItem<CoinsCurrency>()?.Value ?? 0;

    [Inject]
    private void Initialize (
        ModulesController controller,
        SignalBus signalBus,
        Model.User.User user,
        GiftsResources giftsResources,
        EquipItemAlbumCommand.Factory equipItemAlbumCommand,
        SaveUserCommand.Factory saveUserCommandFactory)
    {
        m_controller = controller;
        _signalBus = signalBus;
        _user = user;
        _GiftsResources = giftsResources;
        _equipItemAlbumCommandFactory = equipItemAlbumCommand;
        // One save command is created here and run again on every unlock.
        _saveUserCommand = saveUserCommandFactory.Create();
    }

    private void Start()
    {
        // Pages go in by type: the random-unlock pages first, then buy pages, then select-only
        // pages.
        m_TabsAlbumPages = new Dictionary<int, List<AlbumPageItem>>();
        m_cellsGifts = new Dictionary<int, Dictionary<AlbumCellUIController, AlbumConfig.AlbumItem>>();
        m_giftsCells = new Dictionary<int, Dictionary<AlbumConfig.AlbumItem, AlbumCellUIController>>();
        for (var tabIndex = 0; tabIndex < m_AlbumConfig.AlbumItemsDatas.Length; tabIndex++)
        {
            m_TabsAlbumPages[tabIndex] = new List<AlbumPageItem>();
            AddTabPages(tabIndex, AlbumConfig.EAlbumItemType.unlockRandom);
            AddTabPages(tabIndex, AlbumConfig.EAlbumItemType.selectOrBuy);
            AddTabPages(tabIndex, AlbumConfig.EAlbumItemType.selectOnly);
        }

        // Only cells already under the grid at this point, inactive ones included, get the click
        // handler.
        foreach (var cell in m_PagesGridLayout.GetComponentsInChildren<AlbumCellUIController>(true))
            cell.OnCellClickEvent += TryCallOnCellClicked;
        m_PaginatorUIWidget.OnPaginatorPageClickedEvent += OnPaginatorPageClicked;
        unlockButton.onClick.AddListener(OnUnlockBtnClicked);
        m_BackButton.onClick.AddListener(OnBackClick);
        _signalBus.Subscribe<EquipItemSignal>(OnItemEquipped);
        HorizontalScrollEnabled = true;

        // SetupTabs must run before SetupTabContent, since it sets the current tab index the
        // content is built for.
        SetupTabs(m_AlbumConfig.AlbumItemsDatas.Select(data => data.tabSprite).ToArray());
        SetupTabContent(CurrentTab, m_TabsAlbumPages[m_CurrentTabIndex], 0);
    }

    /// <summary>
    /// Adds to the tab one page for each group of its items of the given type, the groups and the
    /// items of a page in ascending order.
    /// </summary>
    private void AddTabPages(int tabIndex, AlbumConfig.EAlbumItemType albumItemType)
    {
        // Items of one group share a page; with groups 2 and 0, the group-0 page is added first.
        var groups = m_AlbumConfig.AlbumItemsDatas[tabIndex].AlbumItems
            .Where(item => item.eAlbumItemType == albumItemType)
            .GroupBy(item => item.group)
            .OrderBy(group => group.Key);
        foreach (var group in groups)
            m_TabsAlbumPages[tabIndex].Add(new AlbumPageItem { albumItems = group.OrderBy(item => item.order).ToList() });
    }

    private void OnDestroy()
    {
        // Pairs with the Subscribe in Start; TryUnsubscribe does not throw if the subscription is
        // gone.
        _signalBus.TryUnsubscribe<EquipItemSignal>(OnItemEquipped);
    }

    private void OnItemEquipped(EquipItemSignal equipItemSignal)
    {
        // Only the current tab's cells are updated here; other tabs read the equipped items when
        // SetupTabContent rebuilds them.
        foreach (var pair in m_giftsCells[m_CurrentTabIndex])
        {
            var itemId = pair.Key.giftConfig.m_id;
            // Both checks run, so if the old and new ids match, the cell ends equipped and plays
            // the effect.
            if (itemId == equipItemSignal.oldItemId)
                pair.Value.SetIsEquipped(false);
            if (itemId == equipItemSignal.newItemId)
            {
                pair.Value.SetIsEquipped(true);
                pair.Value.PlayEquippedFX();
            }
        }
    }

    /// <summary>
    /// Shows one tab a sprite, from the first tab of the tabs layout.
    /// </summary>
    public void SetupTabs (Sprite[] tabsSprites, int activeTabIndex = 0)
    {
        // The tabs layout is sized to the sprite count, so each active cell has a sprite at its
        // index.
        m_TabsLayoutGroup.SetupCellsCount(tabsSprites.Length);
        m_TabsControllers = m_TabsLayoutGroup.GetActiveCells().Select(tab => tab.GetComponent<TabUIController>()).ToList();
        m_CurrentTabIndex = activeTabIndex;
        for (var index = 0; index < m_TabsControllers.Count; index++)
        {
            // Removing before adding keeps one handler per tab when SetupTabs runs again on the
            // same controllers.
            m_TabsControllers[index].OnTabButtonClickEvent -= OnTabButtonClick;
            m_TabsControllers[index].OnTabButtonClickEvent += OnTabButtonClick;
            m_TabsControllers[index].Setup(tabsSprites[index], index == activeTabIndex);
        }
    }

    private void OnTabButtonClick (TabUIController tabUIController)
    {
        var tabIndex = m_TabsControllers.IndexOf(tabUIController);
        // Clicking the active tab neither rebuilds it nor resets its scroll.
        if (tabIndex == m_CurrentTabIndex)
            return;
        m_CurrentTabIndex = tabIndex;
        for (var index = 0; index < m_TabsControllers.Count; index++)
            m_TabsControllers[index].SetTabSelection(index == tabIndex);
        // A preview from the old tab's locked item is removed before the new tab shows.
        HideBoardPreviewObject();
        SetupTabContent(CurrentTab, m_TabsAlbumPages[tabIndex], 0);
    }

    /// <summary>
    /// Shows the tab's pages, each page's cells locked, unlocked or equipped by the user's items, and
    /// scrolls to the given page.
    /// </summary>
    public void SetupTabContent(AlbumConfig.AlbumItemsData albumItemsData, List<AlbumPageItem> albumPageItems,
        int pageIndex)
    {
        // Fresh maps are made each time, so entries for cells the previous layout used don't
        // linger.
        var cellsGifts = m_cellsGifts[m_CurrentTabIndex] = new Dictionary<AlbumCellUIController, AlbumConfig.AlbumItem>();
        var giftsCells = m_giftsCells[m_CurrentTabIndex] = new Dictionary<AlbumConfig.AlbumItem, AlbumCellUIController>();
        m_PagesCount = albumPageItems.Count;
        m_PagesGridLayout.SetupCellsCount(m_PagesCount);
        var pages = m_PagesGridLayout.GetActiveCells();
        for (var page = 0; page < m_PagesCount; page++)
        {
            var items = albumPageItems[page].albumItems;
            var scaler = pages[page].GetComponent<GridLayoutCellsScaler>();
            // Both the page's inner grid and its scaler get the item count, and the inner grid's
            // active cells line up with the items by index.
            scaler.GridLayout.SetupCellsCount(items.Count);
            scaler.SetupCellsCount(items.Count);
            var cells = scaler.GridLayout.GetActiveCells();
            for (var index = 0; index < items.Count; index++)
            {
                var item = items[index];
                var cell = cells[index].GetComponent<AlbumCellUIController>();
                // A cell shows as equipped when any equipped item of the user has the same id as
                // the cell's gift.
                cell.Setup(_GiftsResources.GetItemIconSprite(item.giftConfig.m_id), UserModelHasItem(item),
                    _user.GetEquippedItems(typeof(Model.Item.IItem)).Any(equipped => equipped.Id == item.giftConfig.m_id));
                cellsGifts[cell] = item;
                giftsCells[item] = cell;
            }
        }

        m_PaginatorUIWidget.Setup(m_PagesCount);
        m_PageIndex = pageIndex;
        // A running autoscroll is cancelled so it can't pull the new content toward an old target.
        m_IsAutoscrollingActive = false;
        // The jump here is immediate; a page index of 2 with 5 pages sets the position to 0.5.
        m_PagesScrollRect.horizontalNormalizedPosition = AutoScrollToCell(pageIndex);
        OnPageIndexChanged();
        // Runs last because it reads the current tab's items after the rebuild.
        SetupUnlockRandomButton();
    }

    /// <summary>
    /// The unlock button shows while the tab has locked items to unlock at random, with the tab's
    /// price.
    /// </summary>
    private void SetupUnlockRandomButton()
    {
        var lockedItems = GetRandomLockAlbumItems(CurrentTab.AlbumItems);
        // The button hides once the user owns every random-unlock item of the tab.
        unlockButton.gameObject.SetActive(lockedItems.Length > 0);
        // The price text is set even while the button is hidden, so it is current when the button
        // shows again.
        unlockCurrencyText.text = CurrentTab.softMoneyCount.ToString();
        UpdateUnlockButtonInteractableByCurrency();
    }

    public void OnPagesScrollRectBeginDrag()
    {
        if (!HorizontalScrollEnabled)
            return;
        m_IsAutoscrollingActive = false;
    }

    public void OnPagesScrollRectEndDrag()
    {
        if (!HorizontalScrollEnabled)
            return;
        Autoscrolling();
    }

    private bool UserModelHasItem(AlbumConfig.AlbumItem item)
    {
        return _user.HasItem(item.giftConfig.m_id);
    }

    /// <summary>
    /// With enough coins for the tab's price the button pays in coins; else it offers a rewarded
    /// ad.
    /// </summary>
    private void UpdateUnlockButtonInteractableByCurrency()
    {
        // With a price of 100, 100 coins are enough; 99 switch the button to the ad layout.
        var hasCoins = Coins >= CurrentTab.softMoneyCount;
        unlockCurrencyLayout.SetActive(hasCoins);
        unlockAdLayout.SetActive(!hasCoins);
        if (hasCoins)
            unlockButton.interactable = true;
        else
            UpdateUnlockButtonInteractableByAd();
    }

    private void UpdateUnlockButtonInteractableByAd()
    {
        // Without enough coins, the button works only while a rewarded video can be shown.
        unlockButton.interactable = AdManager.Instance.isRewardedVideoAvailable();
    }

    /// <summary>
    /// Scrolls to the page nearest to where the drag left the pages.
    /// </summary>
    public void Autoscrolling()
    {
        // Besides returning the snapped position, NearCellPosition sets m_PageIndex, so the
        // paginator below shows the new page.
        m_AutoscrollTargetNormalizePosition = NearCellPosition(m_PagesScrollRect.horizontalNormalizedPosition);
        m_IsAutoscrollingActive = true;
        OnPageIndexChanged();
    }

    private void Update()
    {
        if (!m_IsAutoscrollingActive)
            return;
        // MoveTowards never overshoots, so the position lands exactly on the target.
        var position = Mathf.MoveTowards(m_PagesScrollRect.horizontalNormalizedPosition,
            m_AutoscrollTargetNormalizePosition, m_AutoscrollingSpeed * Time.deltaTime);
        m_PagesScrollRect.horizontalNormalizedPosition = position;
        // Autoscroll stops once the target is reached, leaving the position free for the next
        // drag.
        if (Mathf.Approximately(position, m_AutoscrollTargetNormalizePosition))
            m_IsAutoscrollingActive = false;
    }

    /// <summary>
    /// The normalized position of a page: 0 for the first, 1 for the last.
    /// </summary>
    private float AutoScrollToCell(int pageIndex)
    {
        // With 5 pages, page 3 gives 3 / 4 = 0.75; with one page or none the position is 0, which
        // keeps the division off zero.
        return m_PagesCount > 1 ? (float) pageIndex / (m_PagesCount - 1) : 0;
    }

    /// <summary>
    /// Makes the page nearest to the position the current one and returns its position.
    /// </summary>
    private float NearCellPosition(float normalizePosition)
    {
        // With 5 pages and a position of 0.6, 0.6 * 4 = 2.4 rounds to page 2, which returns 0.5;
        // the clamp keeps overscrolled positions within the pages.
        m_PageIndex = Mathf.Clamp(Mathf.RoundToInt(normalizePosition * (m_PagesCount - 1)), 0, Mathf.Max(m_PagesCount - 1, 0));
        return AutoScrollToCell(m_PageIndex);
    }

    private void OnPageIndexChanged()
    {
        // The paginator is only selected when the tab has pages; with none, index 0 would not
        // exist.
        if (m_PagesCount > 0)
            m_PaginatorUIWidget.SelectionButton(m_PageIndex);
    }

    /// <summary>
    /// Pays the tab's price in coins, or watches a rewarded ad without enough coins, then unlocks a
    /// random locked item.
    /// </summary>
    private void OnUnlockBtnClicked()
    {
        PayAndUnlock(() => StartUnlockRandomItem(GetRandomLockAlbumItems(CurrentTab.AlbumItems)));
    }

    private void PayAndUnlock(Action unlock)
    {
        // Every paid unlock in a tab costs the same: the tab's soft-money price.
        var price = CurrentTab.softMoneyCount;
        if (Coins >= price)
        {
            // The coins are taken before the unlock runs; the save happens later, in UnlockItem.
            _user.GetItem<CoinsCurrency>().Value -= price;
            unlock();
        }
        else
        {
            // Here the unlock runs only as the third callback of the ad call; the other callbacks
            // are null.
            AdManager.Instance.ShowRewardedVideo(null, null, unlock, null, "album_unlock");
        }
    }

    private void DisableAllButtons ()
    {
        SetActiveAllButtons(false);
    }

    private void ActivateAllButtons()
    {
        SetActiveAllButtons(true);
        // The line above makes the unlock button interactable regardless of coins; this resets it
        // to the coin and ad rules.
        UpdateUnlockButtonInteractableByCurrency();
    }

    private void SetActiveAllButtons (bool isActive)
    {
        foreach (var tab in m_TabsControllers)
            tab.ActiveGroupButton.interactable = isActive;
        // Only the current tab's cells are switched, since tab changes are off while the buttons
        // are.
        foreach (var cell in m_cellsGifts[m_CurrentTabIndex].Keys)
            cell.CellButton.interactable = isActive;
        unlockButton.interactable = isActive;
        m_BackButton.interactable = isActive;
        HorizontalScrollEnabled = isActive;
        // Turning off the scroll rect's horizontal movement stops dragging, while the flag stops
        // the drag handlers and paginator clicks.
        m_PagesScrollRect.horizontal = isActive;
    }

    /// <summary>
    /// Picks the item to unlock among the given ones, runs through them in the selection animation with
    /// the buttons off, then unlocks the picked one.
    /// </summary>
    private void StartUnlockRandomItem(AlbumConfig.AlbumItem[] albumItemsToUnlock)
    {
        // An empty list starts nothing, so the buttons stay on and the animation's modulo never
        // divides by zero.
        if (albumItemsToUnlock.Length == 0)
            return;
        // The result is fixed here; the animation that follows only shows it.
        m_UnlockRandomRewardAlbumItem = albumItemsToUnlock[UnityEngine.Random.Range(0, albumItemsToUnlock.Length)];
        DisableAllButtons();
        m_StartUnlockRandomItemAnimationCoroutine = StartCoroutine(StartUnlockRandomItemAnimationCoroutine(
            m_RandomUnlockSelectDelay,
            m_RandomUnlockSelectDuration,
            m_UnlockRandomRewardAlbumItem,
            albumItemsToUnlock,
            m_RandomUnlockSelectDelayAnimationCurve,
            () =>
            {
                // Clearing the field first lets cell clicks and ad updates work again before the
                // buttons come back on.
                m_StartUnlockRandomItemAnimationCoroutine = null;
                UnlockItem(m_UnlockRandomRewardAlbumItem);
                ActivateAllButtons();
            }));
    }

    /// <summary>
    /// Gives the item to the user through the gift getter of its kind, saves, and shows its cell open.
    /// </summary>
    private void UnlockItem (AlbumConfig.AlbumItem albumItem)
    {
        // Welding gifts go to the welder gift getter; all others go to the instrument one.
        var getGift = albumItem.giftConfig is WeldingConfig ? m_getGiftWelder : m_getGiftInstrument;
        getGift.Apply(albumItem.giftConfig);
        _saveUserCommand.Execute();
        // If the current tab has no cell for the item, only the gift and the save happen.
        if (m_giftsCells[m_CurrentTabIndex].TryGetValue(albumItem, out var cell))
        {
            cell.Setup(_GiftsResources.GetItemIconSprite(albumItem.giftConfig.m_id), true, cell.IsEquipped);
            cell.PlayOpenFX();
        }
        // Refreshed after each unlock, so the button hides after the tab's last random item is
        // unlocked.
        SetupUnlockRandomButton();
    }

    private IEnumerator StartUnlockRandomItemAnimationCoroutine(
        float delay,
        float duration,
        AlbumConfig.AlbumItem targetUnlockRandomRewardAlbumItem,
        AlbumConfig.AlbumItem[] albumItems,
        AnimationCurve animationCurve,
        Action onFinished)
    {
        // The map is read once at the start; the tab can't change during the animation because the
        // buttons are off.
        var cells = m_giftsCells[m_CurrentTabIndex];
        yield return new WaitForSeconds(delay);
        var time = 0f;
        // The highlight cycles through the shuffled items in order, wrapping with the modulo when
        // there are more steps than items.
        for (var step = 0; time < duration; step++)
        {
            SelectCell(cells, albumItems[step % albumItems.Length]);
            // The curve gives the delay before the next step at this point of the animation.
            var stepDelay = Mathf.Max(animationCurve.Evaluate(time / duration), Time.deltaTime);
            yield return new WaitForSeconds(stepDelay);
            time += stepDelay;
        }
        // The last highlight always lands on the picked item, whichever cell the cycle ended on.
        SelectCell(cells, targetUnlockRandomRewardAlbumItem);
        onFinished();
    }

    private static void SelectCell(Dictionary<AlbumConfig.AlbumItem, AlbumCellUIController> cells, AlbumConfig.AlbumItem albumItem)
    {
        foreach (var pair in cells)
            pair.Value.SetIsSelected(pair.Key == albumItem);
    }

    /// <summary>
    /// The items to unlock at random that the user does not have, in random order.
    /// </summary>
    private AlbumConfig.AlbumItem[] GetRandomLockAlbumItems(AlbumConfig.AlbumItem[] albumItems)
    {
        // Items already owned are left out, so the same item can't be unlocked at random twice.
        return albumItems
            .Where(item => item.eAlbumItemType == AlbumConfig.EAlbumItemType.unlockRandom && !UserModelHasItem(item))
            .ToArray()
            .Shuffle();
    }

    /// <summary>
    /// An unlocked cell equips its item; a locked one shows its item's model, and one that is sold
    /// unlocks for the tab's price.
    /// </summary>
    private void OnCellClicked (AlbumCellUIController albumCellUIController)
    {
        // The click must come from a cell of the current tab's map; an unmapped cell has no entry
        // to look up.
        var albumItem = m_cellsGifts[m_CurrentTabIndex][albumCellUIController];
        SelectCell(m_giftsCells[m_CurrentTabIndex], albumItem);
        // This method does not change the cells' equipped marks; OnItemEquipped does that when an
        // EquipItemSignal arrives.
        if (UserModelHasItem(albumItem))
        {
            HideBoardPreviewObject();
            if (!albumCellUIController.IsEquipped)
                _equipItemAlbumCommandFactory.Create(albumItem.giftConfig.m_id).Execute();
            return;
        }

        // A locked cell of any type shows its model; only buy cells go on to pay.
        ShowBoardPreviewObject(albumItem.prefab, albumItem.giftConfig is WeldingConfig);
        if (albumItem.eAlbumItemType == AlbumConfig.EAlbumItemType.selectOrBuy)
            PayAndUnlock(() => UnlockItem(albumItem));
    }

    /// <summary>
    /// Cells are not handled while the random unlock runs.
    /// </summary>
    private void TryCallOnCellClicked(AlbumCellUIController albumCellUIController)
    {
        if (m_StartUnlockRandomItemAnimationCoroutine != null)
            return;
        OnCellClicked(albumCellUIController);
    }

    /// <summary>
    /// Shows the model on the album view's board anchor for a welding item, else on its knife anchor.
    /// </summary>
    private void ShowBoardPreviewObject(GameObject prefab, bool isWelder)
    {
        HideBoardPreviewObject();
        if (prefab == null)
            return;
        // The model is parented to the chosen anchor, so it moves with the album view.
        boardPreviewObject = Instantiate(prefab, isWelder ? m_albumView.m_BoardAnchorTransform : m_albumView.m_KnifeAnchorTransform);
    }

    private void HideBoardPreviewObject ()
    {
        if (boardPreviewObject != null)
            Destroy(boardPreviewObject);
        // The reference is cleared either way, so the next Show starts from no preview.
        boardPreviewObject = null;
    }

    private void OnPaginatorPageClicked (int pageIndex)
    {
        if (!HorizontalScrollEnabled)
            return;
        m_PageIndex = pageIndex;
        // Unlike a tab rebuild, a paginator click animates to the page through Update.
        m_AutoscrollTargetNormalizePosition = AutoScrollToCell(pageIndex);
        m_IsAutoscrollingActive = true;
        OnPageIndexChanged();
    }

    /// <summary>
    /// Closes the album, back to the module it was opened over.
    /// </summary>
    public void OnBackClick()
    {
        // The preview is destroyed before going back, so the model is not left on the view's
        // anchors.
        HideBoardPreviewObject();
        m_controller.Back();
    }

    private async void OnEnable()
    {
        AdManager.Instance.OnRewardedVideoAvailabilityChangedEvent += OnRewardedVideoAvailabilityChanged;
        // Unity runs the first OnEnable before Start, when the tabs are not set up yet; later
        // enables rebuild the current tab at the page it was left on.
        if (m_TabsControllers != null)
            SetupTabContent(CurrentTab, m_TabsAlbumPages[m_CurrentTabIndex], m_PageIndex);
    }

    private void OnDisable()
    {
        // Pairs with the subscription in OnEnable, so a disabled album gets no availability
        // updates.
        AdManager.Instance.OnRewardedVideoAvailabilityChangedEvent -= OnRewardedVideoAvailabilityChanged;
        HideBoardPreviewObject();
    }

    private void OnRewardedVideoAvailabilityChanged (bool success)
    {
        // During the animation, the button has to stay off whatever the ad availability is.
        if (m_StartUnlockRandomItemAnimationCoroutine == null)
            UpdateUnlockButtonInteractableByCurrency();
    }
}
