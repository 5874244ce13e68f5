/*
 * Sets up one still view of the second floor's first room. It shows a single texture and borrows
 * the room's left and right turn animations from the area's content loader. Setup links it to
 * three neighbouring views and adds a clickable door that leads to the hallway.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Game.World.Views;
using SGSCore;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Game.World.Views.Floor2
{
    class Room1_4 : View
    {
        public Room1_4(Game game, World.Area room)
            : base(game, room)
        {
            m_name = "Room1_4";                        

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/vinkel_swimming"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            // These casts expect the area's Load to have registered both animations under these
            // paths before this view is constructed.
            m_left_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Room1/Animations/View3to4/");
            m_right_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Room1/Animations/View2to4/");
        }

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Neighbours are looked up here and not in the constructor, because GetView needs the
        /// sibling views to exist already.
        /// </summary>
        public override void Setup()
        {
            m_left_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.LEFT_REVERSE);
            m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.RIGHT_REVERSE);            
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            ViewTrigger viewTrigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            viewTrigger.m_sound = m_game.m_door_open;

            // The Rectangle is x, y, width, height, so the door area spans x 170 to 340 and y 230
            // to 600. A USE click on it fades to black into Hallway_1, with the door-open sound.
            CursorTrigger trigger = new CursorTrigger(m_game, new Rectangle(170, 230, 170, 370), viewTrigger, Trigger.TRIGGER_TYPE.USE);            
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
