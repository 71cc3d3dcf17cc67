namespace Mibelio.Api
{
    /// <summary>
    /// Marker of what APICommunication reports on GetNotifications (command results, data
    /// changes).
    /// </summary>
    public interface INotification
    {
    }
}
