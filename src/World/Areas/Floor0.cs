/*
 * Builds the Floor0 area. On Load it registers elevator and room animations with the area's
 * content loader m_CL, several of them spliced from frames of animations loaded from other floors'
 * folders. It then constructs the area's views and calls SetupViews. It also loads two elevator
 * sounds, plays them once when the shared game-state flag PlayElevatorSound is "1", and sets the
 * Music state. The remaining overrides only drop the sound references or defer to Area.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System;

using Game.World.Views.Floor0;

namespace Game.World.Areas
{
    public class Floor0 : Area
    {
        private Microsoft.Xna.Framework.Audio.SoundEffect m_elevator_ring;
        private Microsoft.Xna.Framework.Audio.SoundEffect m_elevator_doors;
        
        #region Constructor
        public Floor0() : base()
        {
            // Content keys built below prefix this folder, so m_content_path +
            // "Entrance/Animations/View1to2/" resolves under World/Floor0/.
            m_content_path = "World/Floor0/";
            m_name = "Floor0";
        }
        #endregion

        public override void Load(Game game)
        {
            base.Load(game);
            // The Floor2 View1to2 animation is added to m_CL first because the later animations
            // pull frame ranges out of it through GetContent. Reordering these blocks would make
            // those lookups run before the source is registered.
            TextureAnimation a = new TextureAnimation(game, m_CL, "World/Floor2/Entrance/Animations/View1to2/", 4, false);
            a.UseCombinedFrames(4, 4, 50);
            m_CL.AddContent(a);

            a = new TextureAnimation(game, m_CL, m_content_path + "Entrance/Animations/View1to2/", 1, false);
            a.UseCombinedFrames(4, 4, 15);
            // Combines this floor's own 15 combined frames with frames 15 to 49 of the Floor2
            // animation registered just above.
            a.AddAnimation((TextureAnimation)m_CL.GetContent("World/Floor2/Entrance/Animations/View1to2/"), 15, 49);
            m_CL.AddContent(a);

            a = new TextureAnimation(m_game, m_CL, "World/Elevator/Animations/Hands/", 2, false);
            a.UseCombinedFrames(4, 4, 19);
            m_CL.AddContent(a);
            a = new TextureAnimation(game, m_CL, m_content_path + "Elevator/Animations/Hands/", 0, false);

            a = new TextureAnimation(game, m_CL, m_content_path + "Entrance/Animations/View1to2/", 1, false);
            a.UseCombinedFrames(4, 4, 15);
            a.AddAnimation((TextureAnimation)m_CL.GetContent("World/Floor2/Entrance/Animations/View1to2/"), 15, 30);
            a.AddAnimation((TextureAnimation)m_CL.GetContent("World/Elevator/Animations/Hands/"), 0, 18);
            // The animation is built from the View1to2 path, but m_path is replaced before
            // AddContent. The splice (own frames, Floor2 frames 15 to 30, then Hands frames 0 to
            // 18) is therefore stored under the Hands path.
            a.m_path = m_content_path + "Elevator/Animations/Hands/";
            m_CL.AddContent(a);

            //HandsArrow
            a = new TextureAnimation(m_game, m_CL,  "World/Elevator/Animations/HandsArrow/", 2, false);
            a.UseCombinedFrames(4, 4, 19);
            m_CL.AddContent(a);
            a = new TextureAnimation(game, m_CL, m_content_path + "Elevator/Animations/HandsArrow/", 0, false);

            a = new TextureAnimation(game, m_CL, m_content_path + "Entrance/Animations/View1to2/", 1, false);
            a.UseCombinedFrames(4, 4, 15);
            a.AddAnimation((TextureAnimation)m_CL.GetContent("World/Floor2/Entrance/Animations/View1to2/"), 15, 30);

            a.AddAnimation((TextureAnimation)m_CL.GetContent("World/Elevator/Animations/HandsArrow/"), 0, 18);
            // Same splice as the Hands variant, but it ends with HandsArrow frames 0 to 18 and is
            // stored under the HandsArrow path.
            a.m_path = m_content_path + "Elevator/Animations/HandsArrow/";
            m_CL.AddContent(a);

            a = new TextureAnimation(m_game, m_CL, m_content_path + "Room1/Animations/Wallace/", 7, false);
            a.UseCombinedFrames(4, 4, 101);
            m_CL.AddContent(a);

            //stop valve
            a = new TextureAnimation(m_game, m_CL, m_content_path + "Room1/Animations/Vavle/", 7, false);
            a.UseCombinedFrames(4, 4, 100);
            m_CL.AddContent(a);
            
            // The view objects are not kept in locals here, and SetupViews runs only after every
            // one of them has been constructed.
            new Entrance_1(m_game, this);
            new Entrance_2(m_game, this);
            new Entrance_2_1(m_game, this);
            new Room1_1(m_game, this);
            new Room1_2(m_game, this);
            new Room2_1(m_game, this);
            new Room2_1_1(m_game, this);
            new Room2_2(m_game, this);
            new Room2_3(m_game, this);

            SetupViews();

            m_elevator_ring = m_CL.LoadSound("World/Floor1/Hallway/Sound/elevator_ring");
            m_elevator_doors = m_CL.LoadSound("World/Floor1/Hallway/Sound/elevator_doors");
            // The flag is reset to "0" before the sounds play. The ring and the doors therefore
            // play once each time the flag is set to "1", not on every later load of this area.
            if (m_game.m_game_data.GetState("PlayElevatorSound")=="1")
            {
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
