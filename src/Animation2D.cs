/*
 * Keeps a frame index that follows elapsed time. Play resets the clock to the start frame, and
 * Update turns the accumulated seconds into a step at m_fps. The step maps onto a frame going
 * forward, backward, or out and back for ping-pong, until the run ends and the state becomes
 * STOPPED. Every Draw overload fetches its picture through GetFrame, which subclasses may override
 * to pick a region per frame. Nothing is drawn once the animation has stopped or has no texture.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    /// <summary>
    /// Frame-counting animation of the support library: it plays from the first frame to
    /// m_end_frame (or backwards when m_reverse is set) at m_fps and then reads STOPPED.
    /// </summary>
    public class Animation2D
    {
        public enum ANIM_STATE
        {
            ANIM_STATE_STOPPED,
            ANIM_STATE_PLAYING,
            ANIM_STATE_PAUSED,
        };

        // Flags: 5 = NO_REPEAT_HOLD | REPEAT, 7 = NO_REPEAT_HOLD | NO_REPEAT | REPEAT.
        public enum ANIM_TYPE
        {
            NONE = 0,
            REPEAT = 1,
            NO_REPEAT = 2,
            NO_REPEAT_HOLD = 4,
            PING_PONG = 8,
        };

        public ANIM_STATE m_state = ANIM_STATE.ANIM_STATE_STOPPED;
        public bool m_reverse;
        public string m_path;
        public uint m_end_frame;
        // Whoever shows the animation may point it at another picture.
        public Texture2D m_texture;

        protected Game m_game;
        protected int m_current_frame;
        protected uint m_num_frames;
        protected uint m_type;
        protected float m_fps = 30.0f;
        protected float m_time;

        public Animation2D(Game game, string path, uint frames, bool reverse)
        {
            m_game = game;
            m_path = path;
            m_num_frames = frames;
            m_end_frame = frames;
            m_reverse = reverse;
        }

        public void SetFPS(float fps)
        {
            m_fps = fps;
        }

        public void SetFrame(uint frame)
        {
            // Frames past m_end_frame are clamped to it.
            m_current_frame = (int)Math.Min(frame, m_end_frame);
            // The clock is set to match the frame so the next Update carries on from it: reversed,
            // with m_end_frame 10, frame 3 and 30 fps, time becomes 7 / 30 s, step 7 and frame 10
            // - 7 = 3.
            m_time = (m_reverse ? m_end_frame - m_current_frame : m_current_frame) / m_fps;
        }

        public virtual void Play()
        {
            m_time = 0;
            m_current_frame = m_reverse ? (int)m_end_frame : 0;
            m_state = ANIM_STATE.ANIM_STATE_PLAYING;
        }

        public virtual void Update(TimeSpan elapsed)
        {
            if (m_state != ANIM_STATE.ANIM_STATE_PLAYING)
                return;

            m_time += (float)elapsed.TotalSeconds;
            // Whole frames elapsed, rounded down: at 30 fps, 0.35 s gives step 10.
            int step = (int)(m_time * m_fps);
            int last = (int)m_end_frame;
            // A ping-pong run goes to the end and back once before it stops.
            int length = (m_type & (uint)ANIM_TYPE.PING_PONG) != 0 ? 2 * last : last;
            // The end frame stays up for a full frame period before stopping; with m_end_frame 10
            // at 30 fps, step 11 is first reached near 0.367 s.
            if (step > length)
            {
                // The resting frame is where the run finishes: a forward run rests on last, a
                // forward ping-pong back on 0, and a reversed run the other way round.
                m_current_frame = (m_reverse ^ (length != last)) ? 0 : last;
                m_state = ANIM_STATE.ANIM_STATE_STOPPED;
                return;
            }
            // On the return leg of a ping-pong the step is mirrored: with last 10, step 13 becomes
            // frame 7.
            if (step > last)
                step = 2 * last - step;
            m_current_frame = m_reverse ? last - step : step;
        }

        protected virtual Texture2D GetFrame(out Rectangle? source)
        {
            source = null;
            return m_texture;
        }

        public virtual void Draw(SpriteBatch SB)
        {
            Draw(SB, Color.White);
        }

        public void Draw(SpriteBatch SB, Color color)
        {
            // Passing an empty source rectangle makes the frame chosen by GetFrame fill the whole
            // view.
            Draw(SB, Game.VIEW_RECT, Rectangle.Empty, color);
        }

        public virtual void Draw(SpriteBatch SB, Vector2 pos)
        {
            Rectangle? source;
            Texture2D texture = GetFrame(out source);
            if (m_state == ANIM_STATE.ANIM_STATE_STOPPED || texture == null)
                return;
            // Each call opens and closes its own sprite batch, so it cannot run inside another
            // Begin/End pair on the same batch.
            SB.Begin(SpriteBlendMode.AlphaBlend);
            SB.Draw(texture, pos, source, Color.White);
            SB.End();
        }

        // An empty source rectangle draws the whole frame.
        public virtual void Draw(SpriteBatch SB, Rectangle dest_rect, Rectangle source_rect, Color color)
        {
            Rectangle? source;
            Texture2D texture = GetFrame(out source);
            if (m_state == ANIM_STATE.ANIM_STATE_STOPPED || texture == null)
                return;
            SB.Begin(SpriteBlendMode.AlphaBlend);
            SB.Draw(texture, dest_rect, source_rect == Rectangle.Empty ? source : source_rect, color);
            SB.End();
        }

        /// <summary>
        /// Drops the references only; textures belong to whoever loaded them.
        /// </summary>
        public virtual void Clear()
        {
            // With the state STOPPED, every Draw returns early until Play runs again.
            m_state = ANIM_STATE.ANIM_STATE_STOPPED;
            m_texture = null;
            m_game = null;
        }
    }
}
