/*
 * Builds one macro command, created with the Sequence type, that holds a scene-loading command for
 * each scene in the inherited m_scenes list, and passes it to the inherited Execute. Zenject fills
 * both factory fields through Initialize, so Run depends on that injection having happened first.
 */
using Commands;
using Commands.custom;
using Il2CppDummyDll;
using UnityEngine;
using Zenject;

[Token(Token = "0x2000007")]
public class LoadingFortuneWheel : Loading
{
	// Fields

	[Token(Token = "0x4000038")]
    [FieldOffset(Offset = "0x18")]
private LoadSceneCommand.Factory _loadSceneCommandFactory;

	[Token(Token = "0x4000039")]
    [FieldOffset(Offset = "0x1C")]
private MacroCommandsFactory _macroCommandsFactory;

	// Methods

    [Token(Token = "0x6000028")]
    [Address(RVA = "0x13F05E4", Offset = "0x13F05E4", VA = "0x13F05E4")]
    [Inject]
    private void Initialize(LoadSceneCommand.Factory commandFactory, MacroCommandsFactory macroCommandsFactory)
 {
		// Both factories are kept for Run; until injection runs these fields are null and Run
		// would throw.
		_loadSceneCommandFactory = commandFactory;
		_macroCommandsFactory = macroCommandsFactory;
 }

	[Il2CppDummyDll.AddressAttribute(RVA = "0x13F0610", Offset = "0x13F0610", VA = "0x13F0610", Slot = "4")]
	[Token(Token = "0x6000029")]
	protected override void Run()
 {
		// Commands are added in m_scenes order. An empty m_scenes still produces a macro command,
		// with nothing in it, and that command is still executed.
		var command = _macroCommandsFactory.Create(MacroCommandType.Sequence);
		foreach (var scene in m_scenes)
			command.Add(_loadSceneCommandFactory.Create(scene));

		Execute(command);
 }
}
