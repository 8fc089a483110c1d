using System;
using System.Collections.Generic;

/// <summary>
/// The user's progress through the rooms, saved with the user: reputation, the room reached, decor
/// placed and the rooms bought.
/// </summary>
[Serializable]
public class DriftingData
{
    public int Reputation;
    public int RoomInx;
    public int PinsInstalled;
    /// <summary>
    /// Ids of the placed decor items.
    /// </summary>
    public List<string> PlacedDecorItems = new List<string>();
    public bool IsPurchaseRoom1;
    public bool IsPurchaseRoom2;
}
