/*
 * Sets up a hallway view with one scene texture. Down navigation fades back to Hallway_1, and a
 * single large use hotspot leads through a door to Entrance_2 with a fade to black and the game's
 * door-open sound. Clear, HandleUseEvent and HandleEvent only defer to the base View.
 */
using Microsoft.Xna.Framework;

namespace Game
{
    namespace World.Views.Floor2
    {
        internal class Hallway_2 : View
        {
            public Hallway_2(Game game, Area room) : base(game, room)
            {
                m_name = "Hallway_2";

                m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/vinkel2"));

                m_fade_animation = new AlphaAnimation(game, 25u, false, m_scenes[m_current_scene]);
            }

            override public void Clear()
            {
                base.Clear();
            }

            override public void Setup()
            {
                m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

                ViewTrigger  vt  = new ViewTrigger(m_game, this, m_room.GetView("Entrance_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
                vt.m_sound       = m_game.m_door_open;

                // The hotspot spans x 520 to 740 and y 110 to 580 of the view.
                CursorTrigger ct = new CursorTrigger(m_game, new Rectangle(520, 110, 220, 470), vt, Trigger.TRIGGER_TYPE.USE);
                m_triggers.Add(ct);
            }

            override public bool HandleUseEvent(string s_event)
            {
                return base.HandleUseEvent(s_event);
            }
            override public void HandleEvent(string s_event)
            {
                base.HandleEvent(s_event);
            }
        }
    }
}
