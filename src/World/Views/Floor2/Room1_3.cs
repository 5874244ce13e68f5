/*
 * A corner of Room1 on Floor2 with one background scene. Its left and right transition animations
 * are fetched from the content loader and cast to TextureAnimation. Setup links left to Room1_1
 * with a reversed animation, right to Room1_4, and down to Room1_2 with a fade. Every event is
 * passed unchanged to the base View.
 */
using Microsoft.Xna.Framework;
using SGSCore;

namespace Game.World.Views.Floor2
{
    internal class Room1_3 : View
    {
        public Room1_3(Game game, Area room) : base(game, room)
        {
            m_name = "Room1_3";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/vinkel_lisey"));
            

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
            // An explicit cast, so content of another type stored at this path throws
            // InvalidCastException here.
            m_left_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Room1/Animations/View1to3/");
            m_right_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Room1/Animations/View3to4/");

        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Setup()
        {
            // The trigger targets come from m_room.GetView, so those views must be registered in
            // the room before Setup runs.
            m_left_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.LEFT_REVERSE);
            m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_4"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.RIGHT);
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            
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
