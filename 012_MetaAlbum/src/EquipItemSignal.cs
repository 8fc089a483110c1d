/// <summary>
/// Fired only after User.EquippedGiftID already holds newItemId.
/// </summary>
public class EquipItemSignal
{
    public string oldItemId;
    public string newItemId;
}
