/*
 * An elevator-button view whose Setup points its back view at Entrance_2 before the base setup,
 * and whose Reset records Entrance_2 as the current view at position index 2.
 */
using Game.World.Views.Elevator;

namespace Game.World.Views.Floor2
{
    class Entrance_2_1 : Elevator_Buttons
    {
        public Entrance_2_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "Entrance_2_1";
        }

        public override void Setup()
        {
            m_back_view = m_room.GetView("Entrance_2");
            base.Setup();
        }

        public override void Reset()
        {
            m_game.m_game_data.m_view = "Entrance_2";
            m_position_index = 2;
            base.Reset();
        }
    }
}
