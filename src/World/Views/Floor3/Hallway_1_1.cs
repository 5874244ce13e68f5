/*
 * A zoomed corridor view of a door and its name sign, with the navigator off and a back trigger to
 * Hallway_1. Its two zoom areas only show text: the door gives two lines in turn and the sign
 * gives one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor3
{
    class Hallway_1_1 : View
    {

        #region Construction & Destruction
        public Hallway_1_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "Hallway_1_1";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/korridor_wallace_door"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
       
            m_enable_navigator = false;

            m_hud_state = HUD.HUD_STATE.BACK;
        }

        override public void Clear()
        {
            base.Clear();
        }
        #endregion


        #region Methods
        override public void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // The door and sign rectangles do not overlap, so each click raises only one of the
            // two events.
            CursorTrigger ct = new CursorTrigger(m_game, new Rectangle(430, 130, 230, 590), "Hallway_1_1.onDoor", Trigger.TRIGGER_TYPE.ZOOM);
            ct.m_activate_own = true;
            m_triggers.Add(ct);

            ct = new CursorTrigger(m_game, new Rectangle(760, 220, 270, 70), "Hallway_1_1.onSign", Trigger.TRIGGER_TYPE.ZOOM);
            ct.m_activate_own = true;
            m_triggers.Add(ct);
        }
       
        override public bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        override public void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Hallway_1_1.onDoor":
                    // Passes Hallway_1_1.onDoor2 along with the text; that name is handled below
                    // to show the second line, so both places must use the same string.
                    m_game.m_hud.ShowText("Do I work here!? I can't remember ... but this door must lead to my office.", "Hallway_1_1.onDoor2");
                    break;

                case "Hallway_1_1.onDoor2":
                    m_game.m_hud.ShowText("It's barricaded. I will have to find another way to get inside.");
                    break;
                
                case "Hallway_1_1.onSign":
                    m_game.m_hud.ShowText("Martin Wallace");
                    break;
            }

            // The base handler runs for every event, after the cases above.
            base.HandleEvent(s_event);
        }
        #endregion



    }
}
