/*
 * Drives the game from power-on through the intro and main menu, feeding GameRunner a script of
 * waits and presses and checking the printed lines by frame number. Each test gets its own storage
 * folder, which UnlockExtras can fill with settings before a run. Guide.IsTrialMode and
 * XNA_GAMERTAG are process-wide, so tests that change them restore them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace GameTests
{
    public class StartTests
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test starts with no settings or saves from
        /// another.
        /// </summary>
        string m_storage = GameRunner.NewStorage();

        [Fact]
        public void TrialIntroCannotBeSkippedAndEndsInTheMenu()
        {
            // A and Start are pressed early in the trial intro; the menu showing only after frame
            // 7000 proves they did not skip it.
            List<string> lines = GameRunner.Play("wait 400\nPad.A\nA\nPad.Start\n" + GameRunner.WAIT_INTRO);
            Assert.True(GameRunner.FrameOf(lines, "Intro/logo_part2") > 0);
            Assert.True(GameRunner.FrameOf(lines, "\"> NEW GAME\" | \"OPTIONS\" | \"EXIT\"") > 7000);
        }

        [Fact]
        public void FullVersionIntroIsSkippedWithA()
        {
            // Restored in finally so later tests still run the unskippable trial intro.
            Guide.IsTrialMode = false;
            try
            {
                List<string> lines = GameRunner.Play("wait 10\nPad.A\nwait 10\nPad.A\nwait 10\n");
                int menu = GameRunner.FrameOf(lines, "> NEW GAME");
                Assert.InRange(menu, 1, 40);
                Assert.Equal(-1, GameRunner.FrameOf(lines, "Intro/logo"));
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void VolumeStaysInRangeAndSurvivesARestart()
        {
            string options = GameRunner.WAIT_INTRO + "Down\nA\n";
            // The volume must show 10 and 0 but never 11 or -1, so it stops at both ends; the last
            // two Rights after reaching 0 leave it at 2.
            List<string> lines = GameRunner.Play(options + "Right\nRight\n" + string.Concat(System.Linq.Enumerable.Repeat("Left\n", 12)) + "Right\nRight\nB\n");
            Assert.True(GameRunner.FrameOf(lines, "< 10 >") > 0);
            Assert.True(GameRunner.FrameOf(lines, "< 0 >") > 0);
            Assert.Equal(-1, GameRunner.FrameOf(lines, "< 11 >"));
            Assert.Equal(-1, GameRunner.FrameOf(lines, "< -1 >"));

            // Same storage folder, so this run reads back the volume the first run kept.
            lines = GameRunner.Play(options);
            Assert.True(GameRunner.FrameOf(lines, "SOUND VOLUME  < 2 >") > 0);
        }

        void UnlockExtras()
        {
            Directory.CreateDirectory(m_storage);
            // Extras unlocked makes the EXTRAS entry reachable with Down, Down, A.
            File.WriteAllText(Path.Combine(m_storage, "settings.xml"),
                "<GameSettings><m_sound_volume>10</m_sound_volume><m_extras_unlocked>true</m_extras_unlocked></GameSettings>");
        }

        [Fact]
        public void ExtrasShowTheCodeOfTheSignedInGamer()
        {
            UnlockExtras();
            Environment.SetEnvironmentVariable("XNA_GAMERTAG", "AB");
            try
            {
                List<string> lines = GameRunner.Play(GameRunner.WAIT_INTRO + "Down\nDown\nA\nwait 5\nB\nwait 5\n");
                int extras = GameRunner.FrameOf(lines, "Name: AB\\nCode: 1194");
                Assert.True(extras > 0);
                Assert.True(GameRunner.FrameOf(lines, "\"EXTRAS\"") < extras);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XNA_GAMERTAG", null);
            }
        }

        [Fact]
        public void ExtrasWithoutAGamerCloseWithAMessage()
        {
            UnlockExtras();
            // The second A answers the message box, which the game prints as answer 0.
            List<string> lines = GameRunner.Play(GameRunner.WAIT_INTRO + "Down\nDown\nA\nwait 5\nA\nwait 5\n");
            Assert.True(GameRunner.FrameOf(lines, "A signed in gamer profile is required for this feature.") > 0);
            Assert.Equal(-1, GameRunner.FrameOf(lines, "CREDENTIALS"));
            Assert.True(GameRunner.FrameOf(lines, "message box answered: 0") > 0);
        }
    }
}
