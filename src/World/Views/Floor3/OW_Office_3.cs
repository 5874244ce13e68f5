/*
 * Shows an office wall with a door. Down leads to OW_Office_1 and left leads to OW_Office_2, while
 * a use hotspot goes through the door into Room2_1 with a fade to black and the game's door-open
 * sound. The use and event handlers pass straight to the base View.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    namespace World.Views.Floor3
    {
        internal class OW_Office_3 : View
        {
            public OW_Office_3(Game game, Area room) : base(game, room)
            {
                m_name = "OW_Office_3";

                m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/owhiteroom_door"));

                m_fade_animation = new AlphaAnimation(game, 25u, false, m_scenes[m_current_scene]);
            }

            override public void Setup()
            {
                m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
                m_left_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

                ViewTrigger  vt  = new ViewTrigger(m_game, this, m_room.GetView("Room2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
                vt.m_sound       = m_game.m_door_open;
                 
                // The hotspot runs from x 340 to 930 and takes its height from Game.VIEW_RECT, so
                // it always covers the full view height.
                CursorTrigger ct = new CursorTrigger(m_game, new Rectangle(340, 0, 590, Game.VIEW_RECT.Height), vt, Trigger.TRIGGER_TYPE.USE);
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
