/*
 * Elevator-based entrance view whose down animation is the area's View1to2 animation, looked up at
 * construction, so the area must register it first. Setup links down to Entrance_1, played
 * reversed, and adds an elevator trigger to Entrance_2_1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using SGSCore;
namespace Game.World.Views.Floor2
{
    class Entrance_2 : global::Game.World.Views.Elevator.Elevator
    {
        public Entrance_2(Game game, Area room) : base(game,room)
        {
            m_name = "Entrance_2";
            m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Entrance/Animations/View1to2/");
        }

        public override void Setup()
        {
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.DOWN_REVERSE);
            m_elevator_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_2_1"),ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_triggers.Add(m_elevator_trigger);
            base.Setup();
        }
    }
}
