using System;

/// <summary>
/// What the character carries on its back: the Bitmoji asset shown there, if any.
/// </summary>
[Serializable]
public class CharacterBack
{
	public string SnapchatBitmojiID;
}
