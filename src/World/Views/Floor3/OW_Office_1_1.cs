/*
 * Close-up of the office sign, with the navigator off and the HUD in back mode. The back trigger
 * returns to OW_Office_1, and clicking the sign shows its text.
 */
using Microsoft.Xna.Framework;

namespace Game.World.Views.Floor3
{
    class OW_Office_1_1 : View
    {
        public OW_Office_1_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "OW_Office_1_1";

            //#scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/owhite_sign_zoom"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            //disable navigator
            m_enable_navigator = false;

            //set hud state
            m_hud_state = HUD.HUD_STATE.BACK;
        }

        public override void Setup()
        {
            //setup triggers
            //back
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            //sign & dialog
            CursorTrigger dialog_trigger = new CursorTrigger(m_game, new Rectangle(450, 264, 500, 136), "OW_Office_1_1.onSign", Trigger.TRIGGER_TYPE.ZOOM);
            // The sign area carries an event name instead of a trigger. HandleEvent answers onSign
            // by showing the name on the HUD, and every event, onSign included, still reaches the
            // base handler.
            dialog_trigger.m_activate_own = true;
            m_triggers.Add(dialog_trigger);
            
        }

        public override bool HandleUseEvent(string s_event)
        {
            

            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "OW_Office_1_1.onSign":
                    m_game.m_hud.ShowText("Oswald White");
                    break;
            }

            base.HandleEvent(s_event);
        }
    }
}
