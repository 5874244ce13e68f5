/*
 * Shows a single Room1 scene that fades in its one texture and links to three neighbours: Room1_4
 * on the left, Room1_1 on the right and Room1_3 below through a fade. The Clear and event
 * overrides only defer to View.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Game.World.Views.Floor2
{
    class Room1_2 : View
    {
        public Room1_2(Game game, Area room)
            : base(game, room)
        {
            m_name = "Room1_2";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/vinkel_jim"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            // Turn animations for the side triggers: the left folder is named for view 2 to 4,
            // matching the Room1_4 target, and the right for view 1 to 2, matching the
            // reverse-type trigger back to Room1_1.
            m_left_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Room1/Animations/View2to4/");
            m_right_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Room1/Animations/View1to2/");
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Setup()
        {
            // Neighbours are looked up by name in the room, so each target view must already be
            // registered there.
            m_left_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_4"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.LEFT);
            m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.RIGHT_REVERSE);
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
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
