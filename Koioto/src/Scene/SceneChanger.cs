using Amaoto.Animation;
using DxLibDLL;
using Koioto.Logic;

namespace Koioto.Scene;

/// <summary>
/// Changes scenes behind a cover. The cover grows from a point until it fills the screen; then the
/// old scene leaves, the load runs as a task while the via scenes show over the cover in turn, and
/// once the last via scene is done and the load has finished the new scene comes in and the cover
/// fades out.
/// </summary>
internal class SceneChanger : Amaoto.Scene
{
    internal bool IsChangingScene { get; private set; }

    /// <summary>
    /// Raised when the screen is covered and the first via scene has been enabled, before it is
    /// updated.
    /// </summary>
    internal event EventHandler BeginSceneChangeStart;

    // Holds the old scene's place in the scene list while covered, so the new scene takes the same
    // position in the draw order.
    private readonly Amaoto.Scene Placeholder = new();
    private readonly Queue<Amaoto.Scene> Via = new();
    private Amaoto.Scene From, To, Now;
    private Action OnLoad;
    private Task LoadTask;
    private int X, Y;
    private Animator Cover, Uncover;

    internal void Start(int x, int y, Action onLoad, Amaoto.Scene from, Amaoto.Scene to, Amaoto.Scene[] via)
    {
        (X, Y, OnLoad, From, To, LoadTask, Uncover) = (x, y, onLoad, from, to, null, null);
        Via.Clear();
        foreach (var scene in via) Via.Enqueue(scene);
        Cover = new EaseOut(0, 1000, 400000);
        Cover.Start();
        IsChangingScene = true;
    }

    public override void Update()
    {
        if (!IsChangingScene) return;
        if (Uncover != null)
        {
            Uncover.Tick();
            IsChangingScene = !Uncover.IsFinished();
            return;
        }

        Cover.Tick();
        if (!Cover.IsFinished()) return;
        if (LoadTask == null)
        {
            Koioto.SceneChange(From, Placeholder);
            LoadTask = Task.Run(OnLoad ?? (() => { }));
            ShowNext();
            BeginSceneChangeStart?.Invoke(this, EventArgs.Empty);
            return;
        }

        Now?.Update();
        if (Now is ISceneNoticeable noticeable && noticeable.IsDirecting()) return;
        if (Via.Count > 0)
        {
            ShowNext();
            return;
        }
        if (!LoadTask.IsCompleted) return;
        // Rethrows here, on the game's thread, what the load threw.
        LoadTask.GetAwaiter().GetResult();
        ShowNext();
        Koioto.SceneChange(Placeholder, To);
        Uncover = new Linear(255, 0, 300000);
        Uncover.Start();
    }

    public override void Draw()
    {
        if (!IsChangingScene) return;
        var (width, height) = (Koioto.Theme.General.Width, Koioto.Theme.General.Height);
        var t = Uncover == null ? Cover.GetAnimation() / 1000 : 1;
        DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, Uncover == null ? 255 : (int)Uncover.GetAnimation());
        DX.DrawBox((int)(X * (1 - t)), (int)(Y * (1 - t)), (int)(X + (width - X) * t), (int)(Y + (height - Y) * t), DX.GetColor(0, 0, 0), DX.TRUE);
        DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
        Now?.Draw();
    }

    /// <summary>
    /// Disables the via scene showing and enables the next one, if any.
    /// </summary>
    private void ShowNext()
    {
        if (Now != null)
        {
            Now.Disable();
            ChildScene.Remove(Now);
        }
        Now = Via.Count > 0 ? Via.Dequeue() : null;
        if (Now != null)
        {
            AddChildScene(Now);
            Now.Enable();
        }
    }
}
