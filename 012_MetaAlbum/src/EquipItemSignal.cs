/// <summary>
/// Fired only after the user has newItemId equipped in place of oldItemId (null when none was).
/// </summary>
public class EquipItemSignal
{
    public string oldItemId;
    public string newItemId;
}
