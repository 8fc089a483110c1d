/// <summary>
/// The fortune wheel config's states: the first wheels, then the later ones.
/// </summary>
public enum FortuneWheelConfigState
{
    STATE_1,
    STATE_2
}
