/*
 * Grants a gift config's item to the injected user and then saves the user; the placement overload
 * ignores placement.
 */
using Commands.custom;
using Model.User;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class GetInstrumentGift : GetGift
{
    private User m_user;
    private SaveUserCommand.Factory m_saveUserCommand;
    [Inject] private InstrumentsController _instrumentsController;
	
    /// <summary>
    /// Zenject calls this method with the bound User and factory, which both Apply paths rely on.
    /// </summary>
    [Inject]
    private void Initialize(User data, SaveUserCommand.Factory saveUserCommandFactory)
    {
        m_user = data;
        m_saveUserCommand = saveUserCommandFactory;
    }

    /// <summary>
    /// Adds the tool to the user and saves.
    /// </summary>
    public override void Apply(GiftConfig config)
    {
        m_user.AddItem(config.GetGiftItem());
        // A fresh save command is created on each call.
        m_saveUserCommand.Create().Execute();
    }

    public override void Apply(GiftConfig config, string placement)
    {
        Apply(config);
    }
}
