using Koioto.Support.FileReader;

namespace Koioto.Logic.Player;

/// <summary>
/// Finds the neighbouring notes of the chip at index in a section's chips.
/// </summary>
internal static class Chips
{
	internal static Chip? GetNextNote(List<Chip> chips, Chip chip, int index) => chips.Skip(index + 1).FirstOrDefault(c => c.IsNote);

	internal static Chip? GetPrevNote(List<Chip> chips, Chip chip, int index) => chips.Take(index).LastOrDefault(c => c.IsNote);
}
