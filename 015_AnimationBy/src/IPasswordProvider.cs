namespace Assets.Scripts.SlotMachine
{
    /// <summary>A module that hands a password on to another (the slot machine to the keypad).</summary>
    public interface IPasswordProvider
    {
        string Password { get; }
        bool IsPasswordReady { get; }
        int PasswordLength { get; }
    }
}
