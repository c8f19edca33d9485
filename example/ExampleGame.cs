// The example: does Unity's part for the game. It builds the first scene, runs the frames and
// turns a user's input lines into what a player's hands or Unity would do.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Stands in for Unity: it builds the first scene, runs frames and turns each input line into a
    /// tap, press, drag, key or load, as a player or Unity would.
    /// </summary>
    public class ExampleGame
    {
        public GameObject game, loginButton;

        /// <summary>The first scene: the game object with its start-up components, and the roots the code finds by name.</summary>
        public void BuildScene()
        {
            GameObject model = new GameObject("Model");
            model.AddComponent<UIRoot>();
            // Code finds this root by the name 新界面 (the load and scene commands, the refit button
            // in BaggageUI), so renaming it breaks those lookups.
            GameObject ui = new GameObject("新界面");
            ui.layer = LayerMask.NameToLayer("newUI");
            ui.AddComponent<UIRoot>();
            GameObject hardPoint = new GameObject("全屏界面挂载点");
            hardPoint.transform.parent = ui.transform;
            hardPoint.AddComponent<FullScreenHardPoint>();
            new GameObject("PlayerSelector").AddComponent<PlayerSelector>().transform.parent = ui.transform;
            // Kept in a field because the login command passes it to Sdk3rd.Connect.
            loginButton = new GameObject("LoginButton");
            // The collider makes it tappable and makes Print list it as a button.
            loginButton.AddComponent<BoxCollider>();
            loginButton.transform.parent = ui.transform;

            GameObject preload = new GameObject("ResourcePreload");
            // Unity delays Awake on an inactive object until it is activated, so the resources
            // list is set before ResourcePreload starts.
            preload.SetActive(false);
            preload.AddComponent<ResourcePreload>().resources = new[] { "prefabs/Bank/BankUI", "prefabs/BlackSmith/SelectDialog", "EffectPrefabs/SoulSphere", "EffectPrefabs/white/SP_ToSuper" };
            preload.SetActive(true);

            game = new GameObject("Game");
            // Inactive while components are added, so all four exist before any of them wakes and
            // each can find the others.
            game.SetActive(false);
            game.AddComponent<Scheduler>();
            game.AddComponent<GameInitCtr>();
            game.AddComponent<App>();
            game.AddComponent<Sdk3rd>();
            game.AddComponent<ADSupport>();
            game.SetActive(true);
        }

        /// <summary>Runs frames for this much game time, giving the network a moment between frames.</summary>
        public void Wait(float seconds)
        {
            RunUntil(() => false, seconds);
        }

        /// <summary>Runs frames until the condition holds or the game time runs out.</summary>
        public bool RunUntil(Func<bool> done, float seconds = 10f)
        {
            // Counts game time by frameTime, not wall time. For example, 1 second at a frameTime
            // of 0.02 runs at most 50 frames. The loop stops early once the application has quit.
            for (float t = 0; t < seconds && !Application.hasQuit; t += Engine.frameTime)
            {
                if (done()) return true;
                Engine.Frame();
                Thread.Sleep(1);
            }
            // Checks once more after the last frame, so a condition met on that frame still
            // returns true.
            return done();
        }

        static GameObject Find(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go == null) Console.WriteLine("no active object " + path);
            return go;
        }

        /// <summary>A tap: NGUI sends OnClick to the object under the finger when its collider is on.</summary>
        public void Tap(string path)
        {
            // The mouse key is pressed even with no path or a missing object.
            Input.Press(KeyCode.Mouse0);
            if (path == null) return;
            GameObject go = Find(path);
            if (go == null) return;
            BoxCollider c = go.GetComponent<BoxCollider>();
            // Mirrors NGUI, which delivers touches only to an enabled collider.
            if (c == null || !c.enabled)
            {
                Console.WriteLine(path + " takes no tap");
                return;
            }
            // Same order as NGUI: press, release, then click.
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        public void Run(string line)
        {
            // A limit of 3 keeps the spaces in the last word, so "type A/B hello world" gives w[2]
            // = "hello world".
            string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return;
            string arg = w.Length > 1 ? w[1] : null;
            GameObject go;
            switch (w[0])
            {
                case "login":
                    DownJoy.account = arg;
                    Sdk3rd.instance.Connect(loginButton);
                    break;
                case "platform":
                    DownJoy.Send(arg, w.Length > 2 ? w[2] : string.Empty);
                    break;
                case "load":
                    GameObject prefab = Resources.Load(arg, typeof(GameObject)) as GameObject;
                    // With no third word the prefab goes under 新界面. If the named parent is not
                    // found, it goes to the scene root.
                    GameObject parent = w.Length > 2 ? Find(w[2]) : GameObject.Find("新界面");
                    GameObject.Instantiate(prefab, parent == null ? null : parent.transform);
                    break;
                case "scene":
                    // Unity loads a scene: its objects go under 新界面 under their own names.
                    go = (GameObject)GameObject.Instantiate(Resources.Load(arg, typeof(GameObject)), GameObject.Find("新界面").transform);
                    // Children are copied to a list first, because reparenting changes the child
                    // list while it is being walked.
                    foreach (Transform t in go.transform.Cast<Transform>().ToList()) t.parent = go.transform.parent;
                    // Only the wrapper is destroyed. Its children stay under 新界面.
                    GameObject.Destroy(go);
                    break;
                case "tap":
                    Tap(arg);
                    break;
                case "press":
                case "release":
                    if ((go = Find(arg)) != null) go.SendMessage("OnPress", w[0] == "press", SendMessageOptions.DontRequireReceiver);
                    break;
                case "drag":
                    GameObject target = Find(w[2]);
                    if ((go = Find(arg)) == null || target == null) break;
                    go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                    // Same order as an NGUI drag: press, drag, drop on the target, release.
                    go.SendMessage("OnDrag", Vector2.zero, SendMessageOptions.DontRequireReceiver);
                    target.SendMessage("OnDrop", go, SendMessageOptions.DontRequireReceiver);
                    go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                    break;
                case "type":
                    if ((go = Find(arg)) != null) go.GetComponent<UIInput>().text = w.Length > 2 ? w[2] : string.Empty;
                    break;
                case "key":
                    Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                    break;
                case "wait":
                    // Returns without the extra frame, because Wait has already run its frames.
                    Wait(float.Parse(arg));
                    return;
                case "print":
                    Console.Write(Print());
                    return;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("unknown input: " + line);
                    return;
            }
            // Every other command is followed by one frame, so its effect shows before the next
            // line.
            Engine.Frame();
        }

        /// <summary>The active interface: each active object with a widget or button, its text, sprite or texture, and grey.</summary>
        public static string Print()
        {
            StringBuilder sb = new StringBuilder();
            // Only objects active in the hierarchy; inactive subtrees are left out.
            foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy))
            {
                UILabel label = go.GetComponent<UILabel>();
                UISprite sprite = go.GetComponent<UISprite>();
                UITexture texture = go.GetComponent<UITexture>();
                bool button = go.GetComponent<BoxCollider>() != null;
                if (label == null && sprite == null && texture == null && !button) continue;
                string path = go.name;
                // Builds the full path from the root, in the form Find and the tap command take.
                for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
                sb.Append("/" + path);
                // Newlines are escaped so each object stays on one output line.
                if (label != null) sb.Append(" \"" + label.text.Replace("\n", "\\n") + "\"");
                if (sprite != null) sb.Append(" sprite:" + sprite.spriteName);
                if (texture != null && texture.mainTexture != null) sb.Append(" texture:" + texture.mainTexture.name);
                if (GrayCtr.IsGray(go)) sb.Append(" [grey]");
                sb.AppendLine();
            }
            return sb.ToString();
        }

        public static void Main(string[] args)
        {
            ExampleGame example = new ExampleGame();
            example.BuildScene();
            BlockingCollection<string> lines = new BlockingCollection<string>();
            // Console.ReadLine blocks, so lines are read on their own thread and frames keep
            // running while there is no input. It is a background thread, so it does not keep the
            // process alive.
            new Thread(() =>
            {
                string l;
                while ((l = Console.ReadLine()) != null) lines.Add(l);
                // At the end of input the collection completes, and the main loop ends once the
                // queue is drained.
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            while (!Application.hasQuit && !lines.IsCompleted)
            {
                string line;
                // A timeout of 0 never blocks; with no line waiting, a frame runs instead.
                if (lines.TryTake(out line, 0))
                {
                    Console.WriteLine("> " + line);
                    example.Run(line);
                }
                else
                {
                    Engine.Frame();
                    // Sleeps one frame time. For example, a frameTime of 0.033 gives 33 ms.
                    Thread.Sleep((int)(Engine.frameTime * 1000));
                }
            }
        }
    }
}
