/*
 * Builds the fourth floor area: Load registers the transition animations, creates the entrance and
 * roof views, wires them with SetupViews, loads the elevator sounds and plays them once when the
 * PlayElevatorSound flag is set. Several animations are composites. They reuse frames from the
 * second floor entrance and from the shared elevator hand animations, so those sources are
 * registered in the content loader before the composites look them up with GetContent. Init then
 * raises the roof ambient event, and Clear releases the sounds before the base cleanup.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using SGSCore;

namespace Game.World.Areas
{
    public class Floor4 : Area
    {
        SoundEffect m_elevator_ring;
        SoundEffect m_elevator_doors;

        public Floor4()
        {
            m_content_path = "World/Floor4/";
            m_name = "Floor4";
        }

        public override void Load(Game game)
        {
            base.Load(game);
            
            TextureAnimation animation;

            // The second floor entrance transition is registered first because the composites
            // below take frame ranges from it by path.
            animation = new TextureAnimation(game, m_CL, "World/Floor2/Entrance/Animations/View1to2/", 4, false);
            animation.UseCombinedFrames(4, 4, 50);
            m_CL.AddContent(animation);

            // Starts with this floor's own 15 frames, then appends frames 15 to 49 of the second
            // floor transition to complete the move between entrance views.
            animation = new TextureAnimation(game, m_CL, m_content_path + "Entrance/Animations/View1to2/", 1, false);
            animation.UseCombinedFrames(4, 4, 15);
            animation.AddAnimation((TextureAnimation)m_CL.GetContent("World/Floor2/Entrance/Animations/View1to2/"), 15, 49);
            m_CL.AddContent(animation);

            animation = new TextureAnimation(m_game, m_CL, "World/Elevator/Animations/Hands/", 2, false);
            animation.UseCombinedFrames(4, 4, 19);
            m_CL.AddContent(animation);

            animation = new TextureAnimation(game, m_CL, m_content_path + "Elevator/Animations/Hands/", 0, false);

            // Builds 15 frames of this floor's entrance, then frames 15 to 30 of the second floor
            // transition, then hand frames 0 to 18, as one sequence.
            animation = new TextureAnimation(game, m_CL, m_content_path + "Entrance/Animations/View1to2/", 1, false);
            animation.UseCombinedFrames(4, 4, 15);
            animation.AddAnimation((TextureAnimation)m_CL.GetContent("World/Floor2/Entrance/Animations/View1to2/"), 15, 30);
            animation.AddAnimation((TextureAnimation)m_CL.GetContent("World/Elevator/Animations/Hands/"), 0, 18);
            // Set after the frames are added, so the composite carries this floor's Hands path
            // instead of the entrance path it was constructed with.
            animation.m_path = m_content_path + "Elevator/Animations/Hands/";
            m_CL.AddContent(animation);

            animation = new TextureAnimation(m_game, m_CL, "World/Elevator/Animations/HandsArrow/", 2, false);
            animation.UseCombinedFrames(4, 4, 19);
            m_CL.AddContent(animation);

            animation = new TextureAnimation(game, m_CL, m_content_path + "Elevator/Animations/HandsArrow/", 0, false);

            animation = new TextureAnimation(game, m_CL, m_content_path + "Entrance/Animations/View1to2/", 1, false);
            animation.UseCombinedFrames(4, 4, 15);
            animation.AddAnimation((TextureAnimation)m_CL.GetContent("World/Floor2/Entrance/Animations/View1to2/"), 15, 30);
            animation.AddAnimation((TextureAnimation)m_CL.GetContent("World/Elevator/Animations/HandsArrow/"), 0, 18);
            animation.m_path = m_content_path + "Elevator/Animations/HandsArrow/";
            m_CL.AddContent(animation);
            
            new World.Views.Floor4.Entrance_1(m_game, this);
            new World.Views.Floor4.Entrance_2(m_game, this);
            new World.Views.Floor4.Entrance_2_1(m_game, this);
            
            new World.Views.Floor4.Roof_1(m_game, this);
            new World.Views.Floor4.Roof_1_1(m_game, this);
            new World.Views.Floor4.Roof_1_2(m_game, this);
            new World.Views.Floor4.Roof_2(m_game, this);
                        
            // Runs after every view exists, so views can look up their neighbours while wiring
            // triggers.
            SetupViews();

            m_elevator_ring = m_CL.LoadSound("World/Floor1/Hallway/Sound/elevator_ring");
            m_elevator_doors = m_CL.LoadSound("World/Floor1/Hallway/Sound/elevator_doors");

            if (m_game.m_game_data.GetState("PlayElevatorSound") == "1")
            {
                // The flag is reset before playing, so the ring and door sounds play only on the
                // load that follows an elevator ride.
                m_game.m_game_data.SetState("PlayElevatorSound", "0");

                m_game.PlaySound(m_elevator_ring, 0.5f);
                m_game.PlaySound(m_elevator_doors, 0.7f);
            }

            m_game.m_game_data.SetState("Music", "1");
        }

        public override void Clear()
        {
            m_elevator_ring = null;
            m_elevator_doors = null;

            base.Clear();
        }

        public override void HandleEvent(string s_event)
        {
            base.HandleEvent(s_event);
        }

        public override void Init()
        {
            // The ambient event is raised before base.Init.
            HandleEvent("Floor4.Roof.PlayAmbient");

            base.Init();
        }

        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);
        }
    }
}
