namespace Game
{
    /// <summary>
    /// Settings kept between runs, written by Game.SaveSettings: the sound volume from 0 to 10
    /// and whether the extras have been unlocked.
    /// </summary>
    public class GameSettings
    {
        public int m_sound_volume = 10;
        public bool m_extras_unlocked;
    }
}
