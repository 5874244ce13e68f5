/*
 * A Floor1 hallway version of the elevator panel. It wires the back action to the
 * "Hallway_1_Elevator_1" view and opens with the cursor on the floor 1 button.
 */
using SGSCore;
using Game.World.Views.Elevator;

namespace Game.World.Views.Floor1
{
  class Hallway_1_Elevator_1_2 : Elevator_Buttons
  {    
    public Hallway_1_Elevator_1_2(Game game, Area room)
      : base(game, room)
    {
      m_name = "Hallway_1_Elevator_1_2";      
    }

    public override void Setup()
    {
      // Must be assigned before base.Setup, which creates the back trigger from m_back_view.
      m_back_view = m_room.GetView("Hallway_1_Elevator_1");

      base.Setup();
    }

    public override void Reset()
    {
      m_game.m_game_data.m_view = "Hallway_1_Elevator_1";

      // Set before base.Reset, which moves the cursor to m_positions[1], the floor 1 button.
      m_position_index = 1;

      base.Reset();
    }
  }
}
