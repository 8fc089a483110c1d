/*
 * Gives a welding gift to the injected user through DefaultGetGift's grant, which adds the
 * config's item and then saves the user.
 */
using Commands.custom;

using Model.Item;
using Model.User;

using UniRx;

using Zenject;

public class GetWeldingGift : GetGift
{
	
	private User m_user;
	
	private SaveUserCommand.Factory m_saveUserCommand;
	
	[Inject]
	private void Initialize(User data, SaveUserCommand.Factory saveUserCommandFactory)
	{
		m_user = data;
		m_saveUserCommand = saveUserCommandFactory;
	}
	
	public override void Apply(GiftConfig config)
	{
		DefaultGetGift.Apply(m_user, m_saveUserCommand, config);
	}
	
	/// <summary>
	/// The placement is dropped.
	/// </summary>
	public override void Apply(GiftConfig config, string placement)
	{
		Apply(config);
	}
}
