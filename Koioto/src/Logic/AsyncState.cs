/*
 * States an asynchronous operation can report: still loading, failed, or completed.
 */
namespace Koioto.Logic;

public enum AsyncState
{
	Loading,
	Failed,
	Completed
}
