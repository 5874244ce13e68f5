/*
 * Defines a hallway view with one backdrop and three exits. Left and down lead to neighbouring
 * views with a plain fade, and a clickable door area fades to black into the entrance while the
 * door sound plays. The constructor only loads the picture, and Setup creates the links to other
 * views.
 */
using SGSCore;

namespace Game.World.Views.Floor3
{
    class Hallway_2 : View
    {
        public Hallway_2(Game game, Area room)
            :
            base(game, room)
        {
            m_name = "Hallway_2";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/vinkel2"));

            // The fade runs over 25 frames on scene 0, which is the only scene loaded above.
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Setup()
        {
            m_left_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            ViewTrigger view_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            view_trigger.m_sound = m_game.m_door_open;
            // Using the area at x 450, y 130, 260 by 560 pixels fires the door transition built
            // just above.
            CursorTrigger trigger = new CursorTrigger(m_game, new Microsoft.Xna.Framework.Rectangle(450, 130, 260, 560),
                                                      view_trigger, Trigger.TRIGGER_TYPE.USE);

            m_triggers.Add(trigger);
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            base.HandleEvent(s_event);
        }
    }
}
