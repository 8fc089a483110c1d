/*
 * A skin wheel item that adds no behaviour of its own to SkinItem.
 */
using Il2CppDummyDll;

[Token(Token = "0x2000006")]
public class InstrumentWheelItem : SkinItem
{
	// Methods

    [Token(Token = "0x6000027")]
    [Address(RVA = "0x13F05D4", Offset = "0x13F05D4", VA = "0x13F05D4")]
	public InstrumentWheelItem() { }
}
