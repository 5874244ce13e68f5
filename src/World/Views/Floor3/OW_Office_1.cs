/*
 * Main view of the second office. It loads one scene and the right-turn animation. Setup adds a
 * fade-out down trigger to OW_Office_3, a right trigger to OW_Office_2, and two zoom areas, one on
 * the sign and one on the vent.
 */
using Microsoft.Xna.Framework;

namespace Game.World.Views.Floor3
{
    class OW_Office_1 : View
    {

        public OW_Office_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "OW_Office_1";

            //#scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/owhiteroom_vinkel1"));
            
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            // Only the right move has an animation loaded here. The down trigger fades instead.
            m_right_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "OW_Office/Animations/View1to2/");
        }

        public override void Setup()
        {
            //setup triggers
            //down
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            //right
            m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.RIGHT);

            //sign
            ViewTrigger view_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            // A small zoom over the sign, from x 590 to 730 and y 340 to 380, fades to the sign
            // close-up OW_Office_1_1.
            CursorTrigger zoom_trigger = new CursorTrigger(m_game, new Rectangle(590, 340, 140, 40), view_trigger, Trigger.TRIGGER_TYPE.ZOOM_SMALL);
            m_triggers.Add(zoom_trigger);

            //vent
            view_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_1_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            // The vent area, from x 230 to 390 and y 130 to 220, fades to OW_Office_1_3.
            zoom_trigger = new CursorTrigger(m_game, new Rectangle(230, 130, 160, 90), view_trigger, Trigger.TRIGGER_TYPE.ZOOM);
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
