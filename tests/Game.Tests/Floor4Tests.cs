using System.Collections.Generic;
using Xunit;

namespace GameTests
{
    public class Floor4Tests
    {
        string m_storage = GameRunner.NewStorage();

        // Start (Escape), QUIT TO MENU: the game is saved.
        const string QUIT = "Escape\nDown\nDown\nA\nwait 3\n";

        [Fact]
        public void TheElevatorRidesUpToTheRoofFloor()
        {
            // The Floor1 panel starts on button 1; Up three times is button 4.
            GameRunner.WriteSave(m_storage, "Floor1", "Hallway_1_Elevator_1_2", new string[0],
                "Elevator.ShowHands", "2", "Elevator.PlayHandsSound", "1");
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "Up\nUp\nUp\nA\nwait 100\nDown\nwait 120\n" +
                "A\nwait 60\nA\nwait 3\nA\nwait 3\nB\nwait 60\n" + QUIT);
            // The walk to the elevator shows the hands with the arrow, as the elevator does.
            Assert.True(InOrder(lines, "] World/Floor4/Entrance/vinkel1", "] World/Elevator/Animations/HandsArrow/",
                "] World/Elevator/elevator_hands_arrow_640x360", "] World/Elevator/elevator_buttons_zoom_hands",
                "\"This is floor 4.\"", "] World/Elevator/elevator_hands_arrow_640x360"));
            Game.GameData.GameData save = GameRunner.ReadSave(m_storage);
            Assert.Equal("0", save.GetState("PlayElevatorSound"));
            Assert.Equal("0", save.GetState("Elevator.PlayHandsSound"));
            Assert.Equal("Floor4", save.m_area);
            Assert.Equal("Entrance_2", save.m_view);
        }

        [Fact]
        public void TheRoofIsWalkedAndZoomed()
        {
            GameRunner.WriteSave(m_storage, "Floor4", "Entrance_1", new string[0], "Floor4.Roof.Crank01", "1");
            // The roof door, back and forth, the bricks, the crank, back out and through the door
            // at the other end into the elevator.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "A\nwait 120\nDown\nwait 60\nDown\nwait 60\n" +
                "Pad.LeftThumbstickDown 3\nA\nwait 60\nPad.LeftThumbstickUp 22\nA\nwait 60\nB\nwait 60\nB\nwait 60\n" +
                "Down\nwait 60\nA\nwait 120\n");
            Assert.True(InOrder(lines, "] World/Floor4/Entrance/vinkel1 | HUD/black", "] World/Floor4/Roof/vinkel1_bricks",
                "] World/Floor4/Roof/door", "] World/Floor4/Roof/vinkel1_bricks", "] World/Floor4/Roof/cipher_zoom_bricks",
                "] World/Floor4/Roof/brick_zoom_crank", "] World/Floor4/Roof/cipher_zoom_bricks",
                "] World/Floor4/Roof/vinkel1_bricks", "] World/Floor4/Roof/door", "] World/Elevator/vinkel2"));
        }

        [Fact]
        public void TheAccessCardIsTakenOnceOnly()
        {
            GameRunner.WriteSave(m_storage, "Floor4", "Roof_1_1", new string[0]);
            // Cancel the ask, ask again and pick up, back to Roof_1; then continue and look again.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "Pad.LeftThumbstickLeft 24\nPad.LeftThumbstickUp 4\n" +
                "A\nwait 3\nB\nwait 3\nA\nwait 3\nA\nwait 60\nB\nwait 60\n" + QUIT);
            int ask = GameRunner.FrameOf(lines, "\"Access Card\" | HUD/a_button | \"PICK UP\"");
            int cancelled = GameRunner.FrameOf(lines, "\"BACK\" | HUD/cursor_use_small", ask);
            int again = GameRunner.FrameOf(lines, "\"PICK UP\"", cancelled);
            int taken = GameRunner.FrameOf(lines, "] World/Floor4/Roof/cipher_zoom_nocard", ask);
            Assert.True(ask > 0 && cancelled > ask && again > cancelled && taken > again);
            Assert.True(GameRunner.FrameOf(lines, "] World/Floor4/Roof/vinkel1_nocard", taken) > taken);
            Game.GameData.GameData save = GameRunner.ReadSave(m_storage);
            Assert.Equal(new List<string> { "AccessCard01" }, save.m_items);
            Assert.Equal("1", save.GetState("Elevator.ShowHands"));
            Assert.Equal("1", save.GetState("Elevator.PlayHandsSound"));

            // Later: the zoom, then the card's place.
            lines = GameRunner.Play(GameRunner.CONTINUE + "Pad.LeftThumbstickDown 3\nA\nwait 60\nPad.LeftThumbstickLeft 24\nPad.LeftThumbstickUp 7\nA\nwait 3\n");
            Assert.True(InOrder(lines, "] World/Floor4/Roof/vinkel1_nocard", "] World/Floor4/Roof/cipher_zoom_nocard"));
            Assert.Equal(-1, GameRunner.FrameOf(lines, "cursor_use_small"));
            Assert.Equal(-1, GameRunner.FrameOf(lines, "\"Access Card\""));
        }

        [Fact]
        public void TheCrankIsTakenAndTheElevatorShowsTheHands()
        {
            GameRunner.WriteSave(m_storage, "Floor4", "Roof_1_1", new string[] { "AccessCard01" },
                "Floor4.Roof.Crank01", "1", "Elevator.ShowHands", "2");
            // Zoom, take the crank, back onto the zoom's place, then through the roof door into the
            // elevator and out to Entrance_1, whose walk down now shows the hands.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "Pad.LeftThumbstickUp 20\nA\nwait 60\n" +
                "Pad.LeftThumbstickDown 10\nA\nwait 3\nA\nwait 60\nB\nwait 60\nPad.LeftThumbstickUp 10\nA\nwait 3\nB\nwait 60\n" +
                "Down\nwait 60\nA\nwait 120\nDown\nwait 120\nDown\nwait 120\n" + QUIT);
            int ask = GameRunner.FrameOf(lines, "\"Mechanical Item\" | HUD/a_button | \"PICK UP\"");
            int back = GameRunner.FrameOf(lines, "] World/Floor4/Roof/cipher_zoom_bricks", ask);
            Assert.True(ask > 0 && GameRunner.FrameOf(lines, "] World/Floor4/Roof/brick_zoom_nocrank", ask) > ask && back > ask);
            // The bricks' zoom went away with the crank: the next zoom look is the elevator's.
            Assert.True(GameRunner.FrameOf(lines, "cursor_zoom", back) > GameRunner.FrameOf(lines, "] World/Floor4/Roof/door", back));
            Assert.True(InOrder(lines, "] World/Floor4/Roof/door", "] World/Elevator/elevator_hands_640x360",
                "] World/Floor4/Entrance/vinkel1", "] World/Elevator/Animations/Hands/0"));
            Assert.Equal(-1, GameRunner.FrameOf(lines, "HandsArrow"));
            Game.GameData.GameData save = GameRunner.ReadSave(m_storage);
            Assert.Contains("Crank01", save.m_items);
            Assert.Equal("2", save.GetState("Floor4.Roof.Crank01"));
            Assert.Equal("1", save.GetState("Elevator.ShowHands"));
        }

        [Fact]
        public void ATakenCrankStaysTakenAfterAReload()
        {
            GameRunner.WriteSave(m_storage, "Floor4", "Roof_1_2", new string[] { "AccessCard01" }, "Floor4.Roof.Crank01", "2");
            // The crank's place, back and the zoom's place, back: the bricks win over the card.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "Pad.LeftThumbstickUp 10\nA\nwait 3\nB\nwait 60\n" +
                "Pad.LeftThumbstickUp 10\nA\nwait 3\nB\nwait 60\n");
            Assert.True(InOrder(lines, "] World/Floor4/Roof/brick_zoom_nocrank", "] World/Floor4/Roof/cipher_zoom_bricks",
                "] World/Floor4/Roof/vinkel1_bricks"));
            Assert.Equal(-1, GameRunner.FrameOf(lines, "cursor_use_small"));
            Assert.Equal(-1, GameRunner.FrameOf(lines, "cursor_zoom"));
            Assert.Equal(-1, GameRunner.FrameOf(lines, "\"Mechanical Item\""));
        }

        // Each text is on a frame after the previous one's.
        static bool InOrder(List<string> lines, params string[] texts)
        {
            int frame = 0;
            foreach (string text in texts)
            {
                int next = GameRunner.FrameOf(lines, text, frame + 1);
                if (next < 0)
                    return false;
                frame = next;
            }
            return true;
        }

    }
}
