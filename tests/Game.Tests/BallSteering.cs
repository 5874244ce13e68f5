using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;

namespace GameTests
{
    /// <summary>
    /// The input of a run that plays the ball-and-pad game of SGS_Office_1_1: the script's lines,
    /// except while the game is being played, when each command moves the pad from where the
    /// ball and pad are on the screen (the view's own positions). It aims the ball at the blocks
    /// until no more than m_miss_at are left, then keeps the pad away; after the first game it
    /// only aims.
    /// </summary>
    class BallSteering : TextReader
    {
        public Game.Game m_game;
        public int m_miss_at;
        public string m_left = "Left", m_right = "Right";

        StringReader m_script;
        Vector2 m_last;
        bool m_playing;
        int m_frames;

        public BallSteering(string script)
        {
            m_script = new StringReader(script);
        }

        // As GameRunner.Play, with this reader on standard input.
        public static List<string> Play(string script, int miss_at, bool stick)
        {
            BallSteering input = new BallSteering(script);
            input.m_miss_at = miss_at;
            if (stick)
            {
                input.m_left = "Pad.LeftThumbstickLeft";
                input.m_right = "Pad.LeftThumbstickRight";
            }
            return GameRunner.Play(input, game => input.m_game = game, null);
        }

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public override string ReadLine()
        {
            object view = m_game.m_world.m_current_area == null ? null : m_game.m_world.m_current_area.m_current_view;
            if (view == null || view.GetType().Name != "SGS_Office_1_1" || Field(view, "m_game_state").ToString() != "PLAYING")
            {
                if (m_playing)
                    m_miss_at = -1;
                m_playing = false;
                return m_script.ReadLine();
            }
            // A game that goes on this long ends the run instead.
            if (++m_frames > 60000)
                return null;
            m_playing = true;
            List<Rectangle> blocks = (List<Rectangle>)Field(view, "m_blocks");
            Vector2 pos = (Vector2)Field(view, "m_ball_pos");
            Rectangle pad = (Rectangle)Field(view, "m_pad");
            Vector2 move = pos - m_last;
            m_last = pos;
            float target = (move.Y > 0 ? Landing(pos.X, pos.Y, move) : pos.X) + 4;
            if (blocks.Count <= m_miss_at)
                target += target < 640 ? 200 : -200;
            else if (move.Y > 0)
                target -= Aim(target, move, blocks);
            float gap = target - pad.Center.X;
            if (Math.Abs(gap) < 6)
                return "wait 1";
            return (gap < 0 ? m_left : m_right) + " " + Math.Min(3, (int)Math.Abs(gap) / 10 + 1);
        }

        // Where the ball's left edge is when it comes down onto the pad, off the side walls.
        static float Landing(float x, float y, Vector2 move)
        {
            x += move.X / move.Y * (532 - y);
            float span = 1002 - 270;
            float t = ((x - 270) % (2 * span) + 2 * span) % (2 * span);
            return 270 + (t > span ? 2 * span - t : t);
        }

        // The offset of the ball from the pad centre that sends it towards the nearest block at
        // the bottom of its column, as the pad's tilted normal reflects it.
        static float Aim(float x, Vector2 move, List<Rectangle> blocks)
        {
            Vector2 d = Vector2.Normalize(move);
            float best = 0, miss = float.MaxValue;
            for (float o = -40; o <= 40; o += 2)
            {
                Vector2 n = Vector2.Normalize(new Vector2(o / 400, -1));
                Vector2 r = Vector2.Reflect(d, n);
                r.X = MathHelper.Clamp(r.X, -0.6f, 0.6f);
                foreach (Rectangle b in blocks)
                {
                    bool lowest = !blocks.Exists(c => c.X == b.X && c.Y > b.Y);
                    float dist = Math.Abs(x + r.X / -r.Y * (540 - b.Bottom) - b.Center.X);
                    if (lowest && dist < miss)
                    {
                        miss = dist;
                        best = o;
                    }
                }
            }
            if (x - best < 320 || x - best > 960)
                return 0;
            return best;
        }
    }
}
