/*
 * A room view with one scene that links left to Room1_2, right to Room1_3 and down to Room1_4.
 * Unlike the zoomed views, it does not turn off the navigator and sets no back trigger.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor2
{
    class Room1_1 : View
    {

        #region Construction & Destruction
        public Room1_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "Room1_1";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/vinkel_emily"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            // The turn animations are fetched through GetContent and cast to TextureAnimation, so
            // the content at each path has to be of that type or the cast throws.
            m_left_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Room1/Animations/View1to2/");
            m_right_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Room1/Animations/View1to3/");
        }

        override public void Clear()
        {
            base.Clear();
        }
        #endregion


        #region Methods
        override public void Setup()
        {
            m_left_trigger  = new ViewTrigger(m_game, this, m_room.GetView("Room1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.LEFT);
            m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.RIGHT);
            // Down has no animation of its own and fades out instead of turning.
            m_down_trigger  = new ViewTrigger(m_game, this, m_room.GetView("Room1_4"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);         
        }

        override public bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        override public void HandleEvent(string s_event)
        {
            base.HandleEvent(s_event);
        }
        #endregion

    }
}
