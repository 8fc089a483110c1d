/*
 * Grants a gift to the injected user. The config builds the item, the user takes it, and then a
 * new save command persists the user.
 */
using Commands.custom;

using Model.Item;
using Model.User;

using Zenject;

using UniRx;

public class DefaultGetGift : GetGift
{
	
	private User m_user;
	
	private SaveUserCommand.Factory m_saveUserCommand;
	
	[Inject]
	private void Initialize(User data, SaveUserCommand.Factory saveUserCommandFactory)
	{
		m_user = data;
		m_saveUserCommand = saveUserCommandFactory;
	}
	
	/// <summary>
	/// The other gift commands call this as well. The item is added before the save runs, so the
	/// save includes it.
	/// </summary>
	public static void Apply(User user, SaveUserCommand.Factory saveUserCommand, GiftConfig config)
	{
		user.AddItem(config.GetGiftItem());
		saveUserCommand.Create().Execute();
	}
	
	public override void Apply(GiftConfig config)
	{
		DefaultGetGift.Apply(m_user, m_saveUserCommand, config);
	}
	
	/// <summary>
	/// The placement is ignored.
	/// </summary>
	public override void Apply(GiftConfig config, string placement)
	{
		Apply(config);
	}
}
