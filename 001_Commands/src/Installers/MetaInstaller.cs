/*
 * Registers the meta layer's services with Zenject: the signal bus and its two reward signals, a
 * single ModulesController, factories that build each command from its runtime argument, and the
 * saved periodic-reward progress.
 */
using System;
using System.Collections.Generic;
using Commands;
using Commands.custom;
using MetaPeriodicReward.Model;
using RaldeRa.PeriodicReward.Commands;
using Storage;
using Zenject;

namespace Installers
{
	/// <summary>
	/// Binds the meta layer: signals, the modules controller, the commands' factories and the periodic reward's progress.
	/// </summary>
	public class MetaInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			// Installs the signal bus first, because declaring the signals below needs it.
			SignalBusInstaller.Install(Container);
			Container.Bind<ModulesController>().AsSingle();
			// Macro commands are built by CustomMacroCommandsFactory from a MacroCommandType
			// instead of by the default factory.
			Container.BindFactory<MacroCommandType, MacroCommand, MacroCommandsFactory>().FromFactory<CustomMacroCommandsFactory>();
			Container.BindFactory<List<SceneLoadingSettings>, InitAppCommand, InitAppCommand.Factory>();
			Container.BindFactory<LoadUserCommand, LoadUserCommand.Factory>();
			Container.BindFactory<CreateNewUserCommand, CreateNewUserCommand.Factory>();
			Container.BindFactory<SaveUserCommand, SaveUserCommand.Factory>();
			Container.BindFactory<SceneLoadingSettings, LoadSceneCommand, LoadSceneCommand.Factory>();
			Container.BindFactory<Action<Action<bool>>, ActionCommand, ActionCommand.Factory>();
			Container.DeclareSignal<OpenRewardSignal>();
			Container.DeclareSignal<ShowRewardSignal>();
			// Loaded from IStorage on first resolve; AsSingle keeps that one instance for the
			// container's life.
			Container.Bind<PeriodicRewardData>().FromMethod(container => SavePeriodicRewardCommand.Load(container.Resolve<IStorage>())).AsSingle();
			Container.BindFactory<SavePeriodicRewardCommand, SavePeriodicRewardCommand.Factory>();
			Container.BindFactory<bool, ShowPeriodicRewardCommand, ShowPeriodicRewardCommand.Factory>();
		}
	}
}
