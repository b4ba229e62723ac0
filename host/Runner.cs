/*
 * Drives the game from a line-based script. It reads --prefs and --seed, fixes the screen at 1920
 * by 1080, loads the prefs, seeds the random generator and builds the scene inside Engine's load
 * bracket. Each input line is then one command, either whole frames of waiting or a synthetic
 * touch, followed by a status line or an error line. A quit command, the end of input or the
 * engine's quit flag ends the loop, and the pause and quit messages are then broadcast.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace ZooHost
{
    /// <summary>
    /// Does what the engine's player does: builds the scene's objects, runs the frames at a fixed
    /// 1/60 s, and turns typed commands into touches (../shared/host.md).
    /// </summary>
    public class Runner
    {
        public const float FrameTime = 1f / 60f;
        readonly string m_prefs = "playerprefs.txt";
        /// <summary>
        /// Environment.TickCount is used unless --seed is given, so by default random draws differ
        /// from run to run.
        /// </summary>
        readonly int m_seed = Environment.TickCount;
        TextWriter m_out;

        public Runner(string[] args)
        {
            // A flag is read only when a value follows it, so a trailing --seed on its own is
            // ignored. A value that int.Parse cannot read throws out of the constructor.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--prefs") m_prefs = args[++i];
                else if (args[i] == "--seed") m_seed = int.Parse(args[++i], CultureInfo.InvariantCulture);
            }
        }

        public int Run(TextReader input, TextWriter output, TextWriter errors)
        {
            m_out = output;
            Engine.Output = line => m_out.WriteLine(line);
            Engine.Errors = line => errors.WriteLine(line);
            // Set before BuildAll, because Layout.HalfWidth and the anchors placed from it read
            // these values.
            Screen.width = 1920;
            Screen.height = 1080;
            PlayerPrefs.Load(m_prefs);
            UnityEngine.Random.InitState(m_seed);

            Engine.BeginLoad();
            Layout.BuildAll();
            Engine.EndLoad();

            string line;
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                if (line == "quit") break;
                // The Trim and the empty check guarantee at least one word, so w[0] exists in
                // Command. RemoveEmptyEntries lets words be separated by several spaces.
                string error = Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                if (error != null) { m_out.WriteLine("error: " + error); continue; }
                m_out.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:0.00} screen={1} coins={2}",
                    Time.time, Scene_Manager.insta.m_new_Scene == null ? "none" : Scene_Manager.insta.m_new_Scene.name, Global.g_Player_Money));
            }
            Engine.Broadcast("OnApplicationPause", true);
            Engine.Broadcast("OnApplicationQuit");
            m_out.Flush();
            return 0;
        }

        static bool Number(string s, out float f)
        {
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
        }

        /// <summary>Runs one command; returns an error text, or null.</summary>
        string Command(string[] w)
        {
            // The wait is rounded to whole frames: 0.5 runs 30 frames, 0.01 runs 1 (0.6 rounded),
            // and 0.005 runs none. A negative or unreadable number falls through to the error.
            if (w[0] == "wait" && w.Length == 2 && Number(w[1], out float s) && s >= 0)
            {
                Frames(Mathf.RoundToInt(s / FrameTime));
                return null;
            }
            if (w[0] == "tap" && w.Length == 3 && Number(w[1], out float x) && Number(w[2], out float y))
            {
                Touch(new Vector2(x, y), new Vector2(x, y));
                return null;
            }
            if (w[0] == "tap" && w.Length == 2)
            {
                Transform target = OnScreen(w[1]);
                if (target == null) return "no active object named " + w[1] + " on the screen";
                Vector3 p = Camera.main.WorldToScreenPoint(target.position);
                Touch(p, p);
                return null;
            }
            if (w[0] == "swipe" && w.Length == 5 && Number(w[1], out float x1) && Number(w[2], out float y1) && Number(w[3], out float x2) && Number(w[4], out float y2))
            {
                Touch(new Vector2(x1, y1), new Vector2(x2, y2));
                return null;
            }
            return "not a command: " + string.Join(" ", w);
        }

        /// <summary>The active object of that name whose point is on the screen.</summary>
        static Transform OnScreen(string name)
        {
            // FindObjectsOfTypeAll also returns inactive objects, hence the activeInHierarchy
            // test. If several on-screen objects share the name, the first one returned wins, and
            // points on the screen edges count as on screen.
            foreach (Transform t in Resources.FindObjectsOfTypeAll<Transform>())
            {
                if (t.name != name || !t.gameObject.activeInHierarchy) continue;
                Vector3 p = Camera.main.WorldToScreenPoint(t.position);
                if (p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return t;
            }
            return null;
        }

        void Frames(int count)
        {
            for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Step(FrameTime);
        }

        /// <summary>A touch that begins at one point and ends at the other, a frame later for a
        /// tap, moving over five frames for a swipe.</summary>
        void Touch(Vector2 from, Vector2 to)
        {
            // A tap (from equal to to) takes two steps, Began at from and Ended at to. A swipe
            // takes seven: Began, five Moved steps at 1/6 to 5/6 of the way, then Ended at to.
            int moves = (to - from).magnitude > 0 ? 5 : 0;
            Vector2 last = from;
            for (int i = 0; i <= moves + 1 && !Engine.QuitRequested; i++)
            {
                Vector2 at = i == 0 ? from : Vector2.Lerp(from, to, (float)i / (moves + 1));
                TouchPhase phase = i == 0 ? TouchPhase.Began : i == moves + 1 ? TouchPhase.Ended : TouchPhase.Moved;
                Input.touches = new[] { new UnityEngine.Touch { position = at, rawPosition = from, deltaPosition = at - last, deltaTime = FrameTime, tapCount = 1, phase = phase } };
                last = at;
                Engine.Step(FrameTime);
            }
            // Cleared so that no touch carries over into the frames that a later wait runs.
            Input.touches = new UnityEngine.Touch[0];
        }
    }
}
