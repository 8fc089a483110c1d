/// <summary>Where the slot machine's win is saved.</summary>
public static class SlotMachineProgress
{
    public const string CompletedKey = "SlotMachine_Completed";
}
