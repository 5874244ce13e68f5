using System;
using System.Collections.Generic;
using System.IO;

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

        public static string NewStorage()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XNA_STORAGE_ROOT", dir);
            return Path.Combine(dir, "Game");
        }

        public static List<string> Play(string script)
        {
            TextReader input = Console.In;
            TextWriter output = Console.Out;
            StringWriter screen = new StringWriter();
            Console.SetIn(new StringReader(script));
            Console.SetOut(screen);
            try
            {
                using (Game.Game game = new Game.Game())
                {
                    game.Run();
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

        // The frame number of the first line that holds the text, or -1.
        public static int FrameOf(List<string> lines, string text)
        {
            foreach (string line in lines)
                if (line.Contains(text) && line.StartsWith("[frame "))
                    return int.Parse(line.Substring(7, line.IndexOf(']') - 7));
            return -1;
        }
    }
}
