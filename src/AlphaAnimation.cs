/*
 * Fades one texture by setting its alpha from the base animation's frame counter. Play resets the
 * alpha, and each Update works it out again from the current frame. The Draw overloads render the
 * texture only while the animation is playing. The caller supplies the texture and the base gets
 * an empty name, so nothing is loaded here.
 */
using System;
using SGSCore;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    public class AlphaAnimation : Animation2D
    {
        Color m_color; // color for our alpha

        public AlphaAnimation(Game game, uint frames, bool reverse, Texture2D texture)
            : base(game, "", frames, reverse)
        {
            // White leaves the texture's own colours unchanged, so only the alpha channel changes
            // later.
            m_color = Color.White;

            m_texture = texture;
        }

        public override void Play()
        {
            base.Play();

            // only reverse alpha
            if (m_reverse)
                m_color.A = 0;
            else
                m_color.A = 255;
        }

        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);

            // get our alpha value 255 = OPAQUE , 0 = TRANSPARENT
            float percent = m_current_frame / (float)m_num_frames;
            // Alpha falls in a straight line as frames advance: with 25 frames, frame 5 gives 5/25
            // = 0.2, and 0.2 * 255 = 51, so alpha is 204.
            m_color.A = (byte)(255 - (int)(percent * 255));
        }

        public override void Draw(SpriteBatch SB)
        {
            // only draw if playing
            if (m_state != ANIM_STATE.ANIM_STATE_PLAYING)
                return;

            if (m_texture != null)
            {
                // Each Draw opens and closes its own batch, so call it only while no Begin/End
                // pair is already open on SB.
                SB.Begin(SpriteBlendMode.AlphaBlend);
                // This overload stretches the texture over the whole view rectangle.
                SB.Draw(m_texture, Game.VIEW_RECT, m_color);
                SB.End();
            }
        }

        public override void Draw(SpriteBatch SB, Microsoft.Xna.Framework.Vector2 pos)
        {
            // only draw if playing
            if (m_state != ANIM_STATE.ANIM_STATE_PLAYING)
                return;

            if (m_texture != null)
            {
                SB.Begin(SpriteBlendMode.AlphaBlend);
                SB.Draw(m_texture, pos, m_color);
                SB.End();
            }
        }

        // draw, destination rect, source rect
        public override void Draw(SpriteBatch SB, Microsoft.Xna.Framework.Rectangle dest_rect,
                                  Microsoft.Xna.Framework.Rectangle source_rect, Microsoft.Xna.Framework.Graphics.Color color)
        {
            // only draw if playing
            if (m_state != ANIM_STATE.ANIM_STATE_PLAYING)
                return;

            if (m_texture != null)
            {
                SB.Begin(SpriteBlendMode.AlphaBlend);
                // The caller's RGB is kept, but its alpha is swapped for the animation's current
                // alpha.
                SB.Draw(m_texture, dest_rect, source_rect, new Microsoft.Xna.Framework.Graphics.Color(color.R, color.G, color.B, m_color.A));
                SB.End();
            }
        }
    }
}
