/*
 * Sets up an elevator buttons view at the fourth floor entrance. Its back view and its reset
 * position point back to Entrance_2.
 */
namespace Game.World.Views.Floor4
{
    internal class Entrance_2_1 : World.Views.Elevator.Elevator_Buttons
    {
        public Entrance_2_1(Game game, World.Area room) : base(game, room)
        {
            m_name = "Entrance_2_1";
        }

        public override void Setup()
        {
            // Assigned before base.Setup.
            m_back_view = m_room.GetView("Entrance_2");            

            base.Setup();
        }

        public override void Reset()
        {
            m_game.m_game_data.m_view = "Entrance_2";
            // The position index is set before base.Reset.
            m_position_index = 4;

            base.Reset();
        }
    }
}
