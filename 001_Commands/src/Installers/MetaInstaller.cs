using System;
using System.Collections.Generic;
using Commands;
using Commands.custom;
using Zenject;

namespace Installers
{
	/// <summary>
	/// Binds the meta layer: signals, the modules controller and the commands' factories.
	/// </summary>
	public class MetaInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			SignalBusInstaller.Install(Container);
			Container.Bind<ModulesController>().AsSingle();
			Container.BindFactory<MacroCommandType, MacroCommand, MacroCommandsFactory>().FromFactory<CustomMacroCommandsFactory>();
			Container.BindFactory<List<SceneLoadingSettings>, InitAppCommand, InitAppCommand.Factory>();
			Container.BindFactory<LoadUserCommand, LoadUserCommand.Factory>();
			Container.BindFactory<CreateNewUserCommand, CreateNewUserCommand.Factory>();
			Container.BindFactory<SaveUserCommand, SaveUserCommand.Factory>();
			Container.BindFactory<SceneLoadingSettings, LoadSceneCommand, LoadSceneCommand.Factory>();
			Container.BindFactory<Action<Action<bool>>, ActionCommand, ActionCommand.Factory>();
		}
	}
}
