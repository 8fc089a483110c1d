using System;

/// <summary>
/// A tool a bonus level gives: its gift id.
/// </summary>
[Serializable]
public class ToolDataModel
{
    public string GiftId;
}
