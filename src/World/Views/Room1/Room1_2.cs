/*
 * Shows the second view of the starting room, with a note and the door to the Floor1 hallway.
 * Scene 0 shows the note and scene 1 shows it taken; the left transition animation is swapped to
 * match. During the tutorial the door trigger is disabled until "onTutorialFinished" arrives.
 * Picking up the note during the USE step moves the tutorial on and saves the new step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Game.GameData;

namespace Game.World.Views.Room1
{
    class Room1_2 : View
    {
		public Room1_2(Game game, Area room) : base(game, room)
		{
			// Starting Area View (display correct background, hide inventory that has been used)
			m_name = "Room1_2";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "view2"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "view2_no_note"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            // This is the transition animation toward Room1_1; HandleNote01 replaces it with the
            // empty variant once the note is taken.
            m_left_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Animations/View1to2/");
		}

        public override void Clear()
        {
            base.Clear();
        }

		public override void Setup()
		{
            // Triggers
			m_left_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.LEFT);

            // This trigger's hit area comes from a collision asset rather than a rectangle; it is
            // index 0, and index 1 is the door.
            CursorTrigger tr = new CursorTrigger(m_game, m_room.m_CL, m_room.m_content_path + "collision_note_hurry_up", "Note01", Trigger.TRIGGER_TYPE.USE_SMALL);
            tr.m_activate_own = true;
            m_triggers.Add(tr);

            tr = new CursorTrigger(m_game, m_room.m_CL, m_room.m_content_path + "collision_door", "Room1_2.onDoor", Trigger.TRIGGER_TYPE.USE);
            tr.m_activate_own = true;
            m_triggers.Add(tr);

            // Set correct note
            if (m_game.m_inventory.FindItem("Note01"))
                HandleNote01();

            // The door stays off during every tutorial state except NONE, until onTutorialFinished
            // turns it back on.
            if (m_game.m_tutorial_state != Game.TUTORIAL_STATE.NONE)
                m_triggers[1].m_enabled = false;
		}

        private void HandleNote01()
        {
            ChangeScene(1);
            m_triggers[0].m_enabled = false;
            // change animation
            m_left_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Animations/View1to2_empty/");
        }

		public override void HandleEvent(string s_event)
		{
            switch (s_event)
            {
                case "PickupNote01":
                    HandleNote01();
                    FadeFromScene(0);
                    m_game.onCursorOut();

                    if (m_game.m_tutorial_state == Game.TUTORIAL_STATE.USE)
                    {
                        m_game.m_tutorial_state = Game.TUTORIAL_STATE.WAIT_FOR_PICKUP;
                        // The tutorial step is saved as the integer value of the enum, written as
                        // a string.
                        int state = (int)m_game.m_tutorial_state;
                        m_game.m_game_data.SetState("TutorialState", state.ToString());
                    }
                    break;
                case "Room1_2.onDoor":
                    // Going through the door leaves this area for Hallway_1 on Floor1.
                    m_game.ChangeArea("Floor1", "Hallway_1");
                    break;
                
                case "onTutorialFinished":
                    m_triggers[1].m_enabled = true;
                    break;
            }

            base.HandleEvent(s_event);
		}
    }
}
