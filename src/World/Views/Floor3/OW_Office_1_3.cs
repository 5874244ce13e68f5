/*
 * Shows a close-up of a lock with the navigator off and the HUD in back state; the back trigger
 * returns to OW_Office_1. Setup adds two triggers in a fixed order: a zoom into OW_Office_1_3_1
 * and a disabled use hotspot into OW_Office_1_3_2 that plays the lock-open sound. When the safe is
 * unlocked, whether read from state in Setup or reported by the "OW_Office_1_3_1.SafeUnlocked"
 * event, HandleSafeUnlocked disables the zoom and enables the use hotspot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    namespace World.Views.Floor3
    {
        internal class OW_Office_1_3 : View
        {
            /// <summary>
            /// Loaded in the constructor so Setup can attach it to the use transition; Clear drops
            /// the reference.
            /// </summary>
            private SoundEffect m_lock_open = null;

            public OW_Office_1_3(Game game, Area room) : base(game, room)
            {
                m_name = "OW_Office_1_3";

                m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/owhite_lockzoom"));

                m_fade_animation = new AlphaAnimation(game, 25u, false, m_scenes[m_current_scene]);

                m_enable_navigator = false;
                m_hud_state = HUD.HUD_STATE.BACK;

                m_lock_open = m_room.m_CL.LoadSound(m_room.m_content_path + "OW_Office/Sound/lock_open");
            }

            override public void Clear()
            {
                m_lock_open = null;

                base.Clear();
            }

            override public void Setup()
            {
                m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

                ViewTrigger  vt  = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_1_3_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
                // Trigger 0 covers x 470 to 860 and y 220 to 470.
                CursorTrigger ct = new CursorTrigger(m_game, new Rectangle(470, 220, 390, 250), vt, Trigger.TRIGGER_TYPE.ZOOM);
                m_triggers.Add(ct);

                vt               = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_1_3_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
                vt.m_sound       = m_lock_open;
                // Trigger 1 covers x 550 to 830 and y 250 to 430, inside trigger 0's area, so the
                // enable flags decide which action the lock area gives.
                ct               = new CursorTrigger(m_game, new Rectangle(550, 250, 280, 180), vt, Trigger.TRIGGER_TYPE.USE);
                ct.m_enabled     = false;
                
                m_triggers.Add(ct);

                // Reapplies an earlier unlock when the view is set up again.
                if (m_game.m_game_data.GetState("Floor3.OW_Office.SafeUnlocked") == "1")
                {
                    HandleSafeUnlocked();
                }
            }

            private void HandleSafeUnlocked()
            {
                // Indices follow Setup's add order: 0 is the zoom, 1 is the use hotspot.
                m_triggers[0].m_enabled = false;
                m_triggers[1].m_enabled = true;
            }

            override public bool HandleUseEvent(string s_event)
            {
                return base.HandleUseEvent(s_event);
            }
            override public void HandleEvent(string s_event)
            {
                switch (s_event)
                {
                    case "OW_Office_1_3_1.SafeUnlocked": HandleSafeUnlocked();  break;
                }

                base.HandleEvent(s_event);
            }
        }
    }
}
