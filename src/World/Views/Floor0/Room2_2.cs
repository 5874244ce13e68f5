/*
 * Shows a room view with one scene. It has a fade-out down trigger back to Room2_1 and a zoom area
 * over the desk that fades to Room1_2. Its Clear, Reset and event handlers only defer to View.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game.World.Views.Floor0
{
    class Room2_2 : View
    {
        public Room2_2(Game game, Area room)
            : base(game, room)
        {
            m_name = "Room2_2";

            //#scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/vinkel3"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Reset()
        {
            base.Reset();
        }

        public override void Setup()
        {
            //setup triggers
            //down
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            //desk
            ViewTrigger view_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            // The zoom area covers x 460 to 820 over the full height from 0 to 480. Clicking it
            // runs the view trigger into Room1_2.
            CursorTrigger zoom_trigger = new CursorTrigger(m_game, new Rectangle(460, 0, 360, 480), view_trigger, Trigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(zoom_trigger);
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
