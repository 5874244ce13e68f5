/*
 * Builds the Floor2 area on load. After the base load it registers the area's texture animations
 * with the content list m_CL, constructs the views for the entrance, hallway, offices, admin and
 * Room1, and calls SetupViews once all of them exist. Two of the animations are composites built
 * from animations registered earlier in the same method, so the order of registration matters.
 * Load also plays the elevator arrival sounds once when the game state asks for them, and it
 * selects music state "2". Clear drops the sound references before the base cleanup, and the other
 * overrides pass straight to Area.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SGSCore;
using Game.World.Views.Floor2;

namespace Game.World.Areas
{
    public class Floor2 : Area
    {
        SoundEffect m_elevator_ring;
        SoundEffect m_elevator_doors;

        // CONSTRUCTOR
        public Floor2() : base()
        {
            m_content_path = "World/Floor2/";
            m_name = "Floor2";
        }

        // METHODS
        public override void Load(Game game)
        {
            // The base load runs first. The code below uses m_CL and m_game, and neither is
            // assigned in this class.
            base.Load(game);

            // HANDLE ANIMATION TEXTURES
            TextureAnimation animation = new TextureAnimation(game, m_CL, m_content_path + "Entrance/Animations/View1to2/", (uint)Animation2D.ANIM_TYPE.NO_REPEAT_HOLD, false);
            animation.UseCombinedFrames(4, 4, 50);
            m_CL.AddContent(animation);

            // The shared elevator hands animation sits under World/Elevator rather than this
            // floor's content path. It must be added before the composite below looks it up by
            // that path.
            animation = new TextureAnimation(m_game, m_CL, "World/Elevator/Animations/Hands/", (uint)Animation2D.ANIM_TYPE.NO_REPEAT, false);
            animation.UseCombinedFrames(4, 4, 19);
            m_CL.AddContent(animation);

            animation = new TextureAnimation(game, m_CL, m_content_path + "Elevator/Animations/Hands/", (uint)Animation2D.ANIM_TYPE.NONE, false);
            // This is the composite for arriving by elevator. Through AddAnimation it takes frames
            // from the entrance transition and from the shared hands animation, and both are
            // fetched back from m_CL by path.
            animation = new TextureAnimation(game, m_CL, m_content_path + "Entrance/Animations/View1to2/", (uint)Animation2D.ANIM_TYPE.REPEAT, false);
            animation.UseCombinedFrames(4, 4, 15);
            animation.AddAnimation((TextureAnimation)m_CL.GetContent(m_content_path + "Entrance/Animations/View1to2/"), 15, 30);
            animation.AddAnimation((TextureAnimation)m_CL.GetContent("World/Elevator/Animations/Hands/"), 0, 18);
            // The composite was constructed with the entrance transition path. Resetting m_path
            // before AddContent gives it this floor's Elevator/Animations/Hands key instead.
            animation.m_path = m_content_path + "Elevator/Animations/Hands/";
            m_CL.AddContent(animation);

            // The hands-with-arrow variant follows the same pattern: the shared animation is
            // registered first so the composite below can fetch it.
            animation = new TextureAnimation(m_game, m_CL, "World/Elevator/Animations/HandsArrow/", (uint)Animation2D.ANIM_TYPE.NO_REPEAT, false);
            animation.UseCombinedFrames(4, 4, 19);
            m_CL.AddContent(animation);

            animation = new TextureAnimation(game, m_CL, m_content_path + "Elevator/Animations/HandsArrow/", (uint)Animation2D.ANIM_TYPE.NONE, false);
            animation = new TextureAnimation(game, m_CL, m_content_path + "Entrance/Animations/View1to2/", (uint)Animation2D.ANIM_TYPE.REPEAT, false);
            animation.UseCombinedFrames(4, 4, 15);
            animation.AddAnimation((TextureAnimation)m_CL.GetContent(m_content_path + "Entrance/Animations/View1to2/"), 15, 30);
            animation.AddAnimation((TextureAnimation)m_CL.GetContent("World/Elevator/Animations/HandsArrow/"), 0, 18);
            animation.m_path = m_content_path + "Elevator/Animations/HandsArrow/";
            m_CL.AddContent(animation);

            animation = new TextureAnimation(game, m_CL, m_content_path + "SGS_Office/Animations/Doll/", (uint)Animation2D.ANIM_TYPE.REPEAT, false);
            animation.UseCombinedFrames(4, 4, 7);
            m_CL.AddContent(animation);

            animation = new TextureAnimation(game, m_CL, m_content_path + "Room1/Animations/View1to2/", (uint)Animation2D.ANIM_TYPE.NO_REPEAT, false);
            animation.UseCombinedFrames(4, 4, 25);
            m_CL.AddContent(animation);

            animation = new TextureAnimation(game, m_CL, m_content_path + "Room1/Animations/View1to3/", (uint)Animation2D.ANIM_TYPE.NO_REPEAT, false);
            animation.UseCombinedFrames(4, 4, 26);
            m_CL.AddContent(animation);

            animation = new TextureAnimation(game, m_CL, m_content_path + "Room1/Animations/View2to4/", (uint)Animation2D.ANIM_TYPE.NO_REPEAT, false);
            animation.UseCombinedFrames(4, 4, 26);
            m_CL.AddContent(animation);

            animation = new TextureAnimation(game, m_CL, m_content_path + "Room1/Animations/View3to4/", (uint)Animation2D.ANIM_TYPE.NO_REPEAT, false);
            animation.UseCombinedFrames(4, 4, 26);
            m_CL.AddContent(animation);

            animation = new TextureAnimation(game, m_CL, m_content_path + "Hallway/Animations/Ghost/", (uint)Animation2D.ANIM_TYPE.PING_PONG, false);
            animation.UseCombinedFrames(4, 4, 40);
            m_CL.AddContent(animation);

            // ADD VIEWS
            new Entrance_1(m_game, this);
            new Entrance_1_1(m_game, this);
            new Entrance_2(m_game, this);
            new Entrance_2_1(m_game, this);

            new Hallway_1(m_game, this);
            new Hallway_1_1(m_game, this);
            new Hallway_1_1_1(m_game, this);
            new Hallway_2(m_game, this);

            new SGS_Office_1(m_game, this);
            new SGS_Office_1_1(m_game, this);
            new SGS_Office_1_1_1(m_game, this);
            new SGS_Office_1_2(m_game, this);
            new SGS_Office_2(m_game, this);

            new Admin_1(m_game, this);
            new Admin_1_1(m_game, this);
            new Admin_2(m_game, this);

            new Room1_1(m_game, this);
            new Room1_2(m_game, this);
            new Room1_3(m_game, this);
            new Room1_4(m_game, this);

            // This runs only after every view exists, because view Setup methods such as those in
            // this document resolve neighbouring views by name through GetView.
            SetupViews();

            // LOAD SOUND
            m_elevator_ring = m_CL.LoadSound("World/Floor1/Hallway/Sound/elevator_ring");
            m_elevator_doors = m_CL.LoadSound("World/Floor1/Hallway/Sound/elevator_doors");

            // The flag is reset to "0" before the sounds play. Reloading the area therefore does
            // not repeat the ring and the doors until something sets the flag to "1" again.
            if (m_game.m_game_data.GetState("PlayElevatorSound") == "1")
            {
                m_game.m_game_data.SetState("PlayElevatorSound", "0");

                m_game.PlaySound(m_elevator_ring, 0.5f);
                m_game.PlaySound(m_elevator_doors, 0.7f);
            }

            // SET MUSIC
            m_game.m_game_data.SetState("Music", "2");
        }
        public override void Clear()
        {
            // Only the references are dropped here; Load fetches the sounds again through m_CL.
            m_elevator_ring = null;
            m_elevator_doors = null;

            base.Clear();
        }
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
