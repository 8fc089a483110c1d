using System;

/// <summary>
/// The items the character wears.
/// </summary>
[Serializable]
public class CharacterEquippedItems
{
	public BackFastener BackFastener;
}
