using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh first scene, started as the example starts it.</summary>
    public class Scene : IDisposable
    {
        public readonly ExampleGame game = new ExampleGame();

        public Scene(bool waitInit = true)
        {
            Engine.Reset();
            GameInitCtr.init = false;
            // A new run: no quit has been allowed yet.
            typeof(App).GetField("allowQuit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
            // and no coroutine of the last run goes on (the main screen's lottery poller has no owner).
            ((System.Collections.IList)typeof(Coroutine).GetField("services", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
            game.BuildScene();
            if (waitInit) Assert.True(game.RunUntil(() => GameInitCtr.init));
        }

        public void Dispose()
        {
            Logic.Communicate.Disconnect();
            Application.streamingAssetsPath = null;
            Engine.Reset();
        }

        public static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
        public static bool Active(string path) { return GameObject.Find(path) != null; }
        public static bool Grey(string path) { return GrayCtr.IsGray(GameObject.Find(path)); }
        /// <summary>What the game writes to the console while the action runs.</summary>
        public static string Log(Action run)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try { run(); } finally { Console.SetOut(console); }
            return log.ToString();
        }

        /// <summary>The server stand-in on the settings' ports, sending the player file (a path from the project's root).</summary>
        public static GameServer.Server StartServer(string playerFile = "stubs/GameServer/player.lpc")
        {
            string settings = Application.streamingAssetsPath + "/setting.ini";
            var ini = IniFile.ReadWholeIni(File.ReadAllText(settings))["server"];
            var server = new GameServer.Server(File.ReadAllText(Application.projectPath + "/" + playerFile),
                ini["aaa_ip"], int.Parse(ini["aaa_port"]), int.Parse(ini["gs_port"]), TextWriter.Null);
            server.Start();
            return server;
        }
    }
}
