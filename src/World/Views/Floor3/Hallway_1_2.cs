/*
 * A zoomed view of a sign on Floor3, with navigation disabled and a back trigger that fades to
 * Hallway_1. One zoom trigger covers the whole view and raises Hallway_1_2.onSign. HandleEvent
 * answers that event by showing the estate name as HUD text.
 */
using Microsoft.Xna.Framework;
using SGSCore;

namespace Game.World.Views.Floor3
{
    internal class Hallway_1_2 : View
    {
        public Hallway_1_2(Game game, Area room) : base(game, room)
        {
            m_name = "Hallway_1_2";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/oswald_estates_zoom"));
     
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
            // Because the rectangle is Game.VIEW_RECT, any cursor position inside the view hits
            // this trigger.
            CursorTrigger trigger = new CursorTrigger(m_game, Game.VIEW_RECT, "Hallway_1_2.onSign", Trigger.TRIGGER_TYPE.ZOOM);
            trigger.m_activate_own = true;
            m_triggers.Add(trigger);
            
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {

                case "Hallway_1_2.onSign":
                    {
                        // The text is a fixed literal and is not read from game data.
                        m_game.m_hud.ShowText("Oswald Estates");
                        break;
                    }
            }

            // Base handling runs for every event, including the sign event after the text is
            // shown.
            base.HandleEvent(s_event);
        }

    }
}
