/*
 * Entrance view with a card reader hotspot, a door hotspot and a down link, whose behaviour
 * depends on two game-state values. Setup adds the triggers and applies the current state;
 * HandleEvent reapplies it when "onFloor3Unlocked" or "Elevator.onShowHands" arrive later. The
 * door raises its own "onEntranceDoor" event. While Floor3.Unlocked is not "1" that event shows a
 * locked message; otherwise it activates the stored fade-to-black trigger to Hallway_1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Game.World.Views.Floor2;
using Game.World.Views.Floor1;
using SGSCore;
namespace Game.World.Views.Floor3
{
    class Entrance_1 : View
    {
        /// <summary>
        /// Kept as a field, unlike the other triggers, because HandleEvent activates it directly
        /// when the unlocked door is used.
        /// </summary>
        private ViewTrigger m_door_trigger;
        public Entrance_1(Game game, Area room) : base(game,room)
        {
            m_name = "Entrance_1";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Entrance/vinkel1"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Entrance/Animations/View1to2/");
        }

        public override void Clear()
        {
            m_door_trigger = null;
            base.Clear();
        }

        public override void Setup()
        {
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.DOWN);
            ViewTrigger card_reader_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            
            // This must stay the first trigger added, because HandleFloor3Unlocked turns off the
            // card reader by disabling m_triggers[0].
            CursorTrigger card_reader_cursor = new CursorTrigger(m_game, new Rectangle(760, 310, 40, 70), card_reader_trigger, Trigger.TRIGGER_TYPE.ZOOM_SMALL);
           
            m_triggers.Add(card_reader_cursor);

            CursorTrigger door = new CursorTrigger(m_game, new Rectangle(570, 190, 180, 390), "onEntranceDoor", Trigger.TRIGGER_TYPE.USE);
            door.m_activate_own = true;
            m_triggers.Add(door);

            m_door_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            m_door_trigger.m_sound = m_game.m_door_open;
            m_triggers.Add(m_door_trigger);

            // Any non-empty ShowHands value swaps the down animation. "1" selects the Hands
            // version and every other value selects the HandsArrow version.
            if (m_game.m_game_data.GetState("Elevator.ShowHands") != "")
            {
                HandleShowHands();
            }
            if (m_game.m_game_data.GetState("Floor3.Unlocked") == "1")
            {
                HandleFloor3Unlocked();
            }
        }

        public override void Reset()
        {
            base.Reset();
            m_game.m_update_cursor = true;
        }

        private void HandleShowHands()
        {
            if (m_game.m_game_data.GetState("Elevator.ShowHands") == "1")
            {
                m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Elevator/Animations/Hands/");
            }
            else
            {
                m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Elevator/Animations/HandsArrow/");
            }
        }

        private void HandleFloor3Unlocked()
        {
            m_triggers[0].m_enabled = false;
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch(s_event)
            {
                case "onFloor3Unlocked":
                    HandleFloor3Unlocked();
                    break;
                case "onEntranceDoor":
                    if (m_game.m_game_data.GetState("Floor3.Unlocked")!="1")
                    {
                        // Passes "onEntranceDoor2", which this same switch handles by showing
                        // "It's locked.".
                        m_game.m_hud.ShowText("Oswald Estates", "onEntranceDoor2");
                    }
                    else
                    {
                        m_game.ActivateTrigger(m_door_trigger);
                    }
                    break;
                case "onEntranceDoor2":
                    m_game.m_hud.ShowText("It's locked.");
                    break;

                case "Elevator.onShowHands":
                    HandleShowHands();
                    break;
            }

            // The base handler runs after every case, including the ones handled above.
            base.HandleEvent(s_event);
        }
    }
}
