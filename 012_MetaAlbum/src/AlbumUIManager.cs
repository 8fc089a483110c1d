using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Commands.custom;
using Model.User;
using MetaAlbum.Commands;
using MetaAlbum.Model;
using PersistentModel.User.Currency;
using Storage;
using UnityEngine;
using UnityEngine.Serialization;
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
    /// Maps each tab index to its cells and the album item each cell shows; m_giftsCells holds the
    /// same pairs in reverse, so both maps have to change together.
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
    /// Album pages for each tab, keyed by tab index like the two cell maps.
    /// </summary>
    private Dictionary<int, List<AlbumPageItem>> m_TabsAlbumPages;
    private int m_PagesCount;
    private bool m_IsAutoscrollingActive;
    /// <summary>
    /// Target for the autoscroll as a ScrollRect normalized position, where 0 is one end of the
    /// content and 1 the other.
    /// </summary>
    private float m_AutoscrollTargetNormalizePosition;
    [SerializeField]
    protected float m_AutoscrollingSpeed;
    /// <summary>
    /// The locked item picked for the current random unlock, kept in a field so it outlives the
    /// selection animation.
    /// </summary>
    private AlbumConfig.AlbumItem m_UnlockRandomRewardAlbumItem;
    [SerializeField]
    protected float m_RandomUnlockSelectDelay;
    [SerializeField]
    protected float m_RandomUnlockSelectDuration;
    /// <summary>
    /// Shapes the delay between selection steps over the unlock animation.
    /// </summary>
    [SerializeField]
    protected AnimationCurve m_RandomUnlockSelectDelayAnimationCurve;
    /// <summary>
    /// Handle to the running selection coroutine, kept so it can be stopped with StopCoroutine.
    /// </summary>
    private Coroutine m_StartUnlockRandomItemAnimationCoroutine;
    private int m_PageIndex;

    private bool HorizontalScrollEnabled { get; set; }

    private KeyValuePair<AlbumConfig.AlbumItem, AlbumCellUIController> CurrentEquippedAlbumItem
    {
        get
        {
            // First throws if the current tab index has no entry in m_cellsGifts, or if that tab
            // holds no cell whose item has the Model type, so read this only after the tab's cells
            // are registered.
            return m_cellsGifts[m_CurrentTabIndex].First(i => i.Key.EType == AlbumConfig.EAlbumItemType.Model);
        }
    }

    public AlbumConfig AlbumConfig => null;
    public GetGift GetGiftInstrument => null;
    public GetGift GetGiftWelding => null;

    /// <summary>
    /// Zenject calls this with the bound services when it injects into the component, which is
    /// before Start runs.
    /// </summary>
    [Inject]
    private void Initialize (
        ModulesController controller,
        SignalBus signalBus,
        Model.User.User user,
        GiftsResources giftsResources,
        EquipItemAlbumCommand.Factory equipItemAlbumCommand,
        SaveUserCommand.Factory saveUserCommandFactory)
    {
    }

    private void Start()
    {
    }

    private void AddTabPages(int page, AlbumConfig.EAlbumItemType albumItemType)
    {
    }

    private void OnDestroy()
    {
    }

    private void OnItemEquipped(EquipItemSignal equipItemSignal)
    {
    }

    public void SetupTabs (Sprite[] tabsSprites, int activeTabIndex = 0)
    {
    }

    private void OnTabButtonClick (TabUIController tabUIController)
    {
    }

    public void SetupTabContent(AlbumConfig.AlbumItemsData albumItemsData, List<AlbumPageItem> albumPageItems,
        int pageIndex)
    {
    }

    private void SetupUnlockRandomButton()
    {
    }

    public void OnPagesScrollRectBeginDrag()
    {
    }

    public void OnPagesScrollRectEndDrag()
    {
    }

    private bool UserModelHasItem(AlbumConfig.AlbumItem item)
    {
        return false;
    }

    private void UpdateUnlockButtonInteractableByCurrency()
    {
    }

    private void UpdateUnlockButtonInteractableByAd()
    {
    }

    public void Autoscrolling()
    {
    }

    private void Update()
    {
    }

    private float AutoScrollToCell(int pageIndex)
    {
        return 0;
    }

    private float NearCellPosition(float normalizePosition)
    {
        return 0;
    }

    private void OnPageIndexChanged()
    {
    }

    private void OnUnlockBtnClicked()
    {
    }

    private void DisableAllButtons ()
    {
    }

    private void ActivateAllButtons()
    {
    }

    private void SetActiveAllButtons (bool isActive)
    {
    }

    private void StartUnlockRandomItem(AlbumConfig.AlbumItem[] albumItemsToUnlock)
    {
    }

    private void UnlockItem (AlbumConfig.AlbumItem albumItem)
    {
    }

    /// <summary>
    /// Coroutine that plays the random selection over the given items and settles on the target
    /// item, then invokes onFinished.
    /// </summary>
    private IEnumerator StartUnlockRandomItemAnimationCoroutine(
        float delay,
        float duration,
        AlbumConfig.AlbumItem targetUnlockRandomRewardAlbumItem,
        AlbumConfig.AlbumItem[] albumItems,
        AnimationCurve animationCurve,
        Action onFinished)
    {
        return null;
    }

    private AlbumConfig.AlbumItem[] GetRandomLockAlbumItems(AlbumConfig.AlbumItem[] albumItems)
    {
        return null;
    }

    private void OnCellClicked (AlbumCellUIController albumCellUIController)
    {
    }

    private void TryCallOnCellClicked(AlbumCellUIController albumCellUIController)
    {
    }

    private void ShowBoardPreviewObject(GameObject prefab, bool isWelder)
    {
    }

    private void HideBoardPreviewObject ()
    {
    }

    private void OnPaginatorPageClicked (int pageIndex)
    {
    }

    public void OnBackClick()
    {
    }

    /// <summary>
    /// Because this is async void, an exception thrown after an await does not reach the caller.
    /// </summary>
    private async void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void OnRewardedVideoAvailabilityChanged (bool success)
    {
    }
}
