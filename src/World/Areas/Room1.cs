/*
 * Builds the apartment area: it sets the folder its content comes from, loads two non-repeating
 * transition animations into the area's content loader, creates its two views and sets the
 * game-data state "Music" to "1".
 */
using SGSCore;
using Game.World.Views.Room1;

namespace Game.World.Areas
{
    // Apartment: the bathtub room and the room with the note and the front door.
    public class Room1 : Area
    {
        public Room1()
        {
            m_content_path = "World/Room1/";
            m_name = "Room1";
        }

        public override void Load(Game game)
        {
            base.Load(game);

            TextureAnimation A = new TextureAnimation(game, m_CL, m_content_path + "Animations/View1to2/", (uint)Animation2D.ANIM_TYPE.NO_REPEAT, false);
            A.UseCombinedFrames(4, 4, 25);
            m_CL.AddContent(A);

            A = new TextureAnimation(game, m_CL, m_content_path + "Animations/View1to2_empty/", (uint)Animation2D.ANIM_TYPE.NO_REPEAT, false);
            A.UseCombinedFrames(4, 4, 25);
            m_CL.AddContent(A);

            // Each view registers itself with this area in the View constructor, so the new
            // objects need no variable; both must exist before SetupViews runs.
            new Room1_1(m_game, this);
            new Room1_2(m_game, this);

            SetupViews();

            m_game.m_game_data.SetState("Music", "1");
        }
    }
}
