/*
 * Close-up view that also runs a magnifier mode. The item event "UseMagnifier01" locks normal
 * input, hides the cursor and sets m_use_magnifier. While that flag is set, Update clamps the
 * cursor and watches for B to leave the mode, and Draw overlays a stencil-masked, enlarged image
 * around the cursor. Reset also leaves the mode. A separate zoom hotspot only shows a hint text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using SGSCore;
using System;
namespace Game.World.Views.Floor3
{
    class Room2_2_1 : View
    {
        /// <summary>
        /// Drawn only into the stencil buffer, to define where the enlarged image may appear.
        /// </summary>
        private Texture2D m_mask;
        private Texture2D m_zoom;
        private Texture2D m_mag;
        private Vector2 m_mag_pos = Vector2.Zero;
        private Vector2 m_zoom_pos = Vector2.Zero;
        private bool m_use_magnifier;
        public Room2_2_1(Game game, Area room) : base(game, room)
        {
            m_name = "Room2_2_1";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room2/room2_death_zoom"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;


            m_mask = m_room.m_CL.LoadTexture(m_room.m_content_path + "Room2/magnifier_blackdot");
            m_zoom = m_room.m_CL.LoadTexture(m_room.m_content_path + "Room2/room2_death_zoom_big");
            m_mag = m_room.m_CL.LoadTexture(m_room.m_content_path + "Room2/room2_magnifier");

        }

        public override void Clear()
        {
            m_mask = null;
            m_zoom = null;
            m_mag = null;
            base.Clear();
        }

        public override void Reset()
        {
            base.Reset();
            m_use_magnifier = false;
        }
        public override void Setup()
        {

            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
           
            // Covers x 300 to 980 over the full view height, and raises its own event instead of
            // switching view.
            CursorTrigger zoom = new CursorTrigger(m_game, new Rectangle(300, 0, 680, Game.VIEW_RECT.Height), "Room2_2_1.onZoom", Trigger.TRIGGER_TYPE.ZOOM);
            zoom.m_activate_own = true;
            m_triggers.Add(zoom);
            
        }

        public override bool HandleUseEvent(string s_event)
        {
            switch(s_event)
            {
                case "UseMagnifier01":
                    // Disables inventory and normal input and hides the cursor while keeping it
                    // moving at a forced speed of 3, then centers it. Returning true means the
                    // base handler is not called for this event.
                    m_game.m_inventory_enabled = false;
                    m_game.m_input_enabled = false;
                    m_game.m_cursor.m_visible = false;
                    m_game.m_cursor.m_force_speed = true;
                    m_game.m_cursor.m_custom_speed = 3.0f;
                    m_use_magnifier = true;
                    m_game.m_cursor.m_pos.X = Game.VIEW_RECT.Width/2;
                    m_game.m_cursor.m_pos.Y = Game.VIEW_RECT.Height / 2;
                    m_game.m_hud.m_state =  HUD.HUD_STATE.CANCEL;
                    m_game.m_hud.FadeIn();
                    return true;
            }
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch(s_event)
            {
                case "Room2_2_1.onZoom":
                    
                        m_game.m_hud.ShowText("The reaper is pointing to the east.");
                    
                    break;

            }
            base.HandleEvent(s_event);
        }

        private void UpdateMagnifier(TimeSpan elapsed)
        {
            KeyboardState keyboard = Keyboard.GetState();

            // m_b_pressed is shared through Game and works as an edge flag. The mode is left only
            // on the frame B goes down, and the flag clears when neither the pad B nor the
            // keyboard B is held, so holding the button does not retrigger.
            if (GamePad.GetState(Game.PLAYER_INDEX).Buttons.B == ButtonState.Pressed ||
                keyboard.IsKeyDown(Keys.B))
            {
                if (!m_game.m_b_pressed)
                {
                    m_game.m_b_pressed = true;
                    m_game.m_inventory_enabled = true;
                    m_game.m_input_enabled = true;
                    m_game.m_cursor.m_visible = true;
                    m_game.m_cursor.m_force_speed = false;
                    m_use_magnifier = false;
                    m_game.m_hud.m_state = HUD.HUD_STATE.BACK;
                    m_game.m_hud.FadeIn();
                }
            }
            else
            {
                m_game.m_b_pressed = false;
            }

            // Keeps the lens inside x 390 to 890 and y 80 to 640, which bounds the origin computed
            // in DrawMagnifier. This clamp also runs on the frame the mode is left.
            if (m_game.m_cursor.m_pos.X < 390)
            {
                m_game.m_cursor.m_pos.X = 390;
            }
            if (m_game.m_cursor.m_pos.X > 890)
            {
                m_game.m_cursor.m_pos.X = 890;
            }

            if (m_game.m_cursor.m_pos.Y < 80)
            {
                m_game.m_cursor.m_pos.Y = 80;
            }
            if (m_game.m_cursor.m_pos.Y > 640)
            {
                m_game.m_cursor.m_pos.Y = 640;
            }
        }
        
        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);

            if (m_use_magnifier)
            {
                UpdateMagnifier(elapsed);
            }
        }
        
        private void DrawMagnifier(SpriteBatch SB)
        {

            // Pass 1 turns colour writes off, so the mask drawn at the cursor (origin 125,125,
            // half scale) changes no visible pixels. It sets stencil 1 for the pixels it covers
            // that pass the alpha test.
            SB.Begin(SpriteBlendMode.AlphaBlend);
                SB.GraphicsDevice.RenderState.AlphaTestEnable = true;
                SB.GraphicsDevice.RenderState.ReferenceAlpha = 0;

                SB.GraphicsDevice.RenderState.ColorWriteChannels = ColorWriteChannels.None;
                SB.GraphicsDevice.RenderState.StencilEnable = true;
                SB.GraphicsDevice.RenderState.StencilFunction = CompareFunction.Always;
                SB.GraphicsDevice.RenderState.StencilPass = StencilOperation.Replace;
                SB.GraphicsDevice.RenderState.ReferenceStencil = 1;
                SB.Draw(m_mask, m_game.m_cursor.m_pos, null, Color.White, 0, new Vector2(125, 125), 0.5f, SpriteEffects.None, 0);
            SB.End();

            SB.GraphicsDevice.RenderState.ColorWriteChannels = ColorWriteChannels.All;
            SB.GraphicsDevice.RenderState.StencilEnable = true;
            // Pass 2 turns colour writes back on, and only pixels whose stencil equals 1 are
            // drawn, so the enlarged image appears just inside the mask shape.
            SB.GraphicsDevice.RenderState.StencilFunction = CompareFunction.Equal;
            SB.GraphicsDevice.RenderState.StencilPass = StencilOperation.Keep;
            SB.GraphicsDevice.RenderState.ReferenceStencil = 1;
            // The origin into the enlarged image follows the cursor. At the clamp minimum (390,
            // 80) it is ((390-336)*1.45, (80-30)*1.48) = (78.3, 74); at the maximum (890, 640) it
            // is (803.3, 902.8). That texture point lands at screen (342, 40), drawn at scale 2.
            Vector2 translate = m_game.m_cursor.m_pos;
            translate.X -= 336;
            translate.Y -= 30;
            translate.X *= 1.45f;
            translate.Y *= 1.48f;

            SB.Begin(SpriteBlendMode.AlphaBlend);
            SB.Draw(m_zoom, new Vector2(342, 40), null, Color.White, 0, translate, 2, SpriteEffects.None, 0);
            SB.End();

            SB.GraphicsDevice.RenderState.ColorWriteChannels = ColorWriteChannels.All;
            // Pass 3 turns the stencil off and draws the magnifier frame over everything, with its
            // origin (33, 33) on the cursor at scale 2.
            SB.GraphicsDevice.RenderState.StencilEnable = false;
            SB.Begin(SpriteBlendMode.AlphaBlend);
            SB.Draw(m_mag, m_game.m_cursor.m_pos, null, Color.White, 0, new Vector2(33, 33), 2, SpriteEffects.None, 0);
            SB.End();

        }

        public override void Draw(SpriteBatch SB)
        {
            // The base scene is drawn first so the magnifier passes overlay it.
            base.Draw(SB);
            if (m_use_magnifier)
            {
                DrawMagnifier(SB);
            }
        }
    }
}
