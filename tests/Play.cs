using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

namespace Zoo.Tests
{
    /// <summary>
    /// Runs the program through the start command's own runner, each run from a fresh start: the
    /// game and the engine stand-in are loaded anew (their statics fresh), with its own PlayerPrefs
    /// file and a fixed seed.
    /// </summary>
    public sealed class Play
    {
        public string Output;
        public string Errors;
        public string PrefsFile;
        public string[] Lines { get { return Output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToArray(); } }

        sealed class Fresh : AssemblyLoadContext
        {
            readonly string m_dir = Path.GetDirectoryName(typeof(Play).Assembly.Location);
            public Fresh() : base(isCollectible: true) { }
            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(m_dir, name.Name + ".dll");
                return name.Name.StartsWith("Zoo.") || name.Name == "Zoo" ? LoadFromAssemblyPath(path) : null;
            }
        }

        /// <summary>Types a command script; prefs null starts from an empty PlayerPrefs file.
        /// before runs first, given the game's assembly (a test's own call to the store).</summary>
        public static Play Run(string commands, string prefs = null, int seed = 1, Action<Assembly> before = null)
        {
            prefs ??= Path.Combine(Path.GetTempPath(), "zoo-" + Guid.NewGuid().ToString("N") + ".txt");
            Fresh context = new Fresh();
            Assembly host = context.LoadFromAssemblyName(new AssemblyName("Zoo.Host"));
            before?.Invoke(context.LoadFromAssemblyName(new AssemblyName("Zoo")));
            object runner = Activator.CreateInstance(host.GetType("ZooHost.Runner"), new object[] { new[] { "--prefs", prefs, "--seed", seed.ToString() } });
            StringWriter output = new StringWriter(), errors = new StringWriter();
            runner.GetType().GetMethod("Run").Invoke(runner, new object[] { new StringReader(commands), output, errors });
            context.Unload();
            return new Play { Output = output.ToString(), Errors = errors.ToString(), PrefsFile = prefs };
        }

        /// <summary>The commands that take a fresh start with that seed to game n as a player goes:
        /// the menu, the map, the animal's section, Buy_n and Popup_Buy unless it is the animal given
        /// free, then Play_n.</summary>
        public static string ToGame(int n, int seed = 1)
        {
            int section = n <= 3 ? 4 : n <= 6 ? 3 : n == 8 || n == 9 || n == 10 ? 2 : 1;
            bool free = Run("wait 0.1\n", seed: seed).Lines.Contains("prefs animal_" + (n - 1) + " = y999999");
            return "wait 4\ntap Play\nwait 6\ntap Section_" + section + "\nwait 4\n"
                + (free ? "" : "tap Buy_" + n + "\nwait 1.5\ntap Popup_Buy\nwait 7\n") + "tap Play_" + n + "\n";
        }

        /// <summary>The saved PlayerPrefs, as the file holds them.</summary>
        public Dictionary<string, string> Prefs()
        {
            return File.ReadAllLines(PrefsFile).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]);
        }

        /// <summary>The status lines printed after each command, in order.</summary>
        public string[] Status { get { return Lines.Where(l => l.StartsWith("t=")).ToArray(); } }

        public int IndexOf(string line, int from = 0)
        {
            string[] lines = Lines;
            for (int i = from; i < lines.Length; i++) if (lines[i] == line) return i;
            return -1;
        }
    }
}
