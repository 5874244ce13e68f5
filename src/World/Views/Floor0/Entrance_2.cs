/*
 * Sets up the entrance elevator view. The constructor names the view and loads its own down
 * animation. Setup wires a reverse-down transition back to Entrance_1 and a fade-out transition
 * into Entrance_2_1, then hands over to the elevator base class.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game.World.Views.Floor0
{
    //Entrance elevator

    class Entrance_2 : global::Game.World.Views.Elevator.Elevator
    {
        public Entrance_2(Game game, Area room)
            : base(game, room)
        {
            m_name = "Entrance_2";
            m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Entrance/Animations/View1to2/");
        }
        //------------------------------------------------
        public override void Setup()
        {
            // Both triggers are assigned before base.Setup runs, but only the elevator trigger is
            // added to m_triggers here; the down trigger is only kept in its field.
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.DOWN_REVERSE);
            m_elevator_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_triggers.Add(m_elevator_trigger);

            base.Setup();
        }
    }
}
