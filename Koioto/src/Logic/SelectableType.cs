namespace Koioto.Logic;

/// <summary>
/// Type of an entry that can be picked in the song list.
/// </summary>
public enum SelectableType
{
	Invalid,
	Chart,
	Dan,
	Folder,
	Info
}
