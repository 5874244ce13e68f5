/*
 * Shows a close-up of the floor-two admin door, whose scene and door behaviour follow the
 * game-state flags "Floor2.Admin.LockEnabled" and "Floor2.Admin.Unlocked". Setup reads both flags
 * on entry, and HandleEvent makes the same changes when events with those names arrive. Clicking
 * the door either shows a locked message or fires the stored trigger that leads into Admin_1.
 */
using System;
using Game.World;
using Game.World.Areas;
using Game.World.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game.World.Views.Floor2
{
    #region Hallway_1_1
    class Hallway_1_1 : View
    {
        public Hallway_1_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "Hallway_1_1";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + @"Hallway/admindoor_zoom_black"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + @"Hallway/admindoor_zoom_red"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + @"Hallway/admindoor_zoom_green"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;
        }
        public override void Clear()
        {
            base.Clear();
        }
        public override void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            // Index 0 is a zoom onto the small area at (890,270); HandleUnlocked disables it.
            ViewTrigger t = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            CursorTrigger c = new CursorTrigger(m_game, new Rectangle(890, 270, 90, 120), t, Trigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(c);
            // Index 1 is a bare ViewTrigger, not a cursor hotspot, kept in the list so the door
            // case can fire it by index with the door sound and a fade to black.
            t = new ViewTrigger(m_game, this, m_room.GetView("Admin_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            t.m_sound = m_game.m_door_open;
            m_triggers.Add(t);
            // Index 2 covers the central strip (x 270 to 830) and raises "Hallway_1_1.onDoor".
            c = new CursorTrigger(m_game, new Rectangle(270, 0, 560, Game.VIEW_RECT.Height), "Hallway_1_1.onDoor", Trigger.TRIGGER_TYPE.USE);
            c.m_activate_own = true;
            m_triggers.Add(c);
            #region State check
            // Checked in this order, so when both flags are "1" the unlocked scene 2 replaces
            // scene 1.
            if (m_game.m_game_data.GetState("Floor2.Admin.LockEnabled") == "1")
            {
                HandleLockEnabled();
            }
            if (m_game.m_game_data.GetState("Floor2.Admin.Unlocked") == "1")
            {
                HandleUnlocked();
            }
            #endregion
        }
        void HandleLockEnabled()
        {
            ChangeScene(1);
        }
        void HandleUnlocked()
        {
            ChangeScene(2);
            m_triggers[0].m_enabled = false;
        }
        public override Boolean HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }
        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Floor2.Admin.LockEnabled":
                    {
                        HandleLockEnabled();
                    }
                    break;
                case "Floor2.Admin.Unlocked":
                    {
                        HandleUnlocked();
                    }
                    break;
                case "Hallway_1_1.onDoor":
                    {
                        // Any value other than "1", including an unset flag, counts as locked.
                        if (m_game.m_game_data.GetState("Floor2.Admin.Unlocked") != "1")
                        {
                            m_game.m_hud.ShowText("The door is locked.");
                        }
                        else
                        {
                            m_game.ActivateTrigger(m_triggers[1]);
                        }
                    }
                    break;
            }
            base.HandleEvent(s_event);
        }
    }
    #endregion
}
