using System;

/// <summary>
/// The item fastened on the character's back.
/// </summary>
[Serializable]
public class BackFastener
{
	public CharacterBack CharacterBack;
}
