using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Audio;

namespace GameTests
{
    /// <summary>
    /// Plays a script as GameRunner.Play does, then reads the game as the script left it.
    /// </summary>
    static class Floor0Runner
    {
        public static T PlayAndRead<T>(string script, Func<Game.Game, T> read)
        {
            T value = default(T);
            GameRunner.Play(new StringReader(script), null, game => value = read(game));
            return value;
        }

        // The wheel loop of the valve close-up.
        public static SoundState WheelState(Game.Game game)
        {
            Game.World.View valve = game.m_world.m_current_area.GetView("Room2_1_1");
            FieldInfo field = valve.GetType().GetField("m_wheel_inst", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((SoundEffectInstance)field.GetValue(valve)).State;
        }
    }
}
