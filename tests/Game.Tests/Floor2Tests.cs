/*
 * Each test writes a save by hand, replays a scripted run of controller input and checks the frame
 * log it returns. GameRunner.WriteSave sets the floor, the view, the inventory and any state
 * key/value pairs. GameRunner.Play turns the input script into the list of logged lines.
 * GameRunner.FrameOf finds the frame that first shows a text, optionally from a given frame on,
 * and gives -1 when there is none. Order is proved by chaining FrameOf calls, each starting from
 * the previous frame found.
 */
using System.Collections.Generic;
using Xunit;

namespace GameTests
{
    public class Floor2Tests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own storage from
        /// NewStorage and no save leaks between tests.
        /// </summary>
        string m_storage = GameRunner.NewStorage();

        /// <summary>
        /// Save state keys, passed to WriteSave as key then value; most tests set UNLOCKED to "1"
        /// so that they start past the card reader.
        /// </summary>
        const string UNLOCKED = "Floor2.Unlocked";
        /// <summary>
        /// The later tests set this to "1"; TheGhostAppearsOnlyOnce leaves it out and expects the
        /// ghost animation to play.
        /// </summary>
        const string GHOST = "Floor2.Hallway.GhostAnim";
        /// <summary>
        /// Without this key the keypad stays black and 1725 does nothing
        /// (TheAdminLockIsDeadBeforeTheGame); with it set to "1" the right code turns the keypad
        /// green.
        /// </summary>
        const string LOCK = "Floor2.Admin.LockEnabled";
        // From Hallway_1_1 (cursor in the middle) onto the keypad, and A on it: the cursor goes
        // to button 5.
        const string OPEN_KEYPAD = "Pad.LeftThumbstickRight 30\nPad.LeftThumbstickUp 3\nA\nwait 60\nPad.LeftThumbstickLeft 20\nA\nwait 3\n";
        // 1725 from button 5 with the arrows and A.
        const string CODE = "Left\nUp\nA\nDown\nDown\nA\nRight\nUp\nUp\nA\nDown\nA\n";
        // From SGS_Office_1 (cursor in the middle) onto the computer.
        const string CPU = "Pad.LeftThumbstickRight 22\nPad.LeftThumbstickDown 4\nA\nwait 120\n";

        /// <summary>
        /// Tries the cards in the order 1, 3, 2 so that a refusal comes both before and after the
        /// wrong admin card.
        /// </summary>
        [Fact]
        public void OnlyTheSecondAccessCardUnlocksTheFloor()
        {
            GameRunner.WriteSave(m_storage, "Floor2", "Entrance_1", new string[] { "AccessCard01", "AccessCard02", "AccessCard03" });
            // The door, then the card reader: card 1, card 3, card 2.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "A\nwait 3\nA\nwait 3\nA\nwait 3\n" +
                "Pad.LeftThumbstickRight 14\nPad.LeftThumbstickUp 2\nA\nwait 60\nX\nA\nA\nwait 3\nA\nwait 3\n" +
                "X\nRight\nRight\nA\nA\nwait 3\nA\nwait 3\nX\nLeft\nA\nA\nwait 150\nPad.LeftThumbstickLeft 14\nA\nwait 110\n");
            // Searching from the sign text on the door skips any earlier match and finds the
            // locked message that follows pressing A on the door.
            int locked = GameRunner.FrameOf(lines, "\"It's locked.\"", GameRunner.FrameOf(lines, "\"Bluefield Studios\""));
            int reader = GameRunner.FrameOf(lines, "Entrance/cardreader_zoom | HUD/b_button");
            int refused = GameRunner.FrameOf(lines, "\"It's not working. I need another access card.\"", reader);
            // Searching from refused + 10 skips the frames that still show the first refusal, so
            // this match is the second refusal.
            int refused2 = GameRunner.FrameOf(lines, "\"It's not working. I need another access card.\"", refused + 10);
            int back = GameRunner.FrameOf(lines, "World/Floor2/Entrance/vinkel1 | HUD/black", refused2);
            // The chain requires: locked door, then the reader zoom, two refusals, and the fade
            // back to the entrance view.
            Assert.True(locked > 0 && reader > locked && refused > reader && refused2 > refused && back > refused2);
            // The reader's hotspot is gone, and the door opens onto the hallway.
            Assert.Equal(-1, GameRunner.FrameOf(lines, "cursor_zoom_small", back + 60));
            // The hallway view shows up after the fade, which is the door opening.
            Assert.True(GameRunner.FrameOf(lines, "World/Floor2/Hallway/vinkel1_small", back) > back);
        }

        [Fact]
        public void TheGhostAppearsOnlyOnce()
        {
            // Starts in the hallway with the floor unlocked and the ghost state missing, so the
            // ghost should play.
            GameRunner.WriteSave(m_storage, "Floor2", "Hallway_1", new string[0], UNLOCKED, "1");
            // The ghost; Hallway_2 and back; quit and continue; Hallway_2's door to the elevator.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "wait 600\nDown\nwait 60\nDown\nwait 60\n" +
                "Pad.Start\nDown\nDown\nA\nwait 3\nDown\nA\nwait 3\nDown\nwait 60\nA\nwait 120\n");
            int ghost = GameRunner.FrameOf(lines, "World/Floor2/Hallway/Animations/Ghost/");
            int white = GameRunner.FrameOf(lines, "HUD/white", ghost);
            int after = GameRunner.FrameOf(lines, "World/Floor2/Hallway/vinkel1 | HUD/navigator", white);
            int hallway2 = GameRunner.FrameOf(lines, "World/Floor2/Hallway/vinkel2 |", after);
            int menu = GameRunner.FrameOf(lines, "\"> NEW GAME\" | \"CONTINUE\"", hallway2);
            // The hallway animation comes first, then the ghost, its white flash, the hallway
            // again, Hallway_2, and the menu after quitting.
            Assert.True(GameRunner.FrameOf(lines, "Hallway/vinkel1_anim") > 0 && ghost > GameRunner.FrameOf(lines, "Hallway/vinkel1_anim") && white > ghost && after > white && hallway2 > after && menu > hallway2);
            // Once the ghost has played, the hallway animation never comes back, even after
            // quitting to the menu and continuing.
            Assert.Equal(-1, GameRunner.FrameOf(lines, "Hallway/vinkel1_anim", after));
            // After CONTINUE from the menu, the run goes on and reaches the elevator, so the save
            // made on quitting kept the player on the floor.
            Assert.True(GameRunner.FrameOf(lines, "World/Elevator/vinkel2", menu) > menu);
        }

        [Fact]
        public void TheRoomTurnsWithItsAnimations()
        {
            GameRunner.WriteSave(m_storage, "Floor2", "Hallway_1", new string[0], UNLOCKED, "1", GHOST, "1");
            // Into Room1_1, four turns left, four right, down to Room1_4 and out of its door.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "Pad.LeftThumbstickLeft 33\nA\nwait 110\n" +
                "Left\nwait 60\nLeft\nwait 60\nLeft\nwait 60\nLeft\nwait 60\nRight\nwait 60\nRight\nwait 60\nRight\nwait 60\nRight\nwait 60\n" +
                "Down\nwait 60\nA\nwait 110\n");
            // Expected views and turn animations in strict order. A turn and its reverse share one
            // animation with the index swapped: emily to jim plays View1to2/0 and jim back to
            // emily plays View1to2/1. Four turns left and four right therefore each end on
            // vinkel_emily.
            string[] steps = { "vinkel_emily", "View1to2/0", "vinkel_jim", "View2to4/0", "vinkel_swimming", "View3to4/1", "vinkel_lisey", "View1to3/1",
                "vinkel_emily", "View1to3/0", "vinkel_lisey", "View3to4/0", "vinkel_swimming", "View2to4/1", "vinkel_jim", "View1to2/1", "vinkel_emily",
                "vinkel_swimming", "World/Floor2/Hallway/vinkel1 |" };
            int frame = 0;
            foreach (string step in steps)
            {
                // Starting one frame after the last match keeps the search moving forward, so a
                // view name that repeats, such as vinkel_emily, must show up again later and
                // cannot match the same frame.
                frame = GameRunner.FrameOf(lines, step, frame + 1);
                // The step is the failure message, so a failed run names the first view or
                // animation that was missing.
                Assert.True(frame > 0, step);
            }
        }

        [Fact]
        public void TheComputerAsksBeforeTheGame()
        {
            GameRunner.WriteSave(m_storage, "Floor2", "SGS_Office_1", new string[0], UNLOCKED, "1", GHOST, "1");
            // CANCEL on the ask; then PLAY, and B leaves the game.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + CPU + "B\nwait 120\nA\nwait 120\nA\nwait 30\nB\nwait 120\n");
            int ask = GameRunner.FrameOf(lines, "\"\" | HUD/a_button | \"PLAY\" | HUD/b_button | \"CANCEL\"");
            int office = GameRunner.FrameOf(lines, "SGS_Office/sgs_room_bg1 | HUD/navigator", ask);
            int ask2 = GameRunner.FrameOf(lines, "\"PLAY\"", office);
            int playing = GameRunner.FrameOf(lines, "sgs_room_computerscreen | HUD/b_button | \"CANCEL\"", ask2);
            Assert.True(ask > 0 && office > ask && ask2 > office && playing > ask2);
            Assert.True(GameRunner.FrameOf(lines, "SGS_Office/sgs_room_bg1 | HUD/navigator", playing) > playing);
        }

        [Fact]
        public void AMissedBallEndsTheGameForOneSecond()
        {
            GameRunner.WriteSave(m_storage, "Floor2", "SGS_Office_1", new string[0], UNLOCKED, "1", GHOST, "1");
            // The stick keeps the pad away from the ball; B during GAME OVER does nothing.
            List<string> lines = BallSteering.Play(GameRunner.CONTINUE + CPU + "A\nwait 30\nB\nwait 120\n", 50, true);
            int over = GameRunner.FrameOf(lines, "\"GAME OVER\"");
            int fade = GameRunner.FrameOf(lines, "\"GAME OVER\" | World/Floor2/SGS_Office/sgs_room_computerscreen | HUD/black", over);
            // The fade to black must come 60 to 62 frames after GAME OVER first shows, which is
            // one second with two frames of slack.
            Assert.True(over > 0 && fade - over >= 60 && fade - over <= 62);
            Assert.True(GameRunner.FrameOf(lines, "World/Floor2/SGS_Office/sgs_room_bg1", fade) > fade);
        }

        [Fact]
        public void ClearingTheBlocksShowsTheLockOnce()
        {
            GameRunner.WriteSave(m_storage, "Floor2", "SGS_Office_1", new string[0], UNLOCKED, "1", GHOST, "1");
            // The first game is lost with five blocks left, the second is cleared with the arrows.
            // Then to the admin door: SGS_Office_2, its door, the door of the admin office.
            List<string> lines = BallSteering.Play(GameRunner.CONTINUE + CPU + "A\nwait 200\nA\nwait 120\nA\nwait 1000\nA\nwait 3\n" +
                "Down\nwait 60\nPad.LeftThumbstickLeft 16\nA\nwait 60\nPad.LeftThumbstickLeft 29\nA\nwait 60\n", 5, false);
            // The doll animation plays during the first game, which is lost. The "SCORE: 0" frame
            // after GAME OVER marks the start of the second game.
            int doll = GameRunner.FrameOf(lines, "SGS_Office/Animations/Doll/");
            int over = GameRunner.FrameOf(lines, "\"GAME OVER\"", doll);
            int again = GameRunner.FrameOf(lines, "\"SCORE: 0\"", over);
            int done = GameRunner.FrameOf(lines, "\"1725\"", again);
            int black = GameRunner.FrameOf(lines, "World/Floor2/Hallway/admindoor_button_halvzoom_black", done);
            int red = GameRunner.FrameOf(lines, "World/Floor2/Hallway/admindoor_button_halvzoom_red", black);
            int office = GameRunner.FrameOf(lines, "World/Floor2/SGS_Office/sgs_room_bg2 |", red);
            Assert.True(doll > 0 && over > doll && again > over && done > again && black > done && red > black && office > red);
            // The doll animation does not come back once the second game has started.
            Assert.Equal(-1, GameRunner.FrameOf(lines, "Doll/", again));
            // The computer is off now, the door changed, and the admin lock is red.
            Assert.Equal(-1, GameRunner.FrameOf(lines, "sgs_room_computerscreen", office));
            Assert.True(GameRunner.FrameOf(lines, "World/Floor2/SGS_Office/sgs_room_door2", office) > office);
            Assert.True(GameRunner.FrameOf(lines, "World/Floor2/Hallway/admindoor_zoom_red", office) > office);

            // Each block scores one more than the one before, from 10: 1725 in all.
            List<string> scores = new List<string>();
            // Scans every log line from the first line of the again frame, which marks the start
            // of the second game.
            for (int i = lines.FindIndex(line => line.StartsWith("[frame " + again + "]")); i < lines.Count; i++)
            {
                int at = lines[i].IndexOf("\"SCORE: ");
                // The 8 characters skipped are the opening quote and "SCORE: ". For a line holding
                // "SCORE: 21", the substring runs to the closing quote and gives "21".
                string score = at < 0 ? null : lines[i].Substring(at + 8, lines[i].IndexOf('"', at + 1) - at - 8);
                // The score is drawn on every frame, so only a change from the last value recorded
                // is kept.
                if (score != null && (scores.Count == 0 || scores[scores.Count - 1] != score))
                    scores.Add(score);
            }
            // The expected list starts with "0", followed by 50 running sums for blocks worth 10
            // to 59: 10, 21, 33, and so on up to 10 + 11 + ... + 59 = 69 × 25 = 1725, the code
            // shown at the end.
            List<string> expected = new List<string> { "0" };
            for (int block = 10, sum = 0; block < 60; block++)
                expected.Add((sum += block).ToString());
            Assert.Equal(expected, scores);
        }

        [Fact]
        public void TheAdminLockIsDeadBeforeTheGame()
        {
            GameRunner.WriteSave(m_storage, "Floor2", "Hallway_1_1", new string[0], UNLOCKED, "1", GHOST, "1");
            // The first two presses of A show the locked-door message. The full code is then typed
            // on the keypad before B.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "A\nwait 3\nA\nwait 3\n" + OPEN_KEYPAD + CODE + "wait 60\nB\nwait 3\n");
            int locked = GameRunner.FrameOf(lines, "World/Floor2/Hallway/admindoor_zoom_black | HUD/b_button | \"BACK\" | \"The door is locked.\"");
            int keypad = GameRunner.FrameOf(lines, "admindoor_button_zoom_black | HUD/b_button | \"CANCEL\"", locked);
            Assert.True(locked > 0 && keypad > locked);
            // After the code, the black keypad only offers BACK.
            Assert.True(GameRunner.FrameOf(lines, "admindoor_button_zoom_black | HUD/b_button | \"BACK\"", keypad) > keypad);
            // No green image shows anywhere in the run.
            Assert.Equal(-1, GameRunner.FrameOf(lines, "green"));
        }

        [Fact]
        public void TheRightCodeOpensTheAdminDoor()
        {
            GameRunner.WriteSave(m_storage, "Floor2", "Hallway_1_1", new string[0], UNLOCKED, "1", GHOST, "1", LOCK, "1");
            // 1752 first, back to 5, then 1725; A on the door.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + OPEN_KEYPAD + "Left\nUp\nA\nDown\nDown\nA\nRight\nUp\nA\nUp\nA\nDown\nwait 60\n" +
                CODE + "wait 120\nA\nwait 120\n");
            int keypad = GameRunner.FrameOf(lines, "admindoor_button_zoom_red | HUD/b_button | \"CANCEL\"");
            int green = GameRunner.FrameOf(lines, "admindoor_button_zoom_green", keypad);
            // The margin of 80 frames puts the green keypad past the wrong entry and its 60-frame
            // wait, so the keypad cannot have gone green on 1752.
            Assert.True(keypad > 0 && green > keypad + 80);
            int door = GameRunner.FrameOf(lines, "World/Floor2/Hallway/admindoor_zoom_green | HUD/b_button", green);
            Assert.True(door > green && GameRunner.FrameOf(lines, "World/Floor2/Admin/adminroom_empty", door) > door);
        }

        [Fact]
        public void TheKeypadWrapsAndForgetsWhatWasTypedBefore()
        {
            GameRunner.WriteSave(m_storage, "Floor2", "Hallway_1_1", new string[0], UNLOCKED, "1", GHOST, "1", LOCK, "1");
            // 17, B, open again, 25, then 1725 through the wrapping edges: a code anywhere in what
            // was typed since opening unlocks.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + OPEN_KEYPAD + "Left\nUp\nA\nDown\nDown\nA\nB\nwait 3\nA\nwait 3\n" +
                "Up\nA\nDown\nA\nwait 60\nRight\nRight\nUp\nA\nUp\nA\nRight\nDown\nDown\nA\nDown\nA\nwait 60\n");
            int first = GameRunner.FrameOf(lines, "admindoor_button_zoom_red | HUD/b_button | \"CANCEL\"");
            // The keypad opened again is found after the BACK label that follows the first
            // opening.
            int reopened = GameRunner.FrameOf(lines, "admindoor_button_zoom_red | HUD/b_button | \"CANCEL\"", GameRunner.FrameOf(lines, "\"BACK\"", first));
            int green = GameRunner.FrameOf(lines, "admindoor_button_zoom_green", reopened);
            // Green must come more than 60 frames after reopening, past the "25" and its wait, so
            // 17 typed before closing plus 25 typed after did not make 1725.
            Assert.True(first > 0 && reopened > first && green > reopened + 60);
        }

        [Fact]
        public void TheAdminDeskItemsAreAskedAndTaken()
        {
            // Floor2.Admin.Unlocked is also set so that the run starts inside the admin office.
            GameRunner.WriteSave(m_storage, "Floor2", "Admin_1", new string[0], UNLOCKED, "1", GHOST, "1", LOCK, "1", "Floor2.Admin.Unlocked", "1");
            // The desk, the pen (PICK UP), the card (CANCEL, then PICK UP), back, X.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "Pad.LeftThumbstickLeft 29\nA\nwait 60\nPad.LeftThumbstickRight 17\nPad.LeftThumbstickDown 6\n" +
                "A\nwait 3\nA\nwait 3\nPad.LeftThumbstickRight 20\nPad.LeftThumbstickUp 7\nA\nwait 3\nB\nwait 3\nA\nwait 3\nA\nwait 3\nB\nwait 60\n" +
                "Pad.LeftThumbstickLeft 37\nwait 3\nX\nwait 3\n");
            int pen = GameRunner.FrameOf(lines, "\"Pen\" | HUD/a_button | \"PICK UP\"");
            int card = GameRunner.FrameOf(lines, "\"Access Card\" | HUD/a_button | \"PICK UP\"", pen);
            int taken = GameRunner.FrameOf(lines, "World/Floor2/Admin/adminroom_zoom | HUD/b_button | \"BACK\" | HUD/cursor_idle", card);
            int desk = GameRunner.FrameOf(lines, "World/Floor2/Admin/adminroom_empty | HUD/navigator", taken);
            Assert.True(pen > 0 && card > pen && taken > card && desk > taken);
            // Once both items are taken, the desk view offers no zoom cursor.
            Assert.Equal(-1, GameRunner.FrameOf(lines, "cursor_zoom", desk));
            // Both the pen and the admin card show in the inventory opened with X.
            Assert.True(GameRunner.FrameOf(lines, "Inventory/Items/Pen01/pen | Inventory/Items/AccessCard03/admincard_medium", desk) > desk);
        }

        [Fact]
        public void TheElevatorArrivesAtTheEntrance()
        {
            // Starts on Floor 1 at the elevator. The run shows the Floor 2 entrance and the walk
            // into it, then returns to the elevator.
            GameRunner.WriteSave(m_storage, "Floor1", "Hallway_1_Elevator_1_2", new string[0]);
            // Floor 2 on the panel; then down to the elevator and its panel, A on floor 2.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "Up\nA\nwait 150\nDown\nwait 150\nA\nwait 60\nA\nwait 3\n");
            int entrance = GameRunner.FrameOf(lines, "World/Floor2/Entrance/vinkel1 | HUD/navigator");
            int walk = GameRunner.FrameOf(lines, "World/Floor2/Entrance/Animations/View1to2/", entrance);
            int panel = GameRunner.FrameOf(lines, "World/Elevator/elevator_buttons_nolight", walk);
            Assert.True(entrance > 0 && walk > entrance && panel > walk);
            // Choosing floor 2 while already on it only gives the "This is floor 2." message.
            Assert.True(GameRunner.FrameOf(lines, "\"This is floor 2.\"", panel) > panel);
        }
    }
}
