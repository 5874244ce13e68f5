/*
 * Wraps a private XNA ContentManager, so each owner (Area makes one in Load) can release its own
 * assets in one call. It also keeps animations in a dictionary keyed by path, for later lookup.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace SGSCore
{
    /// <summary>
    /// Loads assets through its own XNA ContentManager and keeps shared animations by path.
    /// </summary>
    public class SGSContentLoader
    {
        ContentManager m_CM;
        Dictionary<string, object> m_content = new Dictionary<string, object>();

        public SGSContentLoader(Microsoft.Xna.Framework.Game game)
        {
            // The separate manager shares the game's services and root directory, so Unload here
            // leaves Game.Content alone.
            m_CM = new ContentManager(game.Services, game.Content.RootDirectory);
        }

        public Texture2D LoadTexture(string name)
        {
            return m_CM.Load<Texture2D>(name);
        }

        public SpriteFont LoadFont(string name)
        {
            return m_CM.Load<SpriteFont>(name);
        }

        public SoundEffect LoadSound(string name)
        {
            return m_CM.Load<SoundEffect>(name);
        }

        public Video LoadVideo(string name)
        {
            return m_CM.Load<Video>(name);
        }

        /// <summary>
        /// Stores the animation under its m_path as it is now.
        /// </summary>
        public void AddContent(Game.Animation2D animation)
        {
            // Indexer assignment replaces any animation already stored under the same path instead
            // of throwing.
            m_content[animation.m_path] = animation;
        }

        public object GetContent(string path)
        {
            object content;
            // A missing path leaves content null, so callers get null rather than an exception.
            m_content.TryGetValue(path, out content);
            return content;
        }

        public void Unload()
        {
            // The dictionary is emptied together with the manager, so no stored animation outlives
            // the content it was loaded from.
            m_content.Clear();
            m_CM.Unload();
        }
    }
}
