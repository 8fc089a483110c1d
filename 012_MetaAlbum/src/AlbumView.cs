using System;
using Commands.custom;
using DG.Tweening;
using Model.Item;
using Model.User;
using UnityEngine;
using Zenject;
using Random = System.Random;

public class AlbumView : MonoBehaviour
{
    [SerializeField][Header("Data Setup")]
    internal Transform m_BoardAnchorTransform;

    [SerializeField]
    internal Transform m_KnifeAnchorTransform;

    [SerializeField]
    private ModuleRegistrar m_moduleRegistrar;
        
    private SignalBus _signalBus;
    private User _user;
    private GiftsResources           _GiftsResources;
    private SaveUserCommand _saveUserCommand;
              
    private GameObject m_BoardGameObject;
    private GameObject m_KnifeGameObject;

    /// <summary>
    /// Zenject calls this before Start, so _signalBus is set before any module event arrives.
    /// </summary>
    [Inject]
    void Initialize(SignalBus signalBus, User user, GiftsResources giftsResources, SaveUserCommand.Factory saveUserCommandFactory)
    {
        _signalBus = signalBus;
        _user = user;
        _GiftsResources = giftsResources;
        // One save command is created here and reused for the view's lifetime.
        _saveUserCommand = saveUserCommandFactory.Create();
    }
    
    
    private void Start()
    {
        // Subscribed in Start and released in OnDestroy, so the handlers last as long as the view:
        // an item equipped while the module is hidden is shown too.
        m_moduleRegistrar.ModuleInitedEvent += OnModuleInited;
        _signalBus.Subscribe<EquipItemSignal>(OnItemEquiped);
    }

    private void OnDestroy()
    {
        m_moduleRegistrar.ModuleInitedEvent -= OnModuleInited;
        _signalBus.Unsubscribe<EquipItemSignal>(OnItemEquiped);
    }

    /// <summary>
    /// Shows the models of the items the user has equipped.
    /// </summary>
    void OnModuleInited()
    {
        foreach (var item in _user.GetEquippedItems(typeof(IItem)))
            OnItemEquiped(new EquipItemSignal { newItemId = item.Id });
    }
    
    /// <summary>
    /// A welding item's model stands on the board anchor, any other on the knife anchor, in place of the
    /// model there; an item without a model changes nothing.
    /// </summary>
    private void OnItemEquiped(EquipItemSignal equipItemSignal)
    {
        var prefab = _GiftsResources.GetItemModelPrefab(equipItemSignal.newItemId);
        if (prefab == null)
            return;
        if (_user.GetItem(equipItemSignal.newItemId) is WeldingItem)
            m_BoardGameObject = ReplaceModel(m_BoardGameObject, prefab, m_BoardAnchorTransform);
        else
            m_KnifeGameObject = ReplaceModel(m_KnifeGameObject, prefab, m_KnifeAnchorTransform);
    }

    private static GameObject ReplaceModel(GameObject model, GameObject prefab, Transform anchor)
    {
        if (model != null)
            Destroy(model);
        return Instantiate(prefab, anchor);
    }
}
