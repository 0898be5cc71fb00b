/*
 * Contract for objects that expose a settable scroll position and size as doubles.
 */
namespace Koioto.Logic;

public interface IScrollable
{
	double Position { get; set; }
	double Size { get; set; }

}
