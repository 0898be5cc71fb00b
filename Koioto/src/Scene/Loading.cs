namespace Koioto.Scene;

/// <summary>
/// Shown over the scene change's cover while it waits: the theme's loading animation in the
/// bottom-right corner.
/// </summary>
internal class Loading : Amaoto.Scene
{
    public override void Draw()
    {
        var texture = Koioto.CommonAssets.Loading.GetTexture();
        texture?.Draw(Koioto.Theme.General.Width - texture.TextureSize.Width, Koioto.Theme.General.Height - texture.TextureSize.Height);
        base.Draw();
    }
}
