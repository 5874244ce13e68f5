/*
 * An elevator-buttons view on Floor3 that is reached from Entrance_2; it names that view as its
 * back view and reports it as the current view in game data.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor3
{
    class Entrance_2_1 : Elevator.Elevator_Buttons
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
            // Game data records the parent view here, not this one.
            m_game.m_game_data.m_view = "Entrance_2";

            // The color of the marker on the minimap
            m_position_index = 3;

            base.Reset();
        }
    }
}
