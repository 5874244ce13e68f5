using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// Script pieces for the Floor 3 tests: cursor moves, the solving moves of the cut photo and
    /// pen strokes from dot to dot.
    /// </summary>
    static class Floor3Script
    {
        // The cursor moves 10 px a frame with the stick fully over.
        public static string Move(int dx, int dy)
        {
            string s = "";
            if (dx != 0)
                s += (dx > 0 ? "Pad.LeftThumbstickRight " : "Pad.LeftThumbstickLeft ") + Math.Abs(dx) / 10 + "\n";
            if (dy != 0)
                s += (dy > 0 ? "Pad.LeftThumbstickDown " : "Pad.LeftThumbstickUp ") + Math.Abs(dy) / 10 + "\n";
            return s;
        }

        public static string Repeat(string line, int n)
        {
            return string.Concat(System.Linq.Enumerable.Repeat(line + "\n", n));
        }

        // The swaps that sort the cut photo from its start: capitals move the cursor a tile (B
        // cancels), 'a' picks the tile under it and a small letter swaps it that way.
        const string SOLVE = "RRDalLalLalLalLauUauUauLLUalLalUauUauUauLLDarRarRarRauUauDarRauUauLLalLalRDDalLauUauLLalLalLauLLarRarRarRauLLarRarRarRauLLDalLalLauLLalLalLauRarRauRauLLalLalRalRRalLalRal";

        public static string Arrange(string moves = SOLVE)
        {
            StringBuilder s = new StringBuilder();
            foreach (char c in moves)
            {
                int i = "LRUDBa".IndexOf(char.ToUpper(c) == 'A' ? 'a' : char.ToUpper(c));
                s.Append(new string[] { "Left", "Right", "Up", "Down", "B", "A" }[i] + "\n");
                if (char.IsLower(c) && c != 'a')
                    s.Append("wait 45\n");
            }
            return s.ToString();
        }

        // The pen moves 2 px a frame; each frame it steps toward the point of the straight line
        // it should have reached, so it stays within a pixel or two of the line.
        public static string Trace(params int[] p)
        {
            StringBuilder s = new StringBuilder();
            float x = p[0], y = p[1];
            for (int i = 2; i < p.Length; i += 2)
            {
                float x0 = x, y0 = y, dx = p[i] - x, dy = p[i + 1] - y;
                int n = (int)(Math.Max(Math.Abs(dx), Math.Abs(dy)) / 2);
                for (int k = 1; k <= n; k++)
                {
                    List<string> keys = new List<string>();
                    float tx = x0 + dx * k / n, ty = y0 + dy * k / n;
                    if (Math.Abs(tx - x) >= 1)
                    {
                        keys.Add(tx > x ? "Pad.LeftThumbstickRight" : "Pad.LeftThumbstickLeft");
                        x += tx > x ? 2 : -2;
                    }
                    if (Math.Abs(ty - y) >= 1)
                    {
                        keys.Add(ty > y ? "Pad.LeftThumbstickDown" : "Pad.LeftThumbstickUp");
                        y += ty > y ? 2 : -2;
                    }
                    s.Append(keys.Count > 0 ? string.Join("+", keys) + "\n" : "wait 1\n");
                }
            }
            return s.ToString();
        }

        // Screen or console lines that hold the texts in this order; the index of the last.
        public static int InOrder(List<string> lines, params string[] texts)
        {
            int at = 0;
            foreach (string text in texts)
            {
                at = lines.FindIndex(at, line => line.Contains(text));
                Assert.True(at >= 0, "missing in order: " + text);
            }
            return at;
        }

        // The tiles drawn in slot order, as "row_col" of the picture each one belongs in.
        public static List<string> Grid(string line)
        {
            List<string> grid = new List<string>();
            string[] items = line.Split(" | ");
            for (int i = 1; i < items.Length && grid.Count < 20; i++)
                if (items[i].EndsWith("photo_effect"))
                    grid.Add(items[i - 1].Substring(items[i - 1].LastIndexOf("_puzzle_") + 8));
            return grid;
        }
    }
}
