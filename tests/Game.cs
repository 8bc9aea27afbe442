/*
 * Each test gets a fresh run of the example host. The constructor picks a free loopback port and
 * publishes it in SAGA_SERVER_URL. It can also start the stub game server on that port, clear
 * leftover message boxes and start the host. The static helpers then drive the host frame by
 * frame, finding objects by path, tapping them and polling conditions. Test parallelization is off
 * because the host and its scene graph are shared by every test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Saga.Tests
{
    /// <summary>A run of the example host against a fresh game server stand-in on loopback.</summary>
    public sealed class Game : IDisposable
    {
        /// <summary>
        /// Expects the base directory to contain "/tests/bin/" with forward slashes; otherwise
        /// IndexOf gives -1 and Substring throws during static initialization.
        /// </summary>
        static readonly string Root = AppContext.BaseDirectory.Substring(0, AppContext.BaseDirectory.IndexOf("/tests/bin/"));
        /// <summary>
        /// For a base directory ending in bin/Debug/net10.0/, the parent folder name is "Debug", so
        /// the stub server is loaded from the same configuration.
        /// </summary>
        static readonly string Configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
        readonly Process server;

        public Game(bool withServer = true)
        {
            // Binding to port 0 makes the OS pick a free port, which is released again so the stub
            // server can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Set even without a server, so the host then points at a port where nothing listens.
            Environment.SetEnvironmentVariable("SAGA_SERVER_URL", "http://127.0.0.1:" + port + "/");
            if (withServer)
            {
                var dll = Path.Combine(Root, "stubs/GameServer/bin", Configuration, "net10.0/GameServer.dll");
                server = Process.Start(new ProcessStartInfo("dotnet", dll + " " + port) { RedirectStandardOutput = true });
                // Blocks until the server writes its first line, which serves as its ready signal.
                server.StandardOutput.ReadLine();
            }
            // ToList copies the matches before destroying them, so the roots are not changed while
            // they are being enumerated.
            foreach (var box in Engine.Roots.Where(r => r.name == "MessageBox").ToList()) UnityEngine.Object.Destroy(box);
            Host.Start();
            Host.Frames(1);
        }

        public Game OnMap()
        {
            // The map counts as loaded once tresure_10 is active.
            Until(() => Find("UIRoot/ScrollView/Contents/tresure_10") != null);
            Host.Frames(2);
            return this;
        }

        public static void Until(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                // A failed assertion throws, so a condition still false after 20 seconds fails the
                // test.
                Assert.True(clock.Elapsed.TotalSeconds < 20, "timed out");
                Host.Frames(1);
            }
        }

        /// <summary>The active object at the path, or null.</summary>
        public static GameObject Find(string path)
        {
            // For "UIRoot/EnemyPopup/BattleButton" the root name is "UIRoot" and the rest is
            // "EnemyPopup/BattleButton"; LastOrDefault prefers the most recent active root with
            // that name.
            var parts = path.Split('/', 2);
            var root = Engine.Roots.LastOrDefault(r => r.name == parts[0] && r.activeInHierarchy);
            var t = parts.Length == 1 ? root?.transform : root?.transform.Find(parts[1]);
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }

        public static T Get<T>(string path)
        {
            // Throws when nothing active is at the path.
            return Find(path).GetComponent<T>();
        }

        public static void Tap(string path, int frames = 2)
        {
            // Host.Tap reports what it tapped, so a mismatch means the tap missed; frames 0 lets
            // several taps happen within one frame.
            Assert.Equal("tapped " + path, Host.Tap(path));
            Host.Frames(frames);
        }

        public static string Scene
        {
            get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
        }

        /// <summary>Wins the current battle with the first two listed characters and waits for the map again.</summary>
        public Game WinBattle(int battle)
        {
            Tap("UIRoot/ScrollView/Contents/enemy_" + battle);
            Tap("UIRoot/EnemyPopup/BattleButton");
            Tap("UIRoot/PartyFormation/List/Character1", 0);
            Tap("UIRoot/PartyFormation/List/Character3", 0);
            Tap("UIRoot/PartyFormation/DecideButton");
            Until(() => Scene == "QuestBattle");
            Until(() => Scene == "Crusade");
            return OnMap();
        }

        public string ServerLog()
        {
            // The process is killed first so that ReadToEnd reaches the end of the stream; this
            // needs a Game built with a server.
            server.Kill();
            return server.StandardOutput.ReadToEnd();
        }

        public void Dispose()
        {
            if (server != null && !server.HasExited) server.Kill();
        }
    }
}
