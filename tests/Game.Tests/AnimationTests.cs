/*
 * Drives TextureAnimation objects directly, with no game loop running. Build gives each one a 4 by
 * 4 sheet layout and 10 frames per second, and registers it in the content loader. Each
 * Update(TICK) then advances it by one frame. The tests check the end frame of combined
 * animations, forward, reverse and ping-pong playback with the stop after the end, and lookup by
 * path.
 */
using System;
using SGSCore;
using Xunit;

namespace GameTests
{
    public class AnimationTests : IDisposable
    {
        // Exposes the frame being shown.
        class Probe : Game.TextureAnimation
        {
            public Probe(Game.Game game, SGSContentLoader CL, string path, uint type)
                : base(game, CL, path, type, false)
            {
            }

            public int Frame { get { return m_current_frame; } }
        }

        /// <summary>
        /// One tenth of a second, which at the 10 FPS set in Build is exactly one frame per Update.
        /// </summary>
        static readonly TimeSpan TICK = TimeSpan.FromSeconds(0.1);

        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own game and content
        /// loader, and Dispose releases that game afterwards.
        /// </summary>
        Game.Game m_game = new Game.Game();
        SGSContentLoader m_CL;

        public AnimationTests()
        {
            m_CL = new SGSContentLoader(m_game);
        }

        public void Dispose()
        {
            m_game.Dispose();
        }

        Probe Build(string path, uint type, int frames)
        {
            Probe anim = new Probe(m_game, m_CL, path, type);
            anim.UseCombinedFrames(4, 4, frames);
            anim.SetFPS(10);
            // Registering the animation under its path is what lets GetContent return it for the
            // appended ranges and for the lookup test.
            m_CL.AddContent(anim);
            return anim;
        }

        [Fact]
        public void CombinedAndAppendedFramesSpanTheirRanges()
        {
            // Fifty frames are numbered 0 to 49, so the end frame is the last index.
            Assert.Equal(49u, Build("Entrance/", 2, 50).m_end_frame);
            Build("Hands/", 2, 19);

            Probe combined = Build("Combined/", 1, 15);
            combined.AddAnimation((Game.TextureAnimation)m_CL.GetContent("Entrance/"), 15, 30);
            combined.AddAnimation((Game.TextureAnimation)m_CL.GetContent("Hands/"), 0, 18);
            // Ranges count both ends: 15 own frames (0 to 14), Entrance frames 15 to 30 (16
            // frames) and Hands frames 0 to 18 (19 frames) make 50 frames, so the end frame is 49.
            Assert.Equal(49u, combined.m_end_frame);

            // A path with no frames plays and stops at once.
            Probe empty = new Probe(m_game, m_CL, "Nothing/", 0);
            empty.Play();
            empty.Update(TICK);
            Assert.Equal(Game.Animation2D.ANIM_STATE.ANIM_STATE_STOPPED, empty.m_state);
        }

        [Fact]
        public void PlaysForwardOrBackwardAndStopsAfterTheLastFrame()
        {
            Probe anim = Build("Walk/", 2, 5);
            anim.Play();
            Assert.Equal(0, anim.Frame);
            for (int i = 0; i < 4; i++)
                anim.Update(TICK);
            Assert.Equal(4, anim.Frame);
            Assert.Equal(Game.Animation2D.ANIM_STATE.ANIM_STATE_PLAYING, anim.m_state);
            // The fifth tick finds no frame after 4, so the animation stops and keeps showing its
            // last frame.
            anim.Update(TICK);
            Assert.Equal(Game.Animation2D.ANIM_STATE.ANIM_STATE_STOPPED, anim.m_state);
            Assert.Equal(4, anim.Frame);

            anim.m_reverse = true;
            anim.Play();
            Assert.Equal(4, anim.Frame);
            anim.Update(TICK);
            Assert.Equal(3, anim.Frame);
            for (int i = 0; i < 4; i++)
                anim.Update(TICK);
            Assert.Equal(Game.Animation2D.ANIM_STATE.ANIM_STATE_STOPPED, anim.m_state);
            Assert.Equal(0, anim.Frame);
        }

        [Fact]
        public void PingPongRunsBackToTheFirstFrameBeforeStopping()
        {
            Probe anim = Build("Ghost/", (uint)Game.Animation2D.ANIM_TYPE.PING_PONG, 3);
            anim.Play();
            // With three frames the path is 0, 1, 2, 1, 0. Two ticks reach 2, the third turns
            // back, and the fifth stops at 0.
            anim.Update(TICK);
            anim.Update(TICK);
            Assert.Equal(2, anim.Frame);
            anim.Update(TICK);
            Assert.Equal(1, anim.Frame);
            anim.Update(TICK);
            anim.Update(TICK);
            Assert.Equal(Game.Animation2D.ANIM_STATE.ANIM_STATE_STOPPED, anim.m_state);
            Assert.Equal(0, anim.Frame);
        }

        [Fact]
        public void GetContentOfAMissingKeyIsNull()
        {
            Build("Known/", 2, 1);
            Assert.NotNull(m_CL.GetContent("Known/"));
            Assert.Null(m_CL.GetContent("Unknown/"));
        }
    }
}
