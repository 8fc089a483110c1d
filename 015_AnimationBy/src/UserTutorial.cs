using System;

namespace Model.User
{
    /// <summary>
    /// The user's tutorial progress, saved with the user.
    /// </summary>
    [Serializable]
    public class UserTutorial
    {
        public PuzzlesState PuzzlesState = new PuzzlesState();
    }
}
