/*
 * Holds a DiContainer injected by Zenject and defines an OnGUI handler with an empty body.
 */
using Commands.custom;
using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

[Token(Token = "0x2000009")]
public class TestLoadWheel : MonoBehaviour
{
	// Fields

	[Token(Token = "0x4000040")]
    [FieldOffset(Offset = "0xC")]
[Inject]
	private DiContainer _container;

	// Methods

	[Token(Token = "0x6000031")]
    [Address(RVA = "0x13F0CE0", Offset = "0x13F0CE0", VA = "0x13F0CE0")]
	private void OnGUI()
 { }
}
