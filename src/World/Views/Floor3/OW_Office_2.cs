/*
 * Floor 3 office view whose single scene shows wall symbols. Left goes to OW_Office_1 with the
 * LEFT_REVERSE type, and right fades to OW_Office_3. A trigger covering the full view rectangle
 * raises "OW_Office_1_2.onZoom", which HandleEvent answers with HUD text before passing the event
 * to the base view.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor3
{
    class OW_Office_2 : View
    {
        public OW_Office_2(Game game, Area room) : base(game, room)
        {
            m_name = "OW_Office_2";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/owhiteroom_symbols"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            // Frames loaded from the View1to2 folder and stored as this view's left animation,
            // alongside the LEFT_REVERSE left trigger set in Setup.
            m_left_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "OW_Office/Animations/View1to2/");            
        }

        public override void Setup()
        {
            m_left_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.LEFT_REVERSE);
            m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // Triggers
            CursorTrigger t = new CursorTrigger(m_game, Game.VIEW_RECT, "OW_Office_1_2.onZoom", Trigger.TRIGGER_TYPE.ZOOM);
            t.m_activate_own = true;
            m_triggers.Add(t);
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "OW_Office_1_2.onZoom":
                    m_game.m_hud.ShowText("I wonder what these symbols mean ...");
                    break;
            }

            base.HandleEvent(s_event);
        }
    }
}
