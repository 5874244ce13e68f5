/*
 * Keeps one area current and replaces it by name. CreateArea turns a name into a new area object.
 * ChangeArea then clears the old area, makes the new one current, loads and initialises it, and
 * enters the named view. Events, updates and drawing pass straight to the current area.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Game.World
{
    /// <summary>
    /// Holds the area being played and swaps areas by name.
    /// </summary>
    public class GameWorld
    {
        public Area m_current_area;

        Game m_game;

        public GameWorld(Game game)
        {
            m_game = game;
        }

        /// <summary>
        /// Any name other than the six listed gives null, which ChangeArea reports on the console
        /// and then ignores.
        /// </summary>
        static Area CreateArea(string name)
        {
            switch (name)
            {
                case "Room1":
                    return new Areas.Room1();
                case "Floor0":
                    return new Areas.Floor0();
                case "Floor1":
                    return new Areas.Floor1();
                case "Floor2":
                    return new Areas.Floor2();
                case "Floor3":
                    return new Areas.Floor3();
                case "Floor4":
                    return new Areas.Floor4();
            }
            return null;
        }

        public void ChangeArea(string area, string view)
        {
            Area next = CreateArea(area);
            if (next == null)
            {
                Console.WriteLine("GameWorld.ChangeArea: no area " + area);
                return;
            }
            // The old area is cleared only after the new name has proved valid, so an unknown name
            // leaves the current area playing.
            Clear();
            // The new area is current before it loads, because view setups ask for its name.
            m_current_area = next;
            next.Load(m_game);
            next.Init();
            next.EnterView(next.GetView(view));
        }

        public void Clear()
        {
            if (m_current_area != null)
                m_current_area.Clear();
            m_current_area = null;
        }

        public void HandleEvent(string s_event)
        {
            if (m_current_area != null)
                m_current_area.HandleEvent(s_event);
        }

        /// <summary>
        /// Unlike HandleEvent, this method, Update and Draw have no null check, so an area must be
        /// current, set by ChangeArea, before any of them is called.
        /// </summary>
        public bool HandleUseEvent(string s_event)
        {
            return m_current_area.HandleUseEvent(s_event);
        }

        public void Update(TimeSpan elapsed)
        {
            m_current_area.Update(elapsed);
        }

        public void Draw(SpriteBatch SB)
        {
            m_current_area.Draw(SB);
        }
    }
}
