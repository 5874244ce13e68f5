/*
 * A view is one still scene of an area, and its constructor registers it with that area. Each
 * frame, Update advances a running scene fade and the items, and sets the cursor's hover to the
 * enabled cursor trigger under it. When input is on and the HUD does not block, Update then fires
 * the left, right and down triggers from the D-pad or arrow keys (or the back trigger from B when
 * the navigator is off), and the hovered trigger from A. Draw paints the current scene, then the
 * items, then the fade layer. Subclasses fill in the scenes, triggers, items and animations that
 * this shared code reads.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World
{
    /// <summary>
    /// A still scene of an area: its pictures, hotspots, overlays and the triggers that lead to
    /// the neighbouring views.
    /// </summary>
    public class View
    {
        public string m_name = "";
        public bool m_enable_navigator = true;
        public HUD.HUD_STATE m_hud_state = HUD.HUD_STATE.NAVIGATOR;

        protected Game m_game;
        protected Area m_room;
        protected List<Texture2D> m_scenes = new List<Texture2D>();
        /// <summary>
        /// An index into m_scenes that starts at 0, so a view needs at least one scene before its
        /// first Draw.
        /// </summary>
        protected int m_current_scene;
        /// <summary>
        /// FadeFromScene and StartFadeOut both use this without a null check, so a subclass must
        /// create it before calling either of them.
        /// </summary>
        protected AlphaAnimation m_fade_animation;
        protected bool m_render_to_scene;

        protected List<Trigger> m_triggers = new List<Trigger>();
        protected List<ViewItem> m_items = new List<ViewItem>();

        protected ViewTrigger m_left_trigger;
        protected ViewTrigger m_right_trigger;
        protected ViewTrigger m_down_trigger;
        protected ViewTrigger m_back_trigger;

        protected TextureAnimation m_left_animation;
        protected TextureAnimation m_right_animation;
        protected TextureAnimation m_down_animation;

        bool m_fading;

        public View(Game game, Area room)
        {
            m_game = game;
            m_room = room;
            room.AddView(this);
        }

        public virtual void Setup()
        {
        }

        /// <summary>
        /// Called each time the view is entered.
        /// </summary>
        public virtual void Reset()
        {
        }

        /// <summary>
        /// The triggers are cleared before the lists are dropped. Afterwards every list is null, so
        /// a cleared view cannot be updated or drawn again.
        /// </summary>
        public virtual void Clear()
        {
            for (int i = 0; i < m_triggers.Count; i++)
                m_triggers[i].Clear();
            m_triggers = null;
            m_items = null;
            m_scenes = null;
            m_fade_animation = null;
            m_left_trigger = m_right_trigger = m_down_trigger = m_back_trigger = null;
            m_left_animation = m_right_animation = m_down_animation = null;
            m_game = null;
            m_room = null;
        }

        public virtual void HandleEvent(string s_event)
        {
        }

        /// <summary>
        /// Was the "Use"+id event handled by this view?
        /// </summary>
        public virtual bool HandleUseEvent(string s_event)
        {
            return false;
        }

        protected void ChangeScene(int scene)
        {
            m_current_scene = scene;
        }

        /// <summary>
        /// Fades from the given scene into the current one, then calls onFadeFromSceneFinished.
        /// Input is off during the fade.
        /// </summary>
        protected void FadeFromScene(int scene)
        {
            // Callers first move m_current_scene to the new scene and pass the old index here.
            // Draw paints this layer over the new scene and the items.
            m_fade_animation.m_texture = m_scenes[scene];
            m_fade_animation.Play();
            m_fading = true;
            m_game.m_input_enabled = false;
        }

        /// <summary>
        /// This is the only place input is turned back on after a fade, so an override that does
        /// not call the base version leaves input off.
        /// </summary>
        protected virtual void onFadeFromSceneFinished()
        {
            m_game.m_input_enabled = true;
        }

        protected void RemoveItem(string id)
        {
            // Every item with this id is marked, not only the first. Items are only flagged as
            // REMOVED and stay in the list.
            for (int i = 0; i < m_items.Count; i++)
                if (m_items[i].m_id == id)
                    m_items[i].Remove();
        }

        /// <summary>
        /// Draws the view as it stands into its current scene, which then becomes the background.
        /// </summary>
        protected internal void RenderToScene(SpriteBatch SB)
        {
            // Draw includes the items and any running fade, so everything visible at this moment
            // goes into the new scene texture.
            RenderTarget2D target = new RenderTarget2D(SB.GraphicsDevice, Game.VIEW_RECT.Width, Game.VIEW_RECT.Height, 1, SurfaceFormat.Color);
            SB.GraphicsDevice.SetRenderTarget(0, target);
            Draw(SB);
            // Setting the target back to null returns drawing to the screen before the texture is
            // read out.
            SB.GraphicsDevice.SetRenderTarget(0, null);
            m_scenes[m_current_scene] = target.GetTexture();
        }

        /// <summary>
        /// The fade layer of a FADE_OUT transition: this view's current scene fading away.
        /// </summary>
        internal AlphaAnimation StartFadeOut()
        {
            // Shares the animation with FadeFromScene but leaves m_fading unset, so this view's
            // Draw does not paint the layer; the caller draws the returned animation.
            m_fade_animation.m_texture = m_scenes[m_current_scene];
            m_fade_animation.Play();
            return m_fade_animation;
        }

        internal TextureAnimation GetAnimation(ViewTrigger.VIEWTRIGGER_ANIM_TYPE type)
        {
            switch (type)
            {
                case ViewTrigger.VIEWTRIGGER_ANIM_TYPE.LEFT:
                case ViewTrigger.VIEWTRIGGER_ANIM_TYPE.LEFT_REVERSE:
                    return m_left_animation;
                case ViewTrigger.VIEWTRIGGER_ANIM_TYPE.RIGHT:
                case ViewTrigger.VIEWTRIGGER_ANIM_TYPE.RIGHT_REVERSE:
                    return m_right_animation;
                // Every other type, including FADE_OUT and FADE_TO_BLACK, gets the down animation.
                default:
                    return m_down_animation;
            }
        }

        // The enabled cursor trigger under the cursor, if any.
        internal CursorTrigger TriggerAt(Vector2 pos)
        {
            // Triggers are checked in list order and the first hit wins, so an earlier trigger
            // lies on top where hotspots overlap.
            for (int i = 0; i < m_triggers.Count; i++)
            {
                CursorTrigger trigger = m_triggers[i] as CursorTrigger;
                if (trigger != null && trigger.m_enabled && trigger.HitTest(pos))
                    return trigger;
            }
            return null;
        }

        public virtual void Update(TimeSpan elapsed)
        {
            if (m_fading)
            {
                m_fade_animation.Update(elapsed);
                if (m_fade_animation.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                {
                    m_fading = false;
                    onFadeFromSceneFinished();
                }
            }
            for (int i = 0; i < m_items.Count; i++)
                m_items[i].Update(elapsed);

            CursorTrigger hover = TriggerAt(m_game.m_cursor.m_pos);
            // The hover is set before the input check, so the cursor look keeps following hotspots
            // during a fade, when input is off.
            m_game.m_cursor.Hover(hover);
            if (!m_game.m_input_enabled || m_game.m_hud.IsBlocking())
                return;

            // The D-pad and the arrows walk; the left stick moves the cursor. A control is taken
            // only when there is something to fire, so views that read it themselves still can.
            GamePadState pad = GamePad.GetState(Game.PLAYER_INDEX);
            KeyboardState kb = Keyboard.GetState();
            // The back trigger is read only when the navigator is off. Left, right and down are
            // tested independently, so more than one can fire in the same frame.
            if (m_enable_navigator)
            {
                if (CanFire(m_left_trigger) && Game.Press(pad.DPad.Left == ButtonState.Pressed || kb.IsKeyDown(Keys.Left), ref m_game.m_left_pressed))
                    m_game.ActivateTrigger(m_left_trigger);
                if (CanFire(m_right_trigger) && Game.Press(pad.DPad.Right == ButtonState.Pressed || kb.IsKeyDown(Keys.Right), ref m_game.m_right_pressed))
                    m_game.ActivateTrigger(m_right_trigger);
                if (CanFire(m_down_trigger) && Game.Press(pad.DPad.Down == ButtonState.Pressed || kb.IsKeyDown(Keys.Down), ref m_game.m_down_pressed))
                    m_game.ActivateTrigger(m_down_trigger);
            }
            else if (CanFire(m_back_trigger) && Game.Press(pad.Buttons.B == ButtonState.Pressed || kb.IsKeyDown(Keys.B), ref m_game.m_b_pressed))
                m_game.ActivateTrigger(m_back_trigger);

            // The hover was found at the start of the frame, before any navigator trigger fired.
            if (hover != null && Game.Press(pad.Buttons.A == ButtonState.Pressed || kb.IsKeyDown(Keys.A), ref m_game.m_a_pressed))
                hover.Activate();
        }

        static bool CanFire(ViewTrigger trigger)
        {
            return trigger != null && trigger.m_enabled;
        }

        public virtual void Draw(SpriteBatch SB)
        {
            SB.Begin(SpriteBlendMode.AlphaBlend);
            // The scene is stretched over the whole view rectangle, whatever the texture's size.
            SB.Draw(m_scenes[m_current_scene], Game.VIEW_RECT, Color.White);
            SB.End();
            for (int i = 0; i < m_items.Count; i++)
                m_items[i].Draw(SB);
            if (m_fading)
                m_fade_animation.Draw(SB);
        }
    }
}
