/*
 * Defines empty Scene classes and a name-keyed registry of them, along with the current scene
 * name. LoadScene switches scenes by raising eventUnload for the old name, storing the new name,
 * then raising eventLoaded.
 */
using System.Collections.Generic;

/// <summary>
/// 场景处理器
/// </summary>
public class Scene
{
}

public class SplashScene : Scene { }
public class LoginScene : Scene { }
public class CharListScene : Scene { }
public class CharCreateScene : Scene { }
public class PathingScene : Scene { }
public class InstanceScene : Scene { }
public class CombatScene : Scene { }
public class StaticMapScene : Scene { }
public class ArenaScene : Scene { }
public class TaskInstanceScene : Scene { }
public class NewbieScene : Scene { }
public class FullScreenUIScene : Scene { }
public class WorldMapScene : Scene { }
public class EmptyScene : Scene { }

/// <summary>
/// 场景管理
/// </summary>
public static class SceneM
{
    static Dictionary<string, Scene> scenes = new Dictionary<string, Scene>();

    // 当前场景名
    public static string currScene = string.Empty;

    public static string CurrScene
    {
        get { return currScene; }
        set { currScene = value; }
    }

    public static bool IsLoading = false;

    public delegate void SceneHook(string scene);
    // 场景载入完成、卸载时
    public static SceneHook eventLoaded;
    public static SceneHook eventUnload;

    public static void RegisterScene(string name, Scene scene)
    {
        // Registering a name again replaces its entry.
        scenes[name] = scene;
    }

    /// <summary>
    /// 载入场景：卸下当前场景，换成 name（场景中的物件由主界面等预制件给出）
    /// </summary>
    public static void LoadScene(string name)
    {
        // On the first load currScene is empty, so no unload event fires; the name is stored
        // before eventLoaded, so handlers reading CurrScene see the new scene.
        if (currScene != string.Empty && eventUnload != null)
        {
            eventUnload(currScene);
        }
        currScene = name;
        if (eventLoaded != null)
        {
            eventLoaded(name);
        }
    }
}
