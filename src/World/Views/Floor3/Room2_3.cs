/*
 * Defines the third viewpoint of Room2 as a single-scene view with a fade animation. Down and
 * right lead to the other Room2 views. A clickable strip fades to black into Hallway_1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Game.World.Views.Floor3
{
    class Room2_3 : View
    {
        public Room2_3(Game game, Area room)
            : base(game, room)
        {

            m_name = "Room2_3";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room2/room2_vinkel3"));

            // Fades the one scene loaded above; 25 and false are passed on unchanged.
            m_fade_animation = new AlphaAnimation(m_game, 25, false, m_scenes[m_current_scene]);
        }

        /// <summary>
        /// Clear, HandleUseEvent and HandleEvent only delegate to View.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }

        #region DATA
        public override void Setup()
        {
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            ViewTrigger to_hallway = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            // The clickable strip covers x from 440 to 800 over the full view height; using it
            // fires to_hallway.
            CursorTrigger back_trigger = new CursorTrigger(m_game, new Rectangle(440, 0, 360, Game.VIEW_RECT.Height), to_hallway, Trigger.TRIGGER_TYPE.USE);

            // to_hallway is not itself in m_triggers and is reached only through back_trigger; the
            // down and right triggers are kept only in their fields.
            m_triggers.Add(back_trigger);
        }
        #endregion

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
