/*
 * Elevator entrance view. Before the base elevator setup runs, it adds a down trigger back to
 * Entrance_1 and a fade trigger to the button view Entrance_2_1. It also plays a hands sound once
 * whenever game state asks for it.
 */
using Microsoft.Xna.Framework.Audio;
using Game.World.Views.Elevator;

namespace Game.World.Views.Floor4
{
    class Entrance_2 : Elevator.Elevator
    {
        //audio
        SoundEffect m_hands_sound;

        public Entrance_2(Game game, Area room)
            : base(game, room)
        {
            m_name = "Entrance_2";

            m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Entrance/Animations/View1to2/");

            //audio
            m_hands_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "Entrance/Sound/hands");
        }

        public override void Clear()
        {
            m_hands_sound = null;

            base.Clear();
        }

        public override void Setup()
        {
            //setup triggers
            //down
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.DOWN_REVERSE);
            //entrance_2_1
            m_elevator_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            //save trigger for inventory use
            m_triggers.Add(m_elevator_trigger);

            // The base setup runs after both triggers are assigned and the elevator trigger is
            // already in m_triggers.
            base.Setup();
        }

        public override void Reset()
        {
            base.Reset();

            if(m_game.m_game_data.GetState("Elevator.PlayHandsSound") == "1")
            {
                // The flag is reset to "0" before the sound plays. So the sound plays on one reset
                // only, until the flag is set to "1" again.
                m_game.m_game_data.SetState("Elevator.PlayHandsSound", "0");

                //play sound
                m_game.PlaySound(m_hands_sound, 0.5f, 0.0f, -0.5f);
            }
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Elevator.onShowHands":
                    // Calls the inherited HandleShowHands. The event then still goes on to the
                    // base handler.
                    HandleShowHands();
                    break;
            }
            
            base.HandleEvent(s_event);
        }
    }
}
