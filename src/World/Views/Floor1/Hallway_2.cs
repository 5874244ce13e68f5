/*
 * A one-scene hallway view on Floor1. Down fades back to Hallway_1, and a use trigger over the
 * door raises Hallway_2.onDoor. HandleEvent turns that event into an area change to Room1, opening
 * at view Room1_1. Reset turns cursor updates back on each time the view is entered.
 */
using Microsoft.Xna.Framework;
using SGSCore;

namespace Game.World.Views.Floor1
{
    internal class Hallway_2 : View
    {
        public Hallway_2(Game game, Area room) : base(game, room)
        {
            m_name = "Hallway_2";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "/Hallway/first_door"));
     
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Setup()
        {
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // The area runs from x 460 to 900 and covers the full view height, so the door answers
            // anywhere in that vertical band.
            CursorTrigger trigger = new CursorTrigger(m_game, new Rectangle(460, 0, 440, Game.VIEW_RECT.Height), "Hallway_2.onDoor", Trigger.TRIGGER_TYPE.USE);
            trigger.m_activate_own = true;
            m_triggers.Add(trigger);
        }

        public override void Reset()
        {
            base.Reset();

            m_game.m_update_cursor = true;
        }
        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Hallway_2.onDoor":
                    {

                        // The area switch is requested first, and the base handler below still
                        // runs afterward for the same event.
                        m_game.ChangeArea("Room1", "Room1_1");
                        break;
                    }                
            }

            base.HandleEvent(s_event);
        }

    }
}
