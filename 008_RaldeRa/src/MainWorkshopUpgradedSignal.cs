/// <summary>
/// The workshop was upgraded to Level.
/// </summary>
public class MainWorkshopUpgradedSignal
{
    public int Level { get; }

    public MainWorkshopUpgradedSignal(int level)
    {
        Level = level;
    }
}
