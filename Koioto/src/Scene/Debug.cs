namespace Koioto.Scene;

/// <summary>
/// Type of Koioto.Debug; nothing creates it yet.
/// </summary>
public class Debug : Amaoto.Scene
{
}
