/*
 * Sets up an elevator view at the Floor3 entrance. It loads its descent animation from the room's
 * content and wires its triggers in Setup before base setup runs. It handles the show-hands event
 * and then passes every event to the base elevator.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

using SGSCore;

namespace Game.World.Views.Floor3
{
    class Entrance_2 : World.Views.Elevator.Elevator
    {
        public Entrance_2(Game game, Area room)
            : base(game, room)
        {

            m_name = "Entrance_2";
            // The cast throws if the content at this path is not a TextureAnimation.
            m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Entrance/Animations/View1to2/");
        }

        public override void Setup()
        {
            
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.DOWN_REVERSE);
            m_elevator_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            // Only the elevator trigger is added to m_triggers here; the down trigger is kept only
            // in m_down_trigger.
            m_triggers.Add(m_elevator_trigger);

            base.Setup();
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Elevator.onShowHands":
                    HandleShowHands();
                    break;
            }

            // Every event, including Elevator.onShowHands, still reaches the base handler.
            base.HandleEvent(s_event);
        }
    }
}
