/*
 * Each test writes a Floor 3 save by hand, plays a scripted run and checks the logged screen and
 * console lines. The scripts are built from the Floor3Script helpers Move, Arrange, Trace and
 * Repeat. Order is checked with InOrder, which searches each text from the line where the previous
 * one matched, so two texts on the same line both pass. Some tests also read back save state after
 * a run ends with QUIT. One test switches Guide.IsTrialMode off and restores it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;
using static GameTests.Floor3Script;

namespace GameTests
{
    public class Floor3Tests
    {
        string m_storage = GameRunner.NewStorage();

        /// <summary>
        /// The same refusal line is used by both the entrance and the office card readers.
        /// </summary>
        const string CARDS_WRONG = "It's not working. I need another access card.";
        // QUIT TO MENU saves the game.
        const string QUIT = "Pad.Start\nDown\nDown\nA\nwait 3\n";
        /// <summary>
        /// Inventories handed to WriteSave. NONE gives an empty one.
        /// </summary>
        static readonly string[] CARDS = { "AccessCard01", "AccessCard02", "AccessCard03" };
        static readonly string[] PEN = { "Pen01" };
        static readonly string[] NONE = { };

        // Continues a game saved by hand at a view of Floor 3.
        List<string> Play(string view, string[] items, string script, params string[] states)
        {
            // Each call writes over the test's own storage, so a test that calls Play twice starts
            // its second run from this new save and not from where the first run ended.
            GameRunner.WriteSave(m_storage, "Floor3", view, items, states);
            // The 10-frame wait after CONTINUE comes before any input in the script.
            return GameRunner.Play(GameRunner.CONTINUE + "wait 10\n" + script);
        }

        string Saved(string flag)
        {
            // Reads a state flag from the save left in storage. The flag reflects the run only if
            // it ended in a save, as the QUIT script does.
            return GameRunner.ReadSave(m_storage).GetState(flag);
        }

        [Fact]
        public void OnlyTheOswaldCardUnlocksTheEntrance()
        {
            // Move(140, 0) becomes "Pad.LeftThumbstickRight 14", 14 frames at 10 px each, which
            // moves the cursor onto the card reader.
            List<string> lines = Play("Entrance_1", CARDS, "A\nwait 3\nA\nwait 3\nA\nwait 3\n" + Move(140, 0) + "A\nwait 60\n" +
                "X\nRight\nA\nA\nwait 3\nA\nwait 3\nX\nRight\nA\nA\nwait 3\nA\nwait 3\nX\nRight\nA\nA\nwait 100\n" + Move(-50, 0) + "A\nwait 100\n");
            // Cards 2 and 3 are refused and card 1 opens the door, which leads on into the
            // hallway.
            InOrder(lines, "\"Oswald Estates\"", "\"It's locked.\"", "Floor2/Entrance/cardreader_zoom", "AccessCard02/card | ", CARDS_WRONG,
                "AccessCard03/admincard | ", CARDS_WRONG, "AccessCard01/oswald_card | ", "Floor2/Entrance/cardreader_zoom | HUD/black", "World/Floor3/Entrance/vinkel1", "World/Floor3/Hallway/vinkel1");
        }

        [Fact]
        public void HallwaySignsAndDoorsAnswer()
        {
            List<string> lines = Play("Hallway_1", NONE, Move(300, 0) + "A\nwait 60\n" + Move(0, -80) + "A\nwait 3\nA\nwait 3\n" + Move(-300, 0) +
                "A\nwait 3\nA\nwait 3\nA\nwait 3\nB\nwait 60\n" + Move(-300, 0) + "A\nwait 60\nA\nwait 3\nA\nwait 3\nB\nwait 60\nDown\nwait 60\n" + Move(200, 0) + "A\nwait 120\n");
            InOrder(lines, "Hallway/korridor_wallace_door", "\"Martin Wallace\"", "\"Do I work here!?", "\"It's barricaded.", "Hallway/oswald_estates_zoom",
                "\"Oswald Estates\"", "Hallway/vinkel2", "World/Elevator/vinkel2 |");
        }

        [Fact]
        public void TheFarewellCardIsTakenOpenedAndLeavesFootstepsInTheHallway()
        {
            List<string> lines = Play("Room1_1", NONE, Move(0, -80) + "A\nwait 60\n" + Move(70, 200) + "A\nwait 3\nA\nwait 60\n" +
                "X\nA\nDown\nA\nwait 3\nA\nwait 70\nB\nB\nB\nwait 60\nLeft\nwait 900\n");
            // steps is the index of the footsteps line, the last text matched.
            int steps = InOrder(lines, "\"Farewell Message\" | HUD/a_button | \"PICK UP\"", "anne_room_table_zoom_nogreetingcard", "\"A: OPEN\"",
                "\"A farewell message, found on the third floor.\" | \"B: BACK\"", "Hallway/vinkel1_footsteps");
            // The cursor is hidden while the footsteps animation is on screen.
            Assert.DoesNotContain("HUD/cursor", lines[steps]);
            // Searching only from the footsteps line on checks that the hallway view with the idle
            // cursor comes back afterwards.
            InOrder(lines.GetRange(steps, lines.Count - steps), "World/Floor3/Hallway/vinkel1 | HUD/navigator | HUD/cursor_idle");
        }

        [Fact]
        public void TakingTheBoxMovesTheStoryOnAndShowsTheHands()
        {
            // ShowBox and ShowNote are set so that the box and the note are in the hallway at the
            // start.
            List<string> lines = Play("Hallway_1", NONE, Move(130, 220) + "A\nwait 60\n" + Move(0, -300) + "A\nwait 3\nA\nwait 40\n" + Move(-400, 150) +
                "A\nwait 3\nA\nwait 40\nB\nwait 60\nDown\nwait 60\n" + Move(150, 0) + "A\nwait 120\n" + QUIT, "Floor3.Hallway.ShowBox", "1", "Floor3.Hallway.ShowNote", "1");
            InOrder(lines, "vinkel1_speldosa_note | World/Floor3/Hallway/vinkel1_speldosa_note", "\"Wooden Box\" | HUD/a_button", "\"Note\" | HUD/a_button",
                "World/Elevator/elevator_hands_arrow_640x360");
            // Taking the box sets this value to "2", and the state flags listed next to "1".
            Assert.Equal("2", Saved("Elevator.ShowHands"));
            foreach (string flag in new string[] { "Floor3.Room2.ShadowAnim", "Floor4.Roof.Crank01", "Floor1.Reception.ShowSymbol", "Floor1.Reception.Crank02", "Floor1.ShowFootsteps" })
                Assert.Equal("1", Saved(flag));
            // Taking the box clears ShowBox in the save.
            Assert.Equal("0", Saved("Floor3.Hallway.ShowBox"));
        }

        [Fact]
        public void TheScrewdriverIsTakenTheShadowPassesOnceAndTheDollGoes()
        {
            // ShadowAnim is set to "1" so the shadow can pass at the office door. The card is
            // given because the run continues past the farewell card.
            List<string> lines = Play("Hallway_1", new string[] { "GreetingCard01" }, Move(-200, 0) + "A\nwait 110\nLeft\nwait 60\n" + Move(0, 100) +
                "A\nwait 60\n" + Move(460, 0) + "A\nwait 3\nA\nwait 60\nB\nwait 60\n" + Move(-400, -100) + "A\nwait 120\nA\nwait 3\nA\nwait 3\nB\nwait 60\n" +
                "A\nwait 60\nB\nwait 60\nLeft\nwait 60\nA\nwait 120\n" + Move(-60, 0) + "A\nwait 110\nLeft\nwait 60\n", "Floor3.Room2.ShadowAnim", "1");
            int locked = InOrder(lines, "Room2/room2_vinkel1_doll |", "\"Screwdriver\" | HUD/a_button", "room2_doll_zoom_noscrewdriver",
                "room2_vinkel1_doll_noscrewdriver", "Room2/room2_owhite_door | World/Floor3/Room2/Animations/Shadow/0", "\"It's locked.\"");
            // Only the lines from the locked message on are checked.
            List<string> after = lines.GetRange(locked, lines.Count - locked);
            // The shadow animation never shows again after its first pass.
            Assert.DoesNotContain(after, line => line.Contains("Animations/Shadow"));
            InOrder(after, "room2_owhite_door | World/Floor3/Room2/room2_vinkel1_doll_noscrewdriver", "Room2/room2_vinkel3", "World/Floor3/Hallway/vinkel1", "World/Floor3/Room2/room2_vinkel1 |");
        }

        [Fact]
        public void TheScrewdriverOpensTheVentWhichTheTrialOnlySells()
        {
            // A is pressed on the message box's first button. The log records that answer as 0,
            // and the marketplace opens with nothing bought.
            List<string> lines = Play("Room1_1_2", new string[] { "Screwdriver01" }, "A\nwait 3\nA\nwait 3\nX\nA\nA\nwait 60\n" +
                "A\nwait 3\nUp\nA\nwait 10\nB\nwait 60\n");
            InOrder(lines, "\"I can see the other room from here.\"", "Room1/anne_room_vent_zoom2 | World/Floor3/Room1/anne_room_vent_zoom",
                "message box \"Message\": \"This area is only available in the full version.\" buttons: Unlock full game | [Continue]",
                "message box answered: 0", "marketplace shown: nothing bought", "Room1/anne_room_zoom2 | World/Floor3/Room1/anne_room_zoom | HUD");
        }

        [Fact]
        public void InTheFullGameTheVentsJoinTheRoomAndTheOffice()
        {
            // Guide.IsTrialMode is static and shared by every test. The finally block puts it back
            // to true even when an assertion fails, because the vent test above expects trial
            // mode.
            Guide.IsTrialMode = false;
            try
            {
                // GridRemoved is set so that the vent is already open.
                List<string> lines = Play("Room1_1_2", NONE, "A\nwait 110\n" + Move(400, 200) + "A\nwait 60\n" + Move(-400, -200) + "A\nwait 110\n",
                    "Floor3.Room1.GridRemoved", "1");
                InOrder(lines, "Room1/anne_room_vent_zoom2", "MW_Office/wallace_vinkel1 |", "MW_Office/wallace_vent_zoom", "Room1/anne_room_zoom2");
                // With the full game, no trial message box comes up.
                Assert.DoesNotContain(lines, line => line.Contains("message box"));
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void TheCutPhotoIsArrangedAndTaken()
        {
            // Arrange() plays the full SOLVE sequence, and the wait of 500 frames lets the
            // completed photo appear before the cursor moves to the photo on the table.
            List<string> lines = Play("MW_Office_1", NONE, Move(0, 40) + "A\nwait 60\n" + Move(-200, 200) + "A\nwait 3\nA\nwait 3\nA\nwait 3\n" +
                Move(250, -200) + "A\nwait 3\nA\nwait 110\n" + Arrange() + "wait 500\n" + Move(-700, -400) + Move(700, 500) + "A\nwait 3\nA\nwait 60\nB\nwait 60\n");
            InOrder(lines, "\"Martin Wallace ...\"", "\"This must be my office ... still, I can't remember any of this.\"", "\"ARRANGE\"",
                "Puzzle01/MW_puzzle_3_4", "*** Puzzle Completed ***", "Puzzle01/photo_with_text", "MW_Office/wallace_table_zoom_photo",
                "\"Family Photo\" | HUD/a_button", "MW_Office/wallace_table_zoom_empty", "wallace_vinkel1 | World/Floor3/MW_Office/wallace_table_empty_270x200");
        }

        [Fact]
        public void PhotoPiecesSwapWithTheNeighbourAskedForButNotOffTheTable()
        {
            // 12 with its right neighbour; 17 has nothing below; then 16 with the one above.
            List<string> lines = Play("MW_Office_1_1", NONE, "A\nwait 3\nA\nwait 110\n" + Arrange("arDadBLau") + "wait 10\n");
            // The last frame that draws puzzle tiles gives the final order of the slots.
            List<string> grid = Grid(lines.FindLast(line => line.Contains("MW_puzzle")));
            Assert.Equal("3_4 1_0 2_2 0_1 3_2 0_3 1_4 3_0 0_4 1_2 2_3 0_2 3_1 1_1 3_3 2_0 1_3 2_1 2_4 0_0", string.Join(" ", grid));
            Assert.DoesNotContain(lines, line => line.Contains("Puzzle Completed"));
        }

        [Fact]
        public void TracingTheCipherFromDotToDotShowsItsAnswerAndRingsThePhone()
        {
            // Traces six dots: across, diagonally back, across again, then a vertical stroke at x
            // 614 from y 184 to 638. Trace moves the pen 2 px a frame.
            List<string> lines = Play("MW_Office_1_2", PEN, "X\nA\nA\n" + Trace(344, 100, 886, 104, 338, 432, 886, 432, 614, 184, 614, 638) + "wait 60\nB\nwait 60\n" + QUIT);
            InOrder(lines, "Puzzle02/ciphergame_pen | HUD/LS | \"DRAW\"", "Collision: 5-6", "Puzzle02/ciphergame_answer", "wallace_vinkel1_cipheranswer_460x80");
            Assert.DoesNotContain(lines, line => line.Contains("failed"));
            // Solving the cipher leaves the phone ringing in the save made by QUIT.
            Assert.Equal("1", Saved("Floor3.MW_Office_1_2.PhoneRinging"));
        }

        [Fact]
        public void ThePenMayWanderInsideTheBandButPastTheDotItStainsThePaper()
        {
            // The middle point at y 115 bends the stroke about 11 px off the straight line from
            // dot 1 to dot 3 without failing. The last stroke goes 40 px past dot 3 and fails the
            // puzzle.
            List<string> lines = Play("MW_Office_1_2", PEN, "X\nA\nA\n" + Trace(344, 100, 615, 115, 886, 104, 926, 104) + "wait 120\n");
            InOrder(lines, "Starting point: 1", "Collision: 2-3", "*** Puzzle failed ***", "Puzzle02/ciphergame_stain", "wallace_vinkel1 | World/Floor3/MW_Office/wallace_vinkel1_stain_450x20");
            // The failure is logged exactly once.
            Assert.Single(lines.FindAll(line => line.Contains("failed")));
        }

        [Fact]
        public void TheRingingPhoneIsAnsweredThenTheNumberDialled()
        {
            List<string> lines = Play("MW_Office_1_1_2", NONE, "A\nwait 800\nA\nwait 3\nA\nwait 110\nA\nLeft\nA\nUp\nA\nDown\nRight\nA\nDown\nRight\nA\nA\nwait 600\nB\nwait 60\n",
                "Floor3.MW_Office_1_2.PhoneRinging", "1");
            InOrder(lines, "HUD/black | \"...\"", "\"... your ... family ... is ... dead ...\"", "MW_Office/wallace_phone_zoom | HUD/black | HUD/b_button | \"BACK\" | HUD/cursor",
                "\"DIAL NUMBER\"", "Dial number: 541599", "*** play voice sequence ***", "MW_Office/wallace_phone_zoom | HUD/b_button | \"BACK\" | HUD/cursor", "MW_Office/wallace_table_zoom_pieces");
        }

        [Fact]
        public void TheMagnifierFromTheDrawerShowsALensOverTheReaper()
        {
            List<string> lines = Play("MW_Office_2_1", NONE, "A\nwait 60\nA\nwait 3\nA\nwait 60\n");
            InOrder(lines, "MW_Office/wallace_drawer_open |", "\"Magnifier\" | HUD/a_button", "MW_Office/wallace_drawer_open_empty");
            // The magnifier is given by hand because this run starts from a new save.
            lines = Play("Room2_2_1", new string[] { "Magnifier01" }, "A\nwait 3\nA\nwait 3\nX\nA\nA\nwait 3\n" + Move(100, 0) + "B\nwait 3\n");
            InOrder(lines, "\"The reaper is pointing to the east.\"", "Room2/magnifier_blackdot | World/Floor3/Room2/room2_death_zoom_big | World/Floor3/Room2/room2_magnifier",
                "Room2/room2_death_zoom | HUD/b_button | \"BACK\" | HUD/cursor");
        }

        [Fact]
        public void OnlyTheAdminCardOpensTheOfficeWhoseSafeHoldsTheKey()
        {
            List<string> lines = Play("Room2_1_2_1", CARDS, "X\nA\nA\nwait 3\nA\nwait 3\nX\nRight\nA\nA\nwait 3\nA\nwait 3\nX\nRight\nA\nA\nwait 110\nA\nwait 110\n");
            InOrder(lines, "AccessCard01/oswald_card | ", CARDS_WRONG, "AccessCard02/card | ", CARDS_WRONG, "AccessCard03/admincard | ", "Room2/room2_owhite_door",
                "OW_Office/owhiteroom_vinkel1");
            // Exactly two refusals: one each for the Oswald card and the plain card.
            Assert.Equal(2, lines.FindAll(line => line.Contains(CARDS_WRONG)).Count);
            // SafeUnlocked is set so the open safe can be reached.
            lines = Play("OW_Office_1_3", NONE, "A\nwait 110\n" + Move(0, 100) + "A\nwait 3\nA\nwait 60\n", "Floor3.OW_Office.SafeUnlocked", "1");
            InOrder(lines, "OW_Office/lock_open_with_key", "\"Key\" | HUD/a_button", "OW_Office/lock_open_empty");
        }

        [Fact]
        public void TheSafeOpensOnlyToTheWholeCombinationInOneGo()
        {
            // Left to 7, right to 4, left to 5, right to 6, left to 3, right to 1.
            string combination = Repeat("Left", 7) + Repeat("Right", 3) + "Left\n" + Repeat("Right", 9) + Repeat("Left", 7) + Repeat("Right", 2);
            // The first attempt turns left 8 and right 4 instead of left 7 and right 3. It fails,
            // B closes the lock, and A opens it again for the right combination.
            List<string> lines = Play("OW_Office_1_3_1", NONE, "A\n" + Repeat("Left", 8) + Repeat("Right", 4) + "Left\n" + Repeat("Right", 9) + Repeat("Left", 7) +
                Repeat("Right", 2) + "B\nwait 60\nA\n" + combination + "wait 110\n");
            InOrder(lines, "Puzzle03/lock7", "*** Puzzle failed ***", "Puzzle03/lock1", "HUD/b_button | \"BACK\"", "*** Puzzle completed ***", "OW_Office/lock_open_with_key");
            // The puzzle is completed exactly once.
            Assert.Single(lines.FindAll(line => line.Contains("Puzzle completed")));
        }

        [Fact]
        public void TheElevatorBringsThePlayerToTheThirdFloor()
        {
            // Uses GameRunner directly because the run starts on Floor 2, while Play always writes
            // a Floor 3 save.
            GameRunner.WriteSave(m_storage, "Floor2", "Entrance_2", NONE);
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "wait 10\nA\nwait 60\nUp\nA\nwait 150\nA\nwait 3\nA\nwait 3\n");
            InOrder(lines, "World/Elevator/elevator_buttons_nolight", "World/Floor3/Entrance/vinkel1", "\"Oswald Estates\"", "\"It's locked.\"");
        }
    }
}
