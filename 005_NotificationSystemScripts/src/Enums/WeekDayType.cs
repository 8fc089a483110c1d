/*
 * Days in System.DayOfWeek order, Sunday as 0, plus AnyDay as 7.
 */
namespace NotificationSystem.Scripts.Enums
{
    public enum WeekDayType { Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, AnyDay }
}
