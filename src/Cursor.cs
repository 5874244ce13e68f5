using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SGSCore;
using Game.World;

namespace Game
{
    /// <summary>
    /// The pointer of the world, moved by the left stick; its look shows the kind of hotspot
    /// under it.
    /// </summary>
    public class Cursor
    {
        // One look per Trigger.TRIGGER_TYPE, in the same order, after IDLE.
        public enum CURSOR_STATE
        {
            IDLE,
            USE,
            USE_SMALL,
            ZOOM,
            ZOOM_SMALL,
        };

        // Pixels a frame with the stick fully over.
        public const float SPEED = 10.0f;

        public CURSOR_STATE m_state = CURSOR_STATE.IDLE;
        public Vector2 m_pos = new Vector2(Game.VIEW_RECT.Width / 2, Game.VIEW_RECT.Height / 2);
        public bool m_visible = true;
        public bool m_force_speed;
        public float m_custom_speed;

        List<Texture2D> m_textures = new List<Texture2D>();

        public Cursor(SGSContentLoader CL)
        {
            m_textures.Add(CL.LoadTexture("HUD/cursor_idle"));
            m_textures.Add(CL.LoadTexture("HUD/cursor_use"));
            m_textures.Add(CL.LoadTexture("HUD/cursor_use_small"));
            m_textures.Add(CL.LoadTexture("HUD/cursor_zoom"));
            m_textures.Add(CL.LoadTexture("HUD/cursor_zoom_small"));
        }

        /// <summary>
        /// Back to the plain look once the hotspot under the cursor is gone.
        /// </summary>
        public void onOut()
        {
            m_state = CURSOR_STATE.IDLE;
        }

        public void Hover(CursorTrigger trigger)
        {
            if (trigger == null || trigger.m_type == Trigger.TRIGGER_TYPE.UNKNOWN)
                m_state = CURSOR_STATE.IDLE;
            else
                m_state = (CURSOR_STATE)((int)trigger.m_type + 1);
        }

        public void Update(TimeSpan elapsed)
        {
            Vector2 stick = GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left;
            float speed = m_force_speed ? m_custom_speed : SPEED;
            m_pos.X = MathHelper.Clamp(m_pos.X + stick.X * speed, 0, Game.VIEW_RECT.Width - 1);
            m_pos.Y = MathHelper.Clamp(m_pos.Y - stick.Y * speed, 0, Game.VIEW_RECT.Height - 1);
        }

        public void Draw(SpriteBatch SB)
        {
            if (!m_visible)
                return;
            SB.Begin(SpriteBlendMode.AlphaBlend);
            SB.Draw(m_textures[(int)m_state], m_pos, Color.White);
            SB.End();
        }
    }
}
