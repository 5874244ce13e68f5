/*
 * Wraps an XNA VideoPlayer to play one video once and draw its current frame over the game's view
 * rectangle. The constructor creates the player, Load sets the video, and Play needs Load to have
 * run first. Clear disposes the player, and after that Play does nothing, Finished reports false
 * and Draw returns early.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

using Game.World;
using SGSCore;

namespace Game
{
    public class Movie
    {
		public Microsoft.Xna.Framework.Media.Video       m_video;
		public Microsoft.Xna.Framework.Media.VideoPlayer m_video_player;

        public Movie()
        {
            m_video_player      = new Microsoft.Xna.Framework.Media.VideoPlayer();
        }
        public void Load( SGSContentLoader CL, string path )
        {
            m_video             = CL.LoadVideo( path );
        }
        public void Play()
        {
            if ( m_video_player != null )
            {
                m_video_player.IsLooped = false;
                // Looping is switched off before each Play so that the player stops at the end of
                // the video, which is what Finished checks.
                m_video_player.Play( m_video );
            }
        }
        public bool Finished()
        {
            if ( m_video_player != null )
            {
                // A non-looping player settles in Stopped once its video ends, so that state is
                // read as completion.
                if ( m_video_player.State == MediaState.Stopped )
                    return true;
            }
            return false;
        }
        public virtual void Clear()
        {
            m_video = null;
            if ( m_video_player != null )
            {
                // The player is disposed and set to null so that later calls fall into the null
                // guards instead of touching a disposed object.
                m_video_player.Dispose();
                m_video_player = null;
            }
        }
        public virtual void Update( TimeSpan elapsed )
        {
        }
        public virtual void Draw( SpriteBatch SB, Color color )
        {
            if ( m_video_player == null )
            {
                return;
            }

		    SB.Begin( SpriteBlendMode.AlphaBlend );
			// GetTexture gives the frame current at draw time. That frame is stretched over
			// Game.VIEW_RECT and tinted by color.
			SB.Draw( m_video_player.GetTexture(), Game.VIEW_RECT, color );
			SB.End();
        }
    }
}
