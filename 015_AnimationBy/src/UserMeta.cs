namespace Model.User
{
    /// <summary>
    /// The meta layer's view of the user: its clock.
    /// </summary>
    public class UserMeta
    {
        public MetaTime Time { get; } = new MetaTime();
    }
}
