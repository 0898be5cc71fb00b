using DiscordRPC;

namespace Koioto.Logic;

/// <summary>
/// Shows what the player is doing on their Discord profile (Rich Presence). Without a running
/// Discord client it never connects, and the game carries on.
/// </summary>
internal static class DiscordRPC
{
    // Placeholder for the ID of the game's application registered with Discord.
    private const string ApplicationID = "000000000000000000";

    private static DiscordRpcClient Client;
    private static Timestamps Started;

    internal static void Init()
    {
        // Without automatic events, messages from Discord are handled by Update on the game's thread.
        Client = new DiscordRpcClient(ApplicationID, -1, null, false, null);
        Client.Initialize();
        Started = Timestamps.Now;
    }

    internal static void Update() => Client.Invoke();

    /// <summary>
    /// Song select, play (song title and courses) and results are shown; other scenes keep the
    /// last presence.
    /// </summary>
    internal static void Presence(Amaoto.Scene scene)
    {
        (string Details, string State) presence = scene switch
        {
            Scene.SongSelect.SongSelect => (Properties.SongSelect.Title, null),
            Scene.Player.Player => (Koioto.NowSong?.Info?.Title, string.Join(" / ", Koioto.NowSongCourse)),
            Scene.Result.Result => (Properties.Result.Title, Koioto.NowSong?.Info?.Title),
            _ => (null, null),
        };
        if (presence.Details == null) return;
        Client.SetPresence(new RichPresence() { Details = Fit(presence.Details), State = Fit(presence.State), Timestamps = Started });
        Koioto.Tracer.Info($"Discord Rich Presence: {presence.Details} {presence.State}");
    }

    internal static void Dispose() => Client.Dispose();

    /// <summary>
    /// Discord takes at most 128 bytes of text in a field (and the library throws on more), so a
    /// long song title is cut.
    /// </summary>
    private static string Fit(string text)
    {
        while (text != null && System.Text.Encoding.UTF8.GetByteCount(text) > 128) text = text.Substring(0, text.Length - 1);
        return text;
    }
}
