using System;

/// <summary>
/// The features the game's dynamic config allows.
/// </summary>
[Serializable]
public class DynamicConfig
{
	public bool SnapchatAllowed;
}
