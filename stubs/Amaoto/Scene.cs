// Replaces the engine library Amaoto: scenes with their child scenes, and the list of running scenes.
namespace Amaoto;

public class Scene
{
    public List<Scene> ChildScene { get; } = [];

    public bool Enabled { get; private set; }

    public void AddChildScene(Scene scene) => ChildScene.Add(scene);

    public virtual void Enable()
    {
        foreach (var scene in ChildScene) scene.Enable();
        Enabled = true;
    }

    /// <summary>
    /// Disables the children and forgets them; Enable adds them again.
    /// </summary>
    public virtual void Disable()
    {
        foreach (var scene in ChildScene) scene.Disable();
        ChildScene.Clear();
        Enabled = false;
    }

    public virtual void Update() { }

    public virtual void Draw() { }
}

public class SceneManager
{
    public List<Scene> Scenes { get; } = [];

    public void AddScene(Scene scene)
    {
        Scenes.Add(scene);
        scene.Enable();
    }

    public void InsertScene(Scene scene, int index)
    {
        Scenes.Insert(index, scene);
        scene.Enable();
    }

    public void RemoveScene(Scene scene)
    {
        Scenes.Remove(scene);
        scene.Disable();
    }
}
