using Commands.custom;
using Model.User;
using Model.User.Inventory.ItemsInventory;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class GetInstrumentGift : GetGift
{
    private User m_user;
    private SaveUserCommand.Factory m_saveUserCommand;
    [Inject] private InstrumentsController _instrumentsController;
	
    /// <summary>
    /// Zenject calls this after construction and supplies the user data and the save-command
    /// factory.
    /// </summary>
    [Inject]
    private void Initialize(User data, SaveUserCommand.Factory saveUserCommandFactory)
    {
       
    }

    public override void Apply(GiftConfig config)
    {
        
    }

    /// <summary>
    /// This overload also receives a placement string along with the gift config.
    /// </summary>
    public override void Apply(GiftConfig config, string placement)
    {
        
    }
}
