namespace Model.User
{
    /// <summary>
    /// Storage keys of users.
    /// </summary>
    public static class UserId
    {
        /// <summary>
        /// The key LoadUserCommand reads the local user from.
        /// </summary>
        public const string LocalUser = Commands.custom.LoadUserCommand.USER_KEY;
    }
}
