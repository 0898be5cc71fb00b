/*
 * Pairs an immutable title and message with a manager whose list is guarded by locking on the list
 * itself. This lets several threads add, read and remove at the same time.
 */
namespace Koioto.Support;

/// <summary>
/// 画面に出す通知。
/// </summary>
public class Notification
{
    public Notification(string title, string message)
    {
        Title = title;
        Message = message;
    }

    public string Title { get; }

    public string Message { get; }
}

/// <summary>
/// 表示を待つ通知を追加順に持つ。読み込みスレッドからも追加される。
/// </summary>
public class NotificationManager
{
    private readonly List<Notification> List = [];

    /// <summary>
    /// いま持っている通知の写し。
    /// </summary>
    public IReadOnlyList<Notification> Notifications
    {
        // The copy is taken under the lock, so callers can iterate it while other threads change
        // the list.
        get { lock (List) return [.. List]; }
    }

    public void AddNotification(Notification notification)
    {
        lock (List) List.Add(notification);
    }

    /// <summary>
    /// 表示を終えた通知を取り除く。
    /// </summary>
    public void RemoveNotification(Notification notification)
    {
        lock (List) List.Remove(notification);
    }
}
