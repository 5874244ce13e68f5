/*
 * Floor 3 office view with a single scene. Setup adds a down trigger back to MW_Office_1, a zoom
 * area leading to MW_Office_2_1, and a second area that raises its own event, which HandleEvent
 * answers with a line of HUD text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor3
{
    class MW_Office_2 : View
    {
        public MW_Office_2(Game game, Area room) : base(game, room)
        {
            m_name = "MW_Office_2";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_vinkel2"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
        }

        public override void Setup()
        {
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // Triggers
            ViewTrigger vt = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            CursorTrigger t = new CursorTrigger(m_game, new Rectangle(220, 420, 340, 180), vt, Trigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(t);

            // This trigger carries an event string instead of a view; the string must match the
            // case in HandleEvent for the text to appear.
            t = new CursorTrigger(m_game, new Rectangle(600, 120, 130, 160), "MW_Office_2.onSymbol", Trigger.TRIGGER_TYPE.ZOOM);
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
                case "MW_Office_2.onSymbol":
                    m_game.m_hud.ShowText("I wonder what this symbol means ...");
                    break;
            }

            // Every event, whether the switch handled it or not, is passed on to the base view
            // afterwards.
            base.HandleEvent(s_event);
        }
    }
}
