// The engine's part of the game: settings, the scenes as the editor would build them, frames in real time, typed input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    static class Program
    {
        /// <summary>
        /// Trimmed console lines, filled by the reader thread and drained by the frame loop, one
        /// line per frame.
        /// </summary>
        static readonly ConcurrentQueue<string> _lines = new ConcurrentQueue<string>();
        /// <summary>
        /// Set once by the reader thread when input ends; volatile so the loop thread sees the
        /// write without a lock.
        /// </summary>
        static volatile bool _inputEnded;

        static void Main()
        {
            // An existing data folder setting is kept; only an unset or empty one is pointed at a
            // folder under the temp path.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")))
                Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "MatchFruitHost"));
            using (GameServer.GameServerStandIn server = new GameServer.GameServerStandIn(0))
            {
                server.Start();
                // Built from server.Port only after Start, as the web base address in the
                // environment.
                Environment.SetEnvironmentVariable("UNITY_WWW_BASE", "http://127.0.0.1:" + server.Port);
                Console.WriteLine("Host: data folder " + Application.persistentDataPath + ", game server on port " + server.Port);
                Console.WriteLine("Host: type escape, click <object path> or quit");

                PlayerLoop.RegisterScene("main", Scenes.BuildMain);
                PlayerLoop.RegisterScene("game", Scenes.BuildGame);
                // A background thread, so a ReadLine still blocked on the console does not keep
                // the process alive after Main ends.
                new Thread(ReadLines) { IsBackground = true }.Start();
                Scenes.BuildLoading();
                Run();
            }
        }

        static void ReadLines()
        {
            string line;
            while ((line = Console.ReadLine()) != null) _lines.Enqueue(line.Trim());
            _inputEnded = true;
        }

        /// <summary>Steps frames at about 60 a second, one typed line per frame, until the game quits; 2 s after the input ends it quits.</summary>
        static void Run()
        {
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0, endedAt = -1;
            while (!Application.HasQuit)
            {
                string line;
                if (_lines.TryDequeue(out line)) Command(line);
                // endedAt stays -1 until input has ended and every queued line has been taken, so
                // typed commands still run first. Example: the input ends and the queue empties at
                // 10.0 s, so the first frame after 12.0 s calls Quit.
                if (_inputEnded && _lines.IsEmpty && endedAt < 0) endedAt = clock.Elapsed.TotalSeconds;
                if (endedAt >= 0 && clock.Elapsed.TotalSeconds - endedAt > 2 && !Application.HasQuit) Application.Quit();
                double now = clock.Elapsed.TotalSeconds;
                // The delta is the time since the previous step; the first frame gets the time
                // since the clock started.
                PlayerLoop.Step((float)(now - last));
                last = now;
                // Each frame sleeps 16 ms on top of its own work, so the rate is about 60 a second
                // or lower.
                Thread.Sleep(16);
            }
            Console.WriteLine("Host: the game quit");
        }

        static void Command(string line)
        {
            if (line == "escape") { Console.WriteLine("Host: back key"); Input.PressKey(KeyCode.Escape); }
            else if (line == "quit") Application.Quit();
            else if (line.StartsWith("click ")) Click(line.Substring(6).Trim());
            else if (line.Length > 0) Console.WriteLine("Host: unknown command '" + line + "'");
        }

        /// <summary>Taps the button on an object whose path from its root ends with the given path.</summary>
        static void Click(string path)
        {
            // The first matching button in the order FindObjectsOfType returns wins. The leading
            // slash makes the match cover whole names: "Play" matches "/CanvasMenu/Play" but not
            // "/CanvasMenu/Replay".
            foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
            {
                if (!("/" + PathOf(button.transform)).EndsWith("/" + path)) continue;
                // A disabled or non-interactable first match ends the search; later matches are
                // not tried.
                if (!button.enabled || !button.interactable) { Console.WriteLine("Host: " + path + " can't be tapped now"); return; }
                Console.WriteLine("Host: tap " + PathOf(button.transform));
                button.onClick.Invoke();
                return;
            }
            Console.WriteLine("Host: no button at " + path);
        }

        static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }
    }
}
