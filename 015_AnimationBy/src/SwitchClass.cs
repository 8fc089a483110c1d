/// <summary>A switch's label and its state, published when the switch is flipped.</summary>
public class SwitchClass
{
    public readonly string switchLabel;
    public readonly bool isOn;

    public SwitchClass(string switchLabel, bool isOn)
    {
        this.switchLabel = switchLabel;
        this.isOn = isOn;
    }
}
