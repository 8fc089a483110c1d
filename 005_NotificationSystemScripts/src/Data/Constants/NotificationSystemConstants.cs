/*
 * Shared numeric constants; the week length moves weekly fire times one week forward.
 */
namespace NotificationSystem.Scripts.Data.Constants
{
    public static class NotificationSystemConstants
    {
        #region Fields

        public static int MAX_DAYS_IN_WEEK = 7;

        #endregion
    }
}
