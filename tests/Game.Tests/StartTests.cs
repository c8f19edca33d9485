/*
 * Checks start-up. A fresh scene must reach initialisation with its singletons, server list and
 * SDK loaded, then empty the preload download queue. A server list it can't read must raise an
 * alert and quit the application about five seconds later.
 */
using System.IO;
using Example;
using Logic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameStartsUpToInit()
        {
            using (Scene s = new Scene())
            {
                Assert.True(App.IsInit);
                Assert.NotNull(Pool.instance);
                Assert.NotNull(App.artFont);
                Assert.True(s.game.game.GetComponent<GameInitCtr>().serverlistGot);
                Assert.True(Sdk3rd.isLoad);
                Assert.False(App.dynamicFont);
                // A second after start the preload has queued its screens through the download controller.
                s.game.Wait(1.2f);
                Assert.NotNull(GameObject.Find("ResourceDownload"));
                // The queue must drain, meaning every preloaded screen finished downloading.
                Assert.True(s.game.RunUntil(() => !ResourceCtr.IsDowning()));
            }
        }

        [Fact]
        public void UnreadableServerListAlertsAndQuitsFiveSecondsLater()
        {
            // A private copy of the streaming assets, with setting.ini pointing at a file that
            // doesn't exist, makes the server list unreadable while leaving the real assets
            // untouched.
            string dir = Path.Combine(Path.GetTempPath(), "game-tests-sa");
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Application.streamingAssetsPath)) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)), true);
            File.WriteAllText(Path.Combine(dir, "setting.ini"), File.ReadAllText(Path.Combine(dir, "setting.ini")).Replace("serverlist.txt", "missing.txt"));
            Application.streamingAssetsPath = dir;
            // false: init is expected to fail here, so the scene must not wait for it.
            using (Scene s = new Scene(false))
            {
                s.game.Wait(1);
                Assert.False(GameInitCtr.init);
                Assert.Contains("\"" + L.GameInitCtr_2 + "\"", ExampleGame.Print());
                // The quit comes between 4.5 and 5.5 s after the start: not yet at 4.5 s, done by
                // 5.5 s.
                s.game.Wait(3.5f);
                Assert.False(Application.hasQuit);
                s.game.Wait(1);
                Assert.True(Application.hasQuit);
            }
        }
    }
}
