/*
 * Contract for objects that answer, through IsDirecting, whether they are currently directing.
 */
namespace Koioto.Logic;

public interface ISceneNoticeable
{
	bool IsDirecting();
}
