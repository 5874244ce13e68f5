/*
 * Loads the third floor area. Load registers the floor's texture animations in the shared content
 * loader m_CL. It then builds composite transition animations by appending frames from animations
 * registered earlier, creates every view of the floor and wires them together with SetupViews. It
 * also loads the elevator ring and door sounds, plays them once when the game-data flag
 * PlayElevatorSound is "1", and sets the Music state. Clear drops the sound references before the
 * base cleanup, and the other overrides pass straight on to Area.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Game.World.Views.Floor3;
using Microsoft.Xna.Framework.Audio;

namespace Game.World.Areas
{
    public class Floor3 : Area
	{
		/// <summary>
		/// Elevator sounds taken from the Floor1 hallway content; both are set in Load and nulled
		/// in Clear.
		/// </summary>
		SoundEffect m_elevator_ring;
		SoundEffect m_elevator_doors;

		public Floor3()
		{
			// Load joins this prefix with subfolders, e.g. m_content_path +
			// "Room2/Animations/Shadow/" gives "World/Floor3/Room2/Animations/Shadow/".
			m_content_path = "World/Floor3/";
			m_name = "Floor3";
		}

		public override void Load(Game game)
		{
			base.Load(game);

			// Animation for second Ascend scene, Stairs to Entrance
			TextureAnimation ta = new TextureAnimation(game, m_CL,
				"World/Floor2/Entrance/Animations/View1to2/", 4, false);

			ta.UseCombinedFrames(4, 4, 50);
			// This must be registered first, because the composites below fetch it back from m_CL
			// by this exact path with GetContent and cast it to TextureAnimation.
			m_CL.AddContent(ta);

			// Second Ascend scene. Shows Floor title and comic character
			ta = new TextureAnimation(game, m_CL, m_content_path + "Entrance/Animations/View1to2/", 1, false);
			ta.UseCombinedFrames(4, 4, 15);
			// The second Ascend scene starts with this floor's own View1to2 frames and then
			// appends the Floor2 animation registered above with the arguments 15 and 49; the
			// elevator composites below pass 15 and 30 instead.
			ta.AddAnimation((TextureAnimation)m_CL.GetContent("World/Floor2/Entrance/Animations/View1to2/"), 15, 49);
			m_CL.AddContent(ta);

			// Elevator ascend to Floor
			ta = new TextureAnimation(m_game, m_CL,
				"World/Elevator/Animations/Hands/", 2, false);
			ta.UseCombinedFrames(4, 4, 19);
			m_CL.AddContent(ta);

			ta = new TextureAnimation(game, m_CL, m_content_path + "Elevator/Animations/Hands/", 0, false);

			// The elevator arrival composite uses the same Floor3 entrance frames, then the Floor2
			// stairs animation, then the elevator hands animation just registered (arguments 0 and
			// 18).
			ta = new TextureAnimation(game, m_CL, m_content_path + "Entrance/Animations/View1to2/", 1, false);
			ta.UseCombinedFrames(4, 4, 15);
			ta.AddAnimation((TextureAnimation)m_CL.GetContent("World/Floor2/Entrance/Animations/View1to2/"), 15, 30);
			ta.AddAnimation((TextureAnimation)m_CL.GetContent("World/Elevator/Animations/Hands/"), 0, 18);
			// m_path is switched to the Floor3 elevator path before AddContent, so this composite
			// carries a different path from the second Ascend scene even though both are built
			// from the Entrance View1to2 folder.
			ta.m_path = m_content_path + "Elevator/Animations/Hands/";
			m_CL.AddContent(ta);

			// Elevator ascend to Floor exit control is supported
			ta = new TextureAnimation(m_game, m_CL,
				"World/Elevator/Animations/HandsArrow/", 2, false);
			ta.UseCombinedFrames(4, 4, 19);
			m_CL.AddContent(ta);

			ta = new TextureAnimation(game, m_CL, m_content_path + "Elevator/Animations/HandsArrow/", 0, false);

			// This is built the same way as the hands composite above, but it ends with the
			// HandsArrow animation and carries the Floor3 HandsArrow path.
			ta = new TextureAnimation(game, m_CL, m_content_path + "Entrance/Animations/View1to2/", 1, false);
			ta.UseCombinedFrames(4, 4, 15);
			ta.AddAnimation((TextureAnimation)m_CL.GetContent("World/Floor2/Entrance/Animations/View1to2/"), 15, 30);
			ta.AddAnimation((TextureAnimation)m_CL.GetContent("World/Elevator/Animations/HandsArrow/"), 0, 18);
			ta.m_path = m_content_path + "Elevator/Animations/HandsArrow/";
			m_CL.AddContent(ta);

			// Room2 shadow animation
			ta = new TextureAnimation(m_game, m_CL,
				m_content_path + "Room2/Animations/Shadow/", 2, false);
			ta.UseCombinedFrames(4, 4, 28);
			m_CL.AddContent(ta);

			// OW_Office view transition animation
			ta = new TextureAnimation(m_game, m_CL,
				m_content_path + "OW_Office/Animations/View1to2/", 4, false);
			ta.UseCombinedFrames(4, 4, 50);
			m_CL.AddContent(ta);

			// Now create views, because view circuits must be connected
			Entrance_1 v_entrance_1 = new Entrance_1(m_game, this);
			// Every view must exist before SetupViews runs, because view Setup methods look up
			// other views by name with m_room.GetView. The locals themselves are not used again.
			Entrance_1_1 v_entrance_1_1 = new Entrance_1_1(m_game, this);
			Entrance_2 v_entrance_2 = new Entrance_2(m_game, this);
			Entrance_2_1 v_entrance_2_1 = new Entrance_2_1(m_game, this);
			Hallway_1 v_hallway_1 = new Hallway_1(m_game, this);
			Hallway_1_1 v_hallway_1_1 = new Hallway_1_1(m_game, this);
			Hallway_1_2 v_hallway_1_2 = new Hallway_1_2(m_game, this);
			Hallway_1_3 v_hallway_1_3 = new Hallway_1_3(m_game, this);
			Hallway_2 v_hallway_2 = new Hallway_2(m_game, this);
			Room1_1 v_room1_1 = new Room1_1(m_game, this);
			Room1_1_1 v_room1_1_1 = new Room1_1_1(m_game, this);
			Room1_1_1_1 v_room1_1_1_1 = new Room1_1_1_1(m_game, this);
			Room1_1_2 v_room1_1_2 = new Room1_1_2(m_game, this);
			MW_Office_1 v_MW_office_1 = new MW_Office_1(m_game, this);
			MW_Office_1_1 v_MW_office_1_1 = new MW_Office_1_1(m_game, this);
			MW_Office_1_1_1 v_MW_office_1_1_1 = new MW_Office_1_1_1(m_game, this);
			MW_Office_1_1_2 v_MW_office_1_1_2 = new MW_Office_1_1_2(m_game, this);
			MW_Office_1_1_2_1 v_MW_office_1_1_2_1 = new MW_Office_1_1_2_1(m_game, this);
			MW_Office_1_1_2_2 v_MW_office_1_1_2_2 = new MW_Office_1_1_2_2(m_game, this);
			MW_Office_1_2 v_MW_office_1_2 = new MW_Office_1_2(m_game, this);
			MW_Office_1_3 v_MW_office_1_3 = new MW_Office_1_3(m_game, this);
			MW_Office_2 v_MW_office_2 = new MW_Office_2(m_game, this);
			MW_Office_2_1 v_MW_office_2_1 = new MW_Office_2_1(m_game, this);
			MW_Office_2_1_1 v_MW_office_2_1_1 = new MW_Office_2_1_1(m_game, this);
			Room2_1 v_room2_1 = new Room2_1(m_game, this);
			Room2_1_1 v_room2_1_1 = new Room2_1_1(m_game, this);
			Room2_1_2 v_room2_1_2 = new Room2_1_2(m_game, this);
			Room2_1_2_1 v_room2_1_2_1 = new Room2_1_2_1(m_game, this);
			Room2_2 v_room2_2 = new Room2_2(m_game, this);
			Room2_2_1 v_room2_2_1 = new Room2_2_1(m_game, this);
			Room2_3 v_room2_3 = new Room2_3(m_game, this);
			OW_Office_1 v_OW_office_1 = new OW_Office_1(m_game, this);
			OW_Office_1_1 v_OW_office_1_1 = new OW_Office_1_1(m_game, this);
			OW_Office_1_3 v_OW_office_1_3 = new OW_Office_1_3(m_game, this);
			OW_Office_1_3_1 v_OW_office_1_3_1 = new OW_Office_1_3_1(m_game, this);
			OW_Office_1_3_2 v_OW_office_1_3_2 = new OW_Office_1_3_2(m_game, this);
			OW_Office_2 v_OW_office_2 = new OW_Office_2(m_game, this);
			OW_Office_3 v_OW_office_3 = new OW_Office_3(m_game, this);
			
			// Now all views are connected
			SetupViews();

            // sound effect for elevator, it is the same for floor3 that we use it from floor1 hallway
            m_elevator_ring = m_CL.LoadSound("World/Floor1/Hallway/Sound/elevator_ring");
            m_elevator_doors = m_CL.LoadSound("World/Floor1/Hallway/Sound/elevator_doors");

            // Play elevator ring if flag is set
            if (m_game.m_game_data.GetState("PlayElevatorSound") == "1")
            {
                // Reset flag
                m_game.m_game_data.SetState("PlayElevatorSound", "0");

                // Play elevator ring and doors
                m_game.PlaySound(m_elevator_ring, 0.5f);
                // The flag was set back to "0" just before these calls, so the sounds play once
                // for each time the flag is raised and not on every later load.
                m_game.PlaySound(m_elevator_doors, 0.7f);
            }

			// Play music scene 1
			m_game.m_game_data.SetState("Music", "1");
        }

        /// <summary>
        /// Nulls the two elevator sound references, then lets the base clear the rest of the area.
        /// </summary>
        public override void Clear()
        {
            m_elevator_ring = null;
            m_elevator_doors = null;

            base.Clear();
        }

        /// <summary>
        /// VolumeChanged has an empty case here, and like every other event it is passed on to the
        /// base.
        /// </summary>
        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "VolumeChanged":
                    break;
            }

            base.HandleEvent(s_event);
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);
        }

	}
}
