/*
 * Runs the first office floor from hand-written saves. Each test writes the view, items and flags
 * to start from, continues the game with a pad script, and checks which pictures and texts appear
 * and in what order. The tests cover the lobby and reception walks, the switch that powers the
 * elevator, calling the elevator and using its floor panel, the footsteps trail, the crank on the
 * desk, and the piano puzzle. Pictures on a line are separated by ' |', so a search text ending in
 * ' |' matches only a picture of exactly that name.
 */
using System.Collections.Generic;
using Xunit;

namespace GameTests
{
    public class Floor1Tests
    {
        string m_storage = GameRunner.NewStorage();

        // Continues a game saved by hand in the lobby, after the tutorial, with the flags given.
        List<string> Play(string view, string[] items, string script, params string[] states)
        {
            // Copies the flag pairs into a list so TutorialState 0 can be appended without
            // changing the caller's array. Every save written by this helper therefore starts
            // after the tutorial.
            List<string> all = new List<string>(states);
            all.Add("TutorialState");
            all.Add("0");
            // The area is always Floor1; only the view, the items and the extra flags vary between
            // tests.
            GameRunner.WriteSave(m_storage, "Floor1", view, items, all.ToArray());
            return GameRunner.Play(GameRunner.CONTINUE + script);
        }

        static readonly string[] NOTE = { "Note01" };

        // The cursor to the reception door of Hallway_1, from the middle of the view.
        const string TO_RECEPTION_DOOR = "Pad.LeftThumbstickLeft 36\nPad.LeftThumbstickDown 2\n";

        [Fact]
        public void TheApartmentDoorLeadsToTheLobbyAndBack()
        {
            GameRunner.WriteSave(m_storage, "Room1", "Room1_2", NOTE, "TutorialState", "0");
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "Pad.LeftThumbstickRight 30\nA\nwait 60\nPad.LeftThumbstickLeft 30\nDown\nwait 60\nA\nwait 60\n");
            int lobby = GameRunner.FrameOf(lines, "World/Floor1/Hallway/reception_bg");
            int hallway2 = GameRunner.FrameOf(lines, "World/Floor1/Hallway/first_door", lobby);
            // The lobby must come first and Hallway_2's first door after it. The last check then
            // needs Room1's view1 again, which is the way back through the door.
            Assert.True(lobby > 0 && hallway2 > lobby);
            Assert.True(GameRunner.FrameOf(lines, "World/Room1/view1", hallway2) > hallway2);
        }

        [Fact]
        public void WalkingTheLobby()
        {
            // With ShowSymbol set, the desk views carry the symbol pictures that the steps expect.
            List<string> lines = Play("Hallway_1", NOTE,
                // the two signs, then the reception door
                "Pad.LeftThumbstickUp 25\nA\nwait 3\nA\nPad.LeftThumbstickLeft 36\nA\nwait 3\nA\nPad.LeftThumbstickDown 20\nA\nwait 120\n" +
                // Reception_1 to 2, 3 and its desk zoom with the symbol, back, then 4 and 1
                "Left\nwait 60\nDown\nwait 60\nPad.LeftThumbstickRight 40\nPad.LeftThumbstickDown 10\nA\nwait 60\nA\nwait 3\nA\nB\nwait 60\n" +
                "Right\nwait 60\nDown\nwait 60\n",
                "Floor1.Reception.ShowSymbol", "1");
            string[] steps = {
                "\"Middlepad Office Park\"", "\"\"Reception\". The letters \"e\" and \"t\" are missing.\"",
                "World/Floor1/Reception/backroom_view1 |", "World/Floor1/Reception/backroom_elskap |",
                "World/Floor1/Reception/backroom_desk_symbol |", "World/Floor1/Reception/backroom_desk_symbol_zoom |",
                "\"Maybe I should write this down ...\"", "World/Floor1/Reception/backroom_desk_symbol |",
                "World/Floor1/Reception/backroom_door |", "World/Floor1/Reception/backroom_view1 |" };
            // Starting at 0 makes the first search begin at frame 1 and require a result above 0.
            // Each later step is searched from the frame after the previous match, so a picture
            // listed twice, such as backroom_desk_symbol, must appear again rather than reuse its
            // earlier match.
            int frame = 0;
            foreach (string step in steps)
            {
                int next = GameRunner.FrameOf(lines, step, frame + 1);
                Assert.True(next > frame, step);
                frame = next;
            }
        }

        [Fact]
        public void TheSwitchPowersTheElevatorButton()
        {
            List<string> lines = Play("Reception_2", NOTE, "Pad.LeftThumbstickRight 11\nPad.LeftThumbstickUp 6\nA\nwait 520\nLeft\nwait 60\nA\nwait 120\n");
            int cutscene = GameRunner.FrameOf(lines, "World/Floor1/Hallway/elevator_button_active_zoom");
            // The cutscene with the active elevator button must come after the opened switch box
            // (elskap2), and the lobby with the lit lamp must follow the cutscene.
            Assert.True(GameRunner.FrameOf(lines, "World/Floor1/Reception/backroom_elskap2") < cutscene);
            Assert.True(GameRunner.FrameOf(lines, "World/Floor1/Hallway/reception_bg | World/Floor1/Hallway/reception_bg_lysande_lampa_577_160", cutscene) > cutscene);
        }

        [Fact]
        public void CallingTheElevatorOpensIt()
        {
            // Hallway_1, its elevator, the call button, then the button itself.
            List<string> lines = Play("Hallway_1", NOTE, "Pad.LeftThumbstickRight 31\nA\nwait 60\nPad.LeftThumbstickUp 6\nA\nwait 60\nPad.LeftThumbstickLeft 35\nA\nwait 300\n",
                "Floor1.PowerOn", "1");
            // The PowerOn flag in the save is what separates this test from
            // WithoutPowerTheButtonDoesNothing. The closed elevator zoom comes before the first
            // frame of the opening, and the lobby with the open elevator comes after it.
            int open = GameRunner.FrameOf(lines, "World/Floor1/Hallway/Animations/Elevator_open/0");
            Assert.True(GameRunner.FrameOf(lines, "World/Floor1/Hallway/elevator_zoom_closed") < open);
            Assert.True(GameRunner.FrameOf(lines, "World/Floor1/Hallway/reception_bg_elevator_open |", open) > open);
        }

        [Fact]
        public void WithoutPowerTheButtonDoesNothing()
        {
            List<string> lines = Play("Hallway_1_Elevator_1_1", NOTE, "Pad.LeftThumbstickLeft 5\nPad.LeftThumbstickUp 7\nA\nwait 100\n");
            // Without PowerOn the button gives only the no-power line, and no frame of the opening
            // animation is ever shown.
            Assert.True(GameRunner.FrameOf(lines, "\"Nothing happens. There is no power to the elevator.\"") > 0);
            Assert.Equal(-1, GameRunner.FrameOf(lines, "Elevator_open"));
        }

        [Fact]
        public void ThePanelAnswersForThisFloorAndRidesUp()
        {
            // Floor 1 answers, floor 0 wants the key, Down wraps round to floor 4, which rides.
            List<string> lines = Play("Hallway_1_Elevator_1_2", NOTE, "A\nwait 3\nA\nDown\nA\nwait 3\nA\nDown\nA\nwait 100\n");
            // Searching the key line from the frame of the floor 1 reply, and the Floor4 entrance
            // from the key line, fixes the order in which the script pressed the buttons.
            int here = GameRunner.FrameOf(lines, "\"This is floor 1.\"");
            int key = GameRunner.FrameOf(lines, "\"I need a key to get down to the basement.\"", here);
            Assert.True(here > 0 && key > here);
            Assert.True(GameRunner.FrameOf(lines, "World/Floor4/Entrance/vinkel1", key) > key);
        }

        [Fact]
        public void TheKeyTakesThePanelToTheBasementOnlyOnThisVisit()
        {
            string[] items = { "Note01", "Key01" };
            // Up wraps from floor 4 to floor 0 as well; the key used on the panel lets A ride down.
            List<string> lines = Play("Hallway_1_Elevator_1_2", items, "Up\nUp\nUp\nUp\nX\nRight\nA\nA\nwait 60\nA\nwait 100\n");
            // From floor 1, four Ups go to 2, 3, 4 and wrap to 0. The key picture shows the key
            // was used on the panel, and the Floor0 entrance shows the ride down.
            Assert.True(GameRunner.FrameOf(lines, "World/Elevator/Reception/elevator_buttons_hands_key") > 0);
            Assert.True(GameRunner.FrameOf(lines, "World/Floor0/Entrance/vinkel1") > 0);

            // Back out and in again: the key has to be used again.
            lines = Play("Hallway_1_Elevator_1_2", items, "X\nRight\nA\nA\nwait 60\nB\nwait 60\nPad.LeftThumbstickLeft 20\nA\nwait 60\nDown\nA\nwait 100\n",
                "Floor1.PowerOn", "1", "Floor1.ElevatorOpen", "1");
            // The trailing ' |' keeps elevator_zoom_closed from matching. This frame is the
            // elevator zoom reached again after B left the panel.
            int back = GameRunner.FrameOf(lines, "World/Floor1/Hallway/elevator_zoom |");
            Assert.True(GameRunner.FrameOf(lines, "\"I need a key to get down to the basement.\"", back) > back);
            // After backing out with B and entering again, the earlier key use no longer counts,
            // so no Floor0 picture appears anywhere in this run.
            Assert.Equal(-1, GameRunner.FrameOf(lines, "World/Floor0/"));
        }

        [Fact]
        public void TheFootstepsHoldEverythingUntilTheTrailEnds()
        {
            List<string> lines = Play("Hallway_1", NOTE, "A\nDown\nwait 900\nDown\nwait 60\n", "Floor1.ShowFootsteps", "1");
            // The script presses A and Down at once and then waits, so neither press may act while
            // the trail is shown.
            int trail = GameRunner.FrameOf(lines, "World/Floor1/Hallway/doll_footsteps");
            // The cursor comes back, and the HUD after it, only when the trail has faded.
            int back = GameRunner.FrameOf(lines, "HUD/cursor", trail + 1);
            Assert.True(trail > 0 && back > trail + 300);
            // Searching from trail + 100 skips navigator frames close to the trail's start. The
            // first navigator after that may not come before the cursor returns.
            Assert.True(GameRunner.FrameOf(lines, "HUD/navigator", trail + 100) >= back);
            // Down walks only once the trail is over.
            Assert.True(GameRunner.FrameOf(lines, "World/Floor1/Hallway/first_door") > back);
        }

        [Fact]
        public void TheCrankIsTakenFromTheDeskOnce()
        {
            // Setting Crank02 to 1 in the save puts the crank in the desk zoom, which must be
            // shown before the pickup prompt.
            List<string> lines = Play("Reception_3", NOTE, "Pad.LeftThumbstickRight 4\nPad.LeftThumbstickDown 5\nA\nwait 60\nPad.LeftThumbstickRight 30\nA\nwait 3\nA\nwait 60\n" +
                "B\nwait 60\nPad.LeftThumbstickLeft 30\nA\nwait 60\nX\nwait 3\n", "Floor1.Reception.Crank02", "1");
            int ask = GameRunner.FrameOf(lines, "\"Mechanical Item\" | HUD/a_button | \"PICK UP\"");
            Assert.True(GameRunner.FrameOf(lines, "World/Floor1/Reception/backroom_desk_symbol_zoom_crank |") < ask);
            // The trailing ' |' separates the plain desk view from its zoom pictures. The desk
            // view after the pickup is the anchor for the checks that follow.
            int desk = GameRunner.FrameOf(lines, "World/Floor1/Reception/backroom_desk_symbol |", ask);
            Assert.True(GameRunner.FrameOf(lines, "World/Floor1/Reception/backroom_desk_symbol_zoom |", desk + 1) > desk);
            // After that desk view only the crankless zoom appears, and X's inventory shows
            // crank2, so the crank can be taken just once.
            Assert.Equal(-1, GameRunner.FrameOf(lines, "backroom_desk_symbol_zoom_crank", desk));
            Assert.True(GameRunner.FrameOf(lines, "Inventory/Items/Crank02/crank2", desk) > desk);
        }

        // Melody keys 9, 5, 2, 10 from key 9, where the cursor starts.
        const string MELODY = "A\nLeft\nLeft\nLeft\nLeft\nA\nLeft\nLeft\nLeft\nA\nRight\nRight\nRight\nRight\nRight\nRight\nRight\nRight\nA\n";

        [Fact]
        public void ThePianoPlaysOnlyAfterTheMusicBox()
        {
            // Box02 in the save lets the box be examined and used before the right melody is
            // played. MELODY moves one key per Left or Right: 9 - 4 = 5, 5 - 3 = 2, 2 + 8 = 10.
            List<string> lines = Play("Reception_1", new string[] { "Note01", "Box02" },
                // the melody does nothing yet
                "Pad.LeftThumbstickRight 19\nA\nwait 60\n" + MELODY + "wait 30\nB\nwait 60\n" +
                // the music box is examined and used
                "X\nRight\nA\nDown\nA\nA\nwait 10\nB\nB\nwait 3\n" +
                // a wrong melody (9, 5, 7), then the right one
                "A\nwait 60\nX\nwait 3\nA\nLeft\nLeft\nLeft\nLeft\nA\nRight\nRight\nA\nRight\nRight\n" + MELODY +
                "wait 800\nPad.LeftThumbstickLeft 14\nA\nwait 3\nA\nwait 60\nB\nwait 60\n");
            int hint = GameRunner.FrameOf(lines, "\"MUSIC BOX MELODY\"");
            int first = GameRunner.FrameOf(lines, "World/Floor1/Reception/backroom_piano |");
            // The hint must come after the first piano view, so the melody played before the box
            // was used gave no result.
            Assert.True(first > 0 && hint > first);
            int played = GameRunner.FrameOf(lines, "World/Floor1/Reception/Animations/Piano/0");
            int card = GameRunner.FrameOf(lines, "\"Access Card\" | HUD/a_button | \"PICK UP\"", played);
            Assert.True(played > hint && card > played);
            // Floo1.onPianoCompleted reached Reception_1, which now shows the open piano.
            Assert.True(GameRunner.FrameOf(lines, "World/Floor1/Reception/backroom_view1_pianoopen", card) > card);
        }
    }
}
