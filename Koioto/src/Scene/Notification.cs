/*
 * Each Update picks up the manager's notifications that are not showing yet, renders each into a
 * texture, logs it and starts a timer for it. Later updates tick every timer and retire the
 * finished ones. Draw stacks the textures down from the top edge in the order they were added.
 * Enable must run before Update, because it creates the font used for rendering.
 */
using System.Drawing;
using Amaoto;

namespace Koioto.Scene;

/// <summary>
/// Shows the notifications that Koioto.NotificationManager holds at the top right, each for a few
/// seconds, newest at the bottom, then removes them from the manager. Each is written to the log too.
/// </summary>
public class Notification : Amaoto.Scene
{
    /// <summary>
    /// Counters here count in microseconds, the unit Notes.cs divides by a million for seconds, so
    /// this is 4 s on screen.
    /// </summary>
    private const long ShowTime = 4000000;

    /// <summary>
    /// The texture belongs to this list and is disposed when its entry leaves the list.
    /// </summary>
    private readonly List<(Support.Notification Notification, Texture Texture, Counter Counter)> Showing = [];
    private FontRender FontRender;

    public override void Enable()
    {
        FontRender = new FontRender(Koioto.SystemFont, 24, 2, FontStyle.Regular) { ForeColor = Color.White, BackColor = Color.Black };
        base.Enable();
    }

    public override void Disable()
    {
        // The notifications stay in the manager, so after a later Enable they are picked up again
        // with fresh timers.
        Showing.ForEach(s => s.Texture.Dispose());
        Showing.Clear();
        base.Disable();
    }

    public override void Update()
    {
        foreach (var notification in Koioto.NotificationManager.Notifications.Where(n => !Showing.Any(s => s.Notification == n)))
        {
            var counter = new Counter(0, ShowTime);
            counter.Start();
            Koioto.Tracer.Info($"通知: {notification.Title}: {notification.Message}");
            Showing.Add((notification, FontRender.GetTexture($"{notification.Title}\n{notification.Message}"), counter));
        }
        // This loop runs over a copy, because entries are removed from Showing inside it.
        foreach (var shown in Showing.ToArray())
        {
            shown.Counter.Tick();
            if (shown.Counter.State != TimerState.Finished) continue;
            // Once removed from the manager, the notification is no longer found by the loop above
            // and is not shown again.
            Koioto.NotificationManager.RemoveNotification(shown.Notification);
            shown.Texture.Dispose();
            Showing.Remove(shown);
        }
        base.Update();
    }

    public override void Draw()
    {
        var y = 0;
        foreach (var (_, texture, _) in Showing)
        {
            texture.Draw(Koioto.Theme.General.Width - texture.TextureSize.Width, y);
            y += texture.TextureSize.Height;
        }
        base.Draw();
    }
}
