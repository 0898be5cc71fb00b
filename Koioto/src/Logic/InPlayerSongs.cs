using Amaoto;
using Koioto.Logic.Player;
using Koioto.Support;
using Koioto.Support.Log;

namespace Koioto.Logic;

/// <summary>
/// Loads the song to play into the player scene.
/// </summary>
public class InPlayerSongs
{
	/// <summary>
	/// Reads Koioto.NowSong in the courses of Koioto.NowSongCourse and gives the player scene its
	/// chart, sounds, pictures, logs and counters. It runs as a background task while the scene
	/// change shows its loading scenes, before the player scene is enabled.
	/// </summary>
	public void LoadProcess()
	{
		var player = Koioto.Player;
		var settings = Koioto.Settings;
		string path = Koioto.NowSong.Info.FilePath;
		string extension = Path.GetExtension(path);

		Playable[] chips = Koioto.FileReaderPlugin.GetPlayables(extension, path, Koioto.NowSongCourse);
		foreach(Playable playable in chips)
			SENotes.CalcSENotes(playable);
		ChartMetadata metadata = Koioto.FileReaderPlugin.GetChartInfo(extension, path);
		int sectionCount = chips[0].Sections.Length;
		IEnumerable<int> players = Enumerable.Range(0, settings.Player);

		player.ChartMetadata = metadata;
		player.Chips = chips;
		player.PlayLogs = [.. players.Select(_ => new PlayLog(sectionCount))];
		player.Musics = [.. metadata.Music.Select(m => m is null ? null : Koioto.SoundManager.Load(m, SoundType.BGM))];
		player.Movies = [.. metadata.Movie.Select(m => m is null ? null : new Movie(m))];
		player.Backgrounds = [.. metadata.Background.Select(b => b is null ? null : new Texture(b))];
		// Each section lasts until its last chip, the latest one among the players.
		player.Counter = [.. Enumerable.Range(0, sectionCount).Select(s => new Counter(0, chips.Max(c => c.Sections[s].Last().Time)))];
		player.IsAutoPlaying = [.. players.Select(i => settings.PlayingOption.GetPlayer(i).AutoPlay)];
		player.IsGoGoTime = new bool[settings.Player];
		player.BasedScrollSpeed = [.. players.Select(i => settings.PlayingOption.GetPlayer(i).ScrollSpeed)];

		Playing.ProcessedChip = new int[settings.Player];
		Playing.UsingRightHand = new bool[settings.Player];
		// Auto play hits a roll 15 times a second: every loop of the player's counter is one hit.
		Playing.RollCounter = [.. players.Select(_ => new Counter(0, 1000000 / 15, 1, true))];
		foreach(Counter counter in Playing.RollCounter)
		{
			counter.Ended += Playing.OnAutoRoll;
			counter.Start();
		}
	}
}
