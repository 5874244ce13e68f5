/*
 * Each item draws the part of a full-view texture that lies inside its rectangle, at that same
 * place, so the item art sits at its position in the scene. Update runs the fade only in the
 * FADING state and switches the item to REMOVED once the animation stops. Draw shows the plain
 * picture in SCENE, the fading animation in FADING and nothing in REMOVED.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;

namespace Game.World
{
    /// <summary>
    /// An object drawn over a view's scene: the part of a full-view picture inside m_area, drawn
    /// in the same place. It can be removed at once or faded away.
    /// </summary>
    public class ViewItem
    {
        public enum VIEWITEM_STATE
        {
            SCENE,
            FADING,
            REMOVED,
        };

        public VIEWITEM_STATE m_state = VIEWITEM_STATE.SCENE;
        public string m_id;

        Texture2D m_texture;
        Rectangle m_area;
        AlphaAnimation m_fade;

        public ViewItem(string id, Game game, SGSContentLoader CL, string texture, Rectangle area)
        {
            m_id = id;
            m_texture = CL.LoadTexture(texture);
            m_area = area;
            m_fade = new AlphaAnimation(game, 25, false, m_texture);
        }

        public void Remove()
        {
            m_state = VIEWITEM_STATE.REMOVED;
        }

        public void FadeOutRemove()
        {
            m_state = VIEWITEM_STATE.FADING;
            m_fade.Play();
        }

        public void Update(TimeSpan elapsed)
        {
            if (m_state != VIEWITEM_STATE.FADING)
                return;
            m_fade.Update(elapsed);
            if (m_fade.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                m_state = VIEWITEM_STATE.REMOVED;
        }

        public void Draw(SpriteBatch SB)
        {
            if (m_state == VIEWITEM_STATE.FADING)
                m_fade.Draw(SB, m_area, m_area, Color.White);
            // FADING returns here as well, so the still picture is not drawn under its own fade.
            if (m_state != VIEWITEM_STATE.SCENE)
                return;
            SB.Begin(SpriteBlendMode.AlphaBlend);
            SB.Draw(m_texture, m_area, m_area, Color.White);
            SB.End();
        }
    }
}
