using System.Collections.Generic;

namespace Game.GameData
{
    /// <summary>
    /// The saved game: the story flags (the tutorial step among them), the owned item ids, and
    /// the area and view to resume at.
    /// </summary>
    public class GameData
    {
        public List<GameState> m_states = new List<GameState>();
        public List<string> m_items = new List<string>();
        public string m_area = "Room1";
        public string m_view = "Room1_1";

        /// <summary>
        /// An unset flag reads "".
        /// </summary>
        public string GetState(string id)
        {
            for (int i = 0; i < m_states.Count; i++)
                if (m_states[i].m_id == id)
                    return m_states[i].m_state;
            return "";
        }

        public void SetState(string id, string state)
        {
            for (int i = 0; i < m_states.Count; i++)
                if (m_states[i].m_id == id)
                {
                    m_states[i] = new GameState(id, state);
                    return;
                }
            m_states.Add(new GameState(id, state));
        }
    }
}
