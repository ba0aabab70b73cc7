/*
 * A contract for objects that take NotificationData through a single Handle call.
 */
namespace ETModel
{
    public interface INotificationListener
    {
        void Handle(NotificationData data);
    }
}
