using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    /// <summary>
    /// Starts the game as Program.Main does, with a script on standard input and a fresh storage
    /// folder, and returns the screen lines it printed.
    /// </summary>
    public static class GameRunner
    {
        // The intro runs about 7700 frames in trial mode.
        public const string WAIT_INTRO = "wait 8000\n";
        // NEW GAME, then A takes the tutorial's first text away.
        public const string NEW_GAME = WAIT_INTRO + "A\nwait 3\nA\n";
        // CONTINUE is the second entry of the menu once a game is saved.
        public const string CONTINUE = WAIT_INTRO + "Down\nA\nwait 3\n";
        // From Room1_1 to Room1_2, the cursor onto the note, A, and A on the ask.
        public const string TAKE_NOTE = "Right\nwait 60\nPad.LeftThumbstickLeft 7\nPad.LeftThumbstickDown 8\nA\nwait 3\nA\nwait 60\n";

        public static string NewStorage()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XNA_STORAGE_ROOT", dir);
            return Path.Combine(dir, "Game");
        }

        /// <summary>
        /// Writes a saved game by hand, as the README documents: flags, owned items, area, view.
        /// </summary>
        public static void WriteSave(string storage, string area, string view, string[] items, params string[] states)
        {
            string xml = "<GameData><m_states>";
            for (int i = 0; i < states.Length; i += 2)
                xml += "<GameState><m_id>" + states[i] + "</m_id><m_state>" + states[i + 1] + "</m_state></GameState>";
            xml += "</m_states><m_items>";
            foreach (string item in items)
                xml += "<string>" + item + "</string>";
            xml += "</m_items><m_area>" + area + "</m_area><m_view>" + view + "</m_view></GameData>";
            Directory.CreateDirectory(storage);
            File.WriteAllText(Path.Combine(storage, "savegame.xml"), xml);
        }

        public static List<string> Play(string script)
        {
            return Play(new StringReader(script), null, null);
        }

        /// <summary>
        /// As Play, with the given input; "started" sees the game before it runs and "ran" after,
        /// before it is disposed.
        /// </summary>
        public static List<string> Play(TextReader script, Action<Game.Game> started, Action<Game.Game> ran)
        {
            TextReader input = Console.In;
            TextWriter output = Console.Out;
            StringWriter screen = new StringWriter();
            Console.SetIn(script);
            Console.SetOut(screen);
            try
            {
                using (Game.Game game = new Game.Game())
                {
                    if (started != null)
                        started(game);
                    game.Run();
                    if (ran != null)
                        ran(game);
                    game.Dispose();
                }
            }
            finally
            {
                Console.SetIn(input);
                Console.SetOut(output);
            }
            return new List<string>(screen.ToString().Split('\n'));
        }

        // The saved game the game wrote into the storage folder.
        public static Game.GameData.GameData ReadSave(string storage)
        {
            using (FileStream stream = File.OpenRead(Path.Combine(storage, "savegame.xml")))
                return (Game.GameData.GameData)new XmlSerializer(typeof(Game.GameData.GameData)).Deserialize(stream);
        }

        // The frame number of the first line at or after the frame that holds the text, or -1.
        public static int FrameOf(List<string> lines, string text, int after = 0)
        {
            foreach (string line in lines)
                if (line.Contains(text) && line.StartsWith("[frame "))
                {
                    int frame = int.Parse(line.Substring(7, line.IndexOf(']') - 7));
                    if (frame >= after)
                        return frame;
                }
            return -1;
        }
    }
}
