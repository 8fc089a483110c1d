/*
 * Holds the rooms data and exposes it as an untyped value for storage.
 */
using CALRIRO.Model;
using Storage;

public class Rooms : IPersistence
{
    // Properties
    public RoomsData RoomsData { get; set; }

    public object Persistence
    {
        get => RoomsData;
        set => RoomsData = value as RoomsData;
    }
}
