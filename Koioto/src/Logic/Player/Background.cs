namespace Koioto.Logic.Player;

/// <summary>
/// Sizing of a section's background movie or image.
/// </summary>
internal static class Background
{
	/// <summary>
	/// The scale at which a width x height picture fills the theme's screen, cropping what overflows;
	/// 1 for an empty size.
	/// </summary>
	internal static double GetScaleFromSize(int width, int height)
	{
		if(width <= 0 || height <= 0)
			return 1;
		var general = Koioto.Theme.General;
		return Math.Max((double)general.Width / width, (double)general.Height / height);
	}
}
