/*
 * A serializable value pairing an id string with a state string, both set by the constructor.
 */
using System;

namespace Game
{
    [Serializable]
    public struct GameState
    {
        public string m_id;
        public string m_state;

        public GameState(string id, string state)
        {
            m_id = id;
            m_state = state;
        }
        
    }

}
