/*
 * Shows a close-up of a door in Room2 with the navigator off and the HUD in back state; the back
 * trigger returns to Room2_1. Setup adds a small zoom into Room2_1_2_1 at index 0, a use hotspot
 * that raises "Room2_1_2.onDoor" at index 1, and the stored door transition to OW_Office_1 at
 * index 2. The office unlock, from state or from the "Floor3.OW_Office.onUnlocked" event, disables
 * index 0. Reset can start a one-time shadow animation and sound, which Update advances until it
 * stops and Draw overlays on the base scene.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    namespace World.Views.Floor3
    {
        internal class Room2_1_2 : View
        {
            /// <summary>
            /// Loaded from a fixed Floor2 path rather than from m_content_path.
            /// </summary>
            private SoundEffect     m_shadow_sound       = null;
            private ViewTrigger     m_door_trigger       = null;
            private TextureAnimation  m_shadow_anim        = null;
            /// <summary>
            /// Set in Reset when the shadow animation starts and cleared in Update once it stops;
            /// it gates both Update and Draw.
            /// </summary>
            private bool            m_play_shadow_anim   = false;

            public Room2_1_2(Game game, Area room) : base(game, room)
            {
                m_name = "Room2_1_2";

                m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room2/room2_owhite_door"));

                m_fade_animation = new AlphaAnimation(game, 25u, false, m_scenes[m_current_scene]);

                m_enable_navigator = false;
                m_hud_state        = HUD.HUD_STATE.BACK;

                m_shadow_anim  = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Room2/Animations/Shadow/");
                m_shadow_sound = m_room.m_CL.LoadSound("World/Floor2/Sound/text_walls");
            }

            override public void Clear()
            {
                m_shadow_sound = null;

                // The null check covers a Clear that runs before Setup has created the trigger.
                if (m_door_trigger != null)
                {
                    m_door_trigger.Clear();
                    m_door_trigger = null;
                }

                m_shadow_anim  = null;

                base.Clear();
            }

            override public void Setup()
            {
                m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

                ViewTrigger vt = new ViewTrigger(m_game, this, m_room.GetView("Room2_1_2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
                CursorTrigger ct = new CursorTrigger(m_game, new Rectangle(1030, 320, 50, 180), vt, Trigger.TRIGGER_TYPE.ZOOM_SMALL);
                m_triggers.Add(ct);

                ct = new CursorTrigger(m_game, new Rectangle(360, 0, 600, Game.VIEW_RECT.Height), "Room2_1_2.onDoor", Trigger.TRIGGER_TYPE.USE);
                ct.m_activate_own = true;
                m_triggers.Add(ct);

                m_door_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
                m_door_trigger.m_sound = m_game.m_door_open;
                m_triggers.Add(m_door_trigger);

                if (m_game.m_game_data.GetState("Floor3.OW_Office.Unlocked") == "1")
                {
                    HandleOWUnlocked();
                }
            }

            override public void Reset()
            {
                base.Reset();

                // Plays only when ShadowAnim is "1" and PlayedShadowAnim is not. PlayedShadowAnim
                // is set first, so later Resets skip the animation even if the view is left before
                // it finishes.
                if ((m_game.m_game_data.GetState("Floor3.Room2.ShadowAnim") == "1") && (m_game.m_game_data.GetState("Floor3.Room2.PlayedShadowAnim") != "1"))
                {
                    m_game.m_game_data.SetState("Floor3.Room2.PlayedShadowAnim", "1");
                    m_play_shadow_anim = true;
                    m_shadow_anim.Play();
                    // Plays at 0.7 volume.
                    m_game.PlaySound(m_shadow_sound, 0.7f);
                }
            }

            private void HandleOWUnlocked()
            {
                // Index 0 is the Room2_1_2_1 zoom hotspot, the first trigger Setup adds.
                m_triggers[0].m_enabled = false;
            }

            override public bool HandleUseEvent(string s_event)
            {
                return base.HandleUseEvent(s_event);
            }
            override public void HandleEvent(string s_event)
            {
                switch (s_event)
                {
                    case "Floor3.OW_Office.onUnlocked":  HandleOWUnlocked(); break;

                    case "Room2_1_2.onDoor":

                        // Any value other than "1" counts as locked.
                        if (m_game.m_game_data.GetState("Floor3.OW_Office.Unlocked") != "1") m_game.m_hud.ShowText("It's locked.");
                        else m_game.ActivateTrigger(m_door_trigger);

                        break;
                }

                base.HandleEvent(s_event);
            }
            override public void Update(System.TimeSpan elapsed)
            {
                base.Update(elapsed);

                if (m_play_shadow_anim)
                {
                    m_shadow_anim.Update(elapsed);

                    // Checked after each update, so the animation stops being drawn from the frame
                    // after it reports stopped.
                    if (m_shadow_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED) m_play_shadow_anim = false; 
                }
            }
            override public void Draw(SpriteBatch SB)
            {
                base.Draw(SB);

                // Drawn after the base scene so the shadow appears on top.
                if (m_play_shadow_anim) m_shadow_anim.Draw(SB);
            }
        }
    }
}
