/*
 * Input kinds an element can accept: none, key, mouse, or both.
 */
namespace Koioto.Logic;

internal enum InputType
{
	None,
	Key,
	Mouse,
	Both
}
