/*
 * Plays scripted input through GameRunner, starting from a new game or a hand-written save, and
 * checks the order in which pictures and texts appear in the returned frame lines. The runs cover
 * walking between Room1's two views, the tutorial keeping hotspots inert, taking and examining the
 * note, combining the cranks and returning from the menu. FrameOf results are compared as frame
 * positions, and -1 means the text never appeared. The last test checks GameData flags without
 * running a game.
 */
using System.Collections.Generic;
using Xunit;

namespace GameTests
{
    public class ApartmentTests
    {
        /// <summary>
        /// Each test instance calls NewStorage for its own storage folder, and
        /// TwoCranksCombineIntoOne writes its save there.
        /// </summary>
        string m_storage = GameRunner.NewStorage();

        [Fact]
        public void NewGameWalksBetweenTheTwoRooms()
        {
            List<string> lines = GameRunner.Play(GameRunner.NEW_GAME + "Right\nwait 60\nLeft\nwait 60\n");
            int room1 = GameRunner.FrameOf(lines, "World/Room1/view1");
            int walk = GameRunner.FrameOf(lines, "World/Room1/Animations/View1to2/", room1);
            // The trailing space makes this match the plain view2 picture only, not view2_no_note.
            int room2 = GameRunner.FrameOf(lines, "World/Room1/view2 ", walk);
            Assert.True(room1 > 0 && walk > room1 && room2 > walk);
            // Searching from room2 onward requires a second view1 picture, which is the walk back
            // after Left.
            Assert.True(GameRunner.FrameOf(lines, "World/Room1/view1", room2) > room2);
        }

        [Fact]
        public void BathtubAndDoorWaitForTheTutorial()
        {
            // The bathtub under the cursor, then the door of Room1_2.
            List<string> lines = GameRunner.Play(GameRunner.NEW_GAME + "Pad.LeftThumbstickDown 5\nA\nwait 3\nPad.LeftThumbstickUp 5\n" +
                "Right\nwait 60\nPad.LeftThumbstickRight 30\nA\nwait 10\n");
            // All three must stay absent: neither the bathtub's text nor the zoom or use cursor
            // may show up while the new game's tutorial runs.
            Assert.Equal(-1, GameRunner.FrameOf(lines, "This black water"));
            Assert.Equal(-1, GameRunner.FrameOf(lines, "cursor_zoom"));
            Assert.Equal(-1, GameRunner.FrameOf(lines, "cursor_use |"));
        }

        [Fact]
        public void TheNoteIsTakenExaminedAndEndsTheTutorial()
        {
            List<string> lines = GameRunner.Play(GameRunner.NEW_GAME + GameRunner.TAKE_NOTE + "A\nwait 3\nX\nA\nDown\nA\nwait 3\nB\nB\n" +
                "Left\nwait 60\nA\nwait 3\nA\nwait 3\nA\nwait 3\n");
            int ask = GameRunner.FrameOf(lines, "\"Note\" | HUD/a_button | \"PICK UP\"");
            // The note's hotspot is disabled under the cursor, which goes back to its plain look.
            int taken = GameRunner.FrameOf(lines, "World/Room1/view2_no_note | World/Room1/view2 | HUD/navigator | \"The note is in your inventory. Press X to open it.\" | HUD/cursor_idle");
            int examined = GameRunner.FrameOf(lines, "Inventory/Items/Note01/note_hurry_up_examine");
            int bathtub = GameRunner.FrameOf(lines, "\"This black water is where I came from.\"");
            // Each search starts from the beginning of the run, so this chain of comparisons is
            // what enforces the order ask, taken, examined, bathtub.
            Assert.True(ask > 0 && taken > ask && examined > taken && bathtub > examined);
            Assert.True(GameRunner.FrameOf(lines, "\"I can't go back. There must be some kind of purpose to why I'm here.\"") > bathtub);
            // Room1_1 heard the pickup while Room1_2 was shown: its walk back has no note in it.
            Assert.True(GameRunner.FrameOf(lines, "World/Room1/Animations/View1to2_empty/") > examined);
        }

        [Fact]
        public void UsingTheNoteHereGetsThePlainReply()
        {
            List<string> lines = GameRunner.Play(GameRunner.NEW_GAME + GameRunner.TAKE_NOTE + "A\nwait 3\nX\nA\nA\nwait 3\n");
            Assert.True(GameRunner.FrameOf(lines, "\"That doesn't work here.\"") > 0);
        }

        [Fact]
        public void TwoCranksCombineIntoOne()
        {
            // The save gives area Room1, view Room1_1, three inventory items in that order, then
            // flag key and value pairs. TutorialState 0 starts the game after the tutorial.
            GameRunner.WriteSave(m_storage, "Room1", "Room1_1", new string[] { "Crank01", "Note01", "Crank02" }, "TutorialState", "0");
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "X\nA\nDown\nDown\nA\nRight\nRight\nA\nwait 3\n" +
                "Right\nA\nDown\nDown\nA\nA\nwait 3\n");
            int combined = GameRunner.FrameOf(lines, "Inventory/Items/Crank03/crank_both | \"Crank\"");
            Assert.True(combined > 0);
            // Crank01 never appears after Crank03 is shown, so combining the cranks removed it
            // from the inventory.
            Assert.Equal(-1, GameRunner.FrameOf(lines, "Inventory/Items/Crank01/crank1", combined));
            // The note does not go with the crank.
            Assert.True(GameRunner.FrameOf(lines, "\"That doesn't work.\"", combined) > combined);
        }

        [Fact]
        public void QuitToMenuThenContinueReturnsToTheSameView()
        {
            List<string> lines = GameRunner.Play(GameRunner.NEW_GAME + GameRunner.TAKE_NOTE + "A\nwait 3\nPad.Start\nDown\nDown\nA\nwait 3\nDown\nA\nwait 3\nX\nwait 3\n");
            // The '>' marks the selected entry. The menu frame is the anchor for everything the
            // continued game must show again.
            int menu = GameRunner.FrameOf(lines, "\"> NEW GAME\" | \"CONTINUE\"");
            Assert.True(menu > 0);
            Assert.True(GameRunner.FrameOf(lines, "World/Room1/view2_no_note", menu) > menu);
            Assert.True(GameRunner.FrameOf(lines, "Inventory/Items/Note01/note_hurry_up_inventory_big", menu) > menu);
        }

        [Fact]
        public void AnUnsetFlagReadsEmpty()
        {
            // Setting the same key twice keeps the last value. A key that was never set reads as
            // the empty string, not null.
            Game.GameData.GameData data = new Game.GameData.GameData();
            data.SetState("Floor1.PowerOn", "1");
            data.SetState("Floor1.PowerOn", "0");
            Assert.Equal("0", data.GetState("Floor1.PowerOn"));
            Assert.Equal("", data.GetState("Floor1.ElevatorOpen"));
        }
    }
}
