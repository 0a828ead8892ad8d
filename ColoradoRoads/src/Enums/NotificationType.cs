/*
 * Notification kinds: alert, error, crash, road work and closed.
 */
namespace ColoradoRoads.Enums
{
    public enum NotificationType
    {
        Alert,
        Error,
        Crash,
        RoadWork,
        Closed
    }
}
