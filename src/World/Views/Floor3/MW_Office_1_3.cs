/*
 * Zoomed vent view. Its one clickable area sends the player through the vent to Room1_1 and pauses
 * a ringing phone on the way without forgetting that it rings.
 */
using Microsoft.Xna.Framework;

namespace Game.World.Views.Floor3
{
    class MW_Office_1_3 : View
    {
        public MW_Office_1_3(Game game, Area room)
            : base(game, room)
        {
            m_name = "MW_Office_1_3";

            //#scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_vent_zoom"));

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
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            
            //vent
            ViewTrigger view_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            // Kept at index 0 with no cursor area of its own. The vent event activates it by that
            // index.
            m_triggers.Add(view_trigger);

            CursorTrigger vent_trigger = new CursorTrigger(m_game, new Rectangle(500, 100, 340, 400), "MW_Office_1_3.onVent", Trigger.TRIGGER_TYPE.USE);
            // The vent area raises MW_Office_1_3.onVent so HandleEvent can deal with the phone
            // before the transition.
            vent_trigger.m_activate_own = true;
            m_triggers.Add(vent_trigger);
            
        }

        public override bool HandleUseEvent(string s_event)
        {
            
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "MW_Office_1_3.onVent":
                    //stop ringing sound (take actions) but remember ringing!
                    if (m_game.m_game_data.GetState("Floor3.MW_Office_1_2.PhoneRinging") == "1")
                    {
                        m_game.HandleEvent("MW_Office_1_1_2.StopRinging");
                        // StopRinging sets the flag to "0" and stops the sound, so the flag is set
                        // back to "1" right after. Swapping these two lines would leave the flag
                        // at "0".
                        m_game.m_game_data.SetState("Floor3.MW_Office_1_2.PhoneRinging", "1");
                    }

                    //play trigger
                    m_game.ActivateTrigger(m_triggers[0]);
                    break;
            }

            base.HandleEvent(s_event);
        }
    }
}
