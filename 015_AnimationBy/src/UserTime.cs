using System;

namespace Model.User
{
    /// <summary>
    /// The user's dates: the first login, kept with the user's model from its first save.
    /// </summary>
    [Serializable]
    public class UserTime
    {
        public DateTime FirstLogin = DateTime.Now;
    }
}
