/*
 * Defines two views of the floor-one reception area. Each constructor loads its scene textures and
 * builds a fade animation over the current scene. Setup then builds the triggers in a fixed order,
 * and later code reaches them by list index. Reception_4 is a navigation view with a door through
 * to Hallway_1. Reception_3_1 is a close-up whose crank is shown or hidden according to the game
 * state "Floor1.Reception.Crank02", and is picked up in two events, "Crank02" and then
 * "PickupCrank02".
 */
using System;
using Game.World;
using Game.World.Areas;
using Game.World.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Game.Inventory;
using Microsoft.Xna.Framework.Audio;
using Game.Inventory.Items;

namespace Game.World.Views.Floor1
{
    #region Reception_4
    class Reception_4 : View
    {
        public Reception_4(Game game, Area room)
            : base(game, room)
        {
            m_name = "Reception_4";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + @"/Reception/backroom_door"));
            // Built after m_scenes is filled, because it reads m_scenes[m_current_scene].
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
        }
        public override void Clear()
        {
            base.Clear();
        }
        public override void Setup()
        {
            m_left_trigger = new ViewTrigger(m_game, this, m_room.GetView("Reception_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("Reception_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Reception_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            #region Create use trigger
            // Using the middle of the view (x 390 to 890, full view height) goes to Hallway_1 with
            // the door sound and a fade to black, unlike the plain fade-out of the edge triggers.
            ViewTrigger t = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            t.m_sound = m_game.m_door_open;
            CursorTrigger c = new CursorTrigger(m_game, new Rectangle(390, 0, 500, Game.VIEW_RECT.Height), t, Trigger.TRIGGER_TYPE.USE);
            m_triggers.Add(c);
            #endregion
        }
        public override Boolean HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }
        public override void HandleEvent(string s_event)
        {
            base.HandleEvent(s_event);
        }
    }
    #endregion
    #region Reception_3_1
    class Reception_3_1 : View
    {
        public Reception_3_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "Reception_3_1";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + @"/Reception/backroom_desk_symbol_zoom"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + @"/Reception/backroom_desk_symbol_zoom_crank"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
            // In this close-up the navigator is off and the HUD offers only a back button, which
            // leads to Reception_3.
            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;
        }
        public override void Clear()
        {
            base.Clear();
        }
        public override void Setup()
        {
            //-- Back trigger
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Reception_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            #region Create zoom trigger
            CursorTrigger c = new CursorTrigger(m_game, new Rectangle(300, 250, 560, 200), "Reception_3_1.onSymbol", Trigger.TRIGGER_TYPE.ZOOM);
            c.m_activate_own = true;
            m_triggers.Add(c);
            #endregion
            #region Create action triggers
            // Index 1 is the crank hotspot; it starts disabled, and HandleCrank02 and the pickup
            // case both reach it as m_triggers[1].
            c = new CursorTrigger(m_game, new Rectangle(940, 280, 140, 140), "Crank02", Trigger.TRIGGER_TYPE.USE);
            c.m_activate_own = true;
            c.m_enabled = false;
            m_triggers.Add(c);
            #endregion
            #region State check
            // "1" means the crank is still here; any other value, including "0" after pickup,
            // leaves scene 0 with the crank trigger disabled.
            if (m_game.m_game_data.GetState("Floor1.Reception.Crank02") == "1")
            {
                HandleCrank02();
            }
            #endregion
        }
        void HandleCrank02()
        {
            ChangeScene(1);
            m_triggers[1].m_enabled = true;
        }
        public override Boolean HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }
        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Crank02":
                    {
                        // Only asks; the item is added when the "PickupCrank02" event arrives.
                        m_game.m_inventory.AskPickup(s_event);
                    }
                    break;
                case "PickupCrank02":
                    {
                        // Records "0" so Setup no longer shows the crank, returns to scene 0 and
                        // disables the hotspot; onCursorOut is called because the area under the
                        // cursor is no longer active, and FadeFromScene gets the crank scene just
                        // left.
                        m_game.m_inventory.AddItem("Crank02");
                        m_game.m_game_data.SetState("Floor1.Reception.Crank02", "0");
                        ChangeScene(0);
                        m_triggers[1].m_enabled = false;
                        m_game.onCursorOut();
                        FadeFromScene(1);
                    }
                    break;
                case "Reception_3_1.onSymbol":
                    {
                        m_game.m_hud.ShowText("Maybe I should write this down ...");
                    }
                    break;
            }
            base.HandleEvent(s_event);
        }
    }
    #endregion
}
