using System;
using Commands.custom;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using EasyButtons;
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
        // Subscribed in Start and released in OnDestroy, so the handlers last as long as the view.
        m_moduleRegistrar.ModuleInitedEvent += OnModuleInited;
        m_moduleRegistrar.ModuleShowedEvent += OnModuleShow;
        m_moduleRegistrar.ModuleHidedEvent += OnModuleHide;
    }

    private void OnDestroy()
    {
        m_moduleRegistrar.ModuleInitedEvent -= OnModuleInited;
        m_moduleRegistrar.ModuleShowedEvent -= OnModuleShow;
        m_moduleRegistrar.ModuleHidedEvent -= OnModuleHide;
    }

    void OnModuleInited() { }
    /// <summary>
    /// Equip signals are handled only while the module is shown. Each Hide must follow a Show,
    /// since Zenject's Unsubscribe throws for a handler it does not hold.
    /// </summary>
    void OnModuleHide() => _signalBus.Unsubscribe<EquipItemSignal>(OnItemEquiped);
    void OnModuleShow() => _signalBus.Subscribe<EquipItemSignal>(OnItemEquiped);
    
    
    private void OnItemEquiped(EquipItemSignal equipItemSignal)
    {
    }
}
