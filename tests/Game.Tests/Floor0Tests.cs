using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace GameTests
{
    public class Floor0Tests
    {
        string m_storage = GameRunner.NewStorage();

        static readonly string[] KEY = { "Key01" };
        const string ROOM = "World/Floor0/Room1/";

        // A line whose first picture, the view shown, is this scene of the rooms.
        static string Shown(string scene)
        {
            return "] " + ROOM + scene + " |";
        }
        // From Room2_1 with the cursor in the middle: the valve spot, then the valve itself.
        const string TURN_VALVE = "Pad.LeftThumbstickDown 4\nA\nwait 60\nA\n";


        static void Ordered(params int[] frames)
        {
            Assert.True(frames[0] > 0, "first frame missing");
            for (int i = 1; i < frames.Length; i++)
                Assert.True(frames[i] > frames[i - 1], "frame " + i + " out of order: " + string.Join(", ", frames));
        }

        [Fact]
        public void TheRideFromFloor1ArrivesAndWalksToTheBasementPanel()
        {
            GameRunner.WriteSave(m_storage, "Floor1", "Hallway_1_Elevator_1_2", KEY, "TutorialState", "0");
            // Key01 used on the panel, button 0, then Entrance_1 down to Entrance_2 and into the
            // panel, whose button 0 is this floor; then quit to the menu.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "X\nA\nA\nwait 60\nDown\nA\nwait 120\n" +
                "Down\nwait 120\nA\nwait 60\nA\nwait 3\nA\nwait 3\nPad.Start\nDown\nDown\nA\nwait 3\n");
            int key = GameRunner.FrameOf(lines, "World/Elevator/Reception/elevator_buttons_hands_key");
            int entrance = GameRunner.FrameOf(lines, "World/Floor0/Entrance/vinkel1", key);
            int walk = GameRunner.FrameOf(lines, "World/Floor0/Entrance/Animations/View1to2/0", entrance);
            int floor2_part = GameRunner.FrameOf(lines, "World/Floor2/Entrance/Animations/View1to2/3", walk);
            int elevator = GameRunner.FrameOf(lines, "World/Elevator/vinkel2", floor2_part);
            int panel = GameRunner.FrameOf(lines, "World/Elevator/elevator_buttons_nolight", elevator);
            int basement = GameRunner.FrameOf(lines, "\"This is the basement.\"", panel);
            Ordered(key, entrance, walk, floor2_part, elevator, panel, basement);

            // The arrival cleared the flag it plays the ring and doors for; the panel saves as
            // Entrance_2.
            Game.GameData.GameData save = GameRunner.ReadSave(m_storage);
            Assert.Equal("0", save.GetState("PlayElevatorSound"));
            Assert.Equal("Floor0", save.m_area);
            Assert.Equal("Entrance_2", save.m_view);
        }

        [Fact]
        public void WalkingBothFloodedRoomsAndTheirHotspots()
        {
            GameRunner.WriteSave(m_storage, "Floor0", "Entrance_1", KEY, "Floor0.Room1.WallaceAnim", "1", "Floor0.Room1.Water", "1");
            // Entrance_1's door, Room1_1 and Room1_2 both ways, Room2_1, Room2_2 and back; the
            // gate, the doll and the water; then Room2_2's desk to Room1_2 and its door.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "A\nwait 120\nDown\nwait 60\nDown\nwait 60\nA\nwait 60\n" +
                "Down\nwait 60\nDown\nwait 60\nPad.LeftThumbstickDown 22\nA\nwait 3\nA\nPad.LeftThumbstickLeft 15\nA\nwait 3\nA\n" +
                "Pad.LeftThumbstickRight 15\nPad.LeftThumbstickDown 7\nA\nwait 3\nB\nwait 3\n" +
                "Down\nwait 60\nPad.LeftThumbstickUp 30\nA\nwait 60\nA\nwait 120\n");
            int room1_1 = GameRunner.FrameOf(lines, Shown("vinkel1_water"));
            int room1_2 = GameRunner.FrameOf(lines, Shown("vinkel12"), room1_1);
            int back = GameRunner.FrameOf(lines, Shown("vinkel1_water"), room1_2);
            int room2_1 = GameRunner.FrameOf(lines, Shown("vinkel2_water"), back);
            int room2_2 = GameRunner.FrameOf(lines, Shown("vinkel3"), room2_1);
            int again = GameRunner.FrameOf(lines, Shown("vinkel2_water"), room2_2);
            int gate = GameRunner.FrameOf(lines, "\"GATE\"", again);
            int doll = GameRunner.FrameOf(lines, "\"The doll is pointing at the black water ...\"", gate);
            int water = GameRunner.FrameOf(lines, "\"DIVE\" | HUD/b_button | \"CANCEL\"", doll);
            int desk = GameRunner.FrameOf(lines, Shown("vinkel3"), water);
            int door = GameRunner.FrameOf(lines, Shown("vinkel12"), desk);
            int entrance_2 = GameRunner.FrameOf(lines, "World/Elevator/vinkel2", door);
            Ordered(room1_1, room1_2, back, room2_1, room2_2, again, gate, doll, water, desk, door, entrance_2);
        }

        [Fact]
        public void TurningTheValveFloodsBothRooms()
        {
            GameRunner.WriteSave(m_storage, "Floor0", "Room2_1", KEY, "Floor0.Room1.WallaceAnim", "1");
            // After the valve: Room2_2, its desk to Room1_2, down to Room1_1.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + TURN_VALVE + "wait 800\nDown\nwait 60\nA\nwait 60\nDown\nwait 60\n");
            int zoom = GameRunner.FrameOf(lines, ROOM + "wheel_zoom");
            int valve = GameRunner.FrameOf(lines, ROOM + "Animations/Vavle/0", zoom);
            int turned = GameRunner.FrameOf(lines, ROOM + "Animations/Vavle/6", valve);
            int black = GameRunner.FrameOf(lines, ROOM + "wheel_zoom | HUD/black", turned);
            int room2_1 = GameRunner.FrameOf(lines, ROOM + "vinkel2_water", black);
            int room1_1 = GameRunner.FrameOf(lines, ROOM + "vinkel1_water", room2_1);
            Ordered(zoom, valve, turned, black, room2_1, room1_1);
            // The screen is held black for 6 s after the fade before Room2_1 comes back.
            Assert.True(room2_1 - black > 360);
            Assert.Equal(-1, GameRunner.FrameOf(lines, Shown("vinkel1")));
        }

        [Fact]
        public void TheWheelLoopsWhileTheValveTurnsAndThePauseStopsIt()
        {
            GameRunner.WriteSave(m_storage, "Floor0", "Room2_1", KEY, "Floor0.Room1.WallaceAnim", "1");
            string turning = GameRunner.CONTINUE + TURN_VALVE + "wait 60\n";
            Assert.Equal(SoundState.Playing, Floor0Runner.PlayAndRead(turning, Floor0Runner.WheelState));
            // Start opens the in-game menu, RESUME closes it: the loop stays off.
            Assert.Equal(SoundState.Stopped, Floor0Runner.PlayAndRead(turning + "Pad.Start\nwait 3\nA\nwait 30\n", Floor0Runner.WheelState));
        }

        [Fact]
        public void WallaceAppearsOnceAndTheThoughtsFollowHim()
        {
            GameRunner.WriteSave(m_storage, "Floor0", "Room1_1", KEY);
            // Into Room2_1, the whole scene, the four thoughts, then Room2_2 and back.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "A\nwait 3600\nA\nwait 3\nA\nwait 3\nA\nwait 3\nA\nwait 3\n" +
                "Down\nwait 60\nDown\nwait 120\n");
            int wallace = GameRunner.FrameOf(lines, ROOM + "Animations/Wallace/0");
            int first = GameRunner.FrameOf(lines, "\"You must hurry up!\"", wallace);
            int last = GameRunner.FrameOf(lines, "\"Get through the gate!\"", first);
            // The first line with the room alone.
            int gone = GameRunner.FrameOf(lines, lines.Find(l => l.EndsWith("] " + ROOM + "vinkel2")));
            int thought = GameRunner.FrameOf(lines, "\"I don't understand ...\"", gone);
            int text1 = GameRunner.FrameOf(lines, "\"... if that was Martin Wallace ...\"", thought);
            int text2 = GameRunner.FrameOf(lines, "\"... then ... who am I?\"", text1);
            int text3 = GameRunner.FrameOf(lines, "\"Where is the gate he was talking about?\"", text2);
            // onText4 hides the last text and gives back the prompts and the cursor.
            int closed = GameRunner.FrameOf(lines, ROOM + "vinkel2 | HUD/navigator | HUD/cursor_idle", text3);
            int room2_2 = GameRunner.FrameOf(lines, ROOM + "vinkel3", closed);
            Ordered(wallace, first, last, gone, thought, text1, text2, text3, closed, room2_2);
            // He fades in for over a second before his first line and is gone a second before
            // the thoughts; the way back into Room2_1 does not call him again.
            Assert.True(first - wallace > 120);
            Assert.True(thought - gone >= 60);
            Assert.Equal(-1, GameRunner.FrameOf(lines, "Wallace", room2_2));
            Assert.DoesNotContain(lines, l => l.Contains("Wallace/") && l.Contains("HUD/cursor"));
        }

        [Fact]
        public void DivingEndsTheGameAndContinueResumesInRoom2_1()
        {
            GameRunner.WriteSave(m_storage, "Floor0", "Room2_1", KEY, "Floor0.Room1.WallaceAnim", "1", "Floor0.Room1.Water", "1");
            // The water, CANCEL, the water again, DIVE; the credits to their end, Start, CONTINUE.
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "Pad.LeftThumbstickDown 28\nA\nwait 3\nB\nwait 3\nA\nwait 3\nA\n" +
                "wait 2100\nPad.Start\nwait 3\nDown\nA\nwait 3\n");
            int ask = GameRunner.FrameOf(lines, "\"DIVE\" | HUD/b_button | \"CANCEL\"");
            int cancel = GameRunner.FrameOf(lines, ROOM + "vinkel2_water | HUD/navigator | HUD/cursor_use", ask);
            int again = GameRunner.FrameOf(lines, "\"DIVE\"", cancel);
            int black = GameRunner.FrameOf(lines, ROOM + "vinkel2_water | HUD/black", again);
            int credits = GameRunner.FrameOf(lines, "HUD/black | \"Programming & Design\" | \"Alex Sample\"", black);
            int thanks = GameRunner.FrameOf(lines, "\"Special Thanks\"", credits);
            int end = GameRunner.FrameOf(lines, "\"To be continued ...\"", thanks);
            int saving = GameRunner.FrameOf(lines, "\"Saving, do not turn off your console.\"", end);
            int menu = GameRunner.FrameOf(lines, "\"> NEW GAME\" | \"CONTINUE\" | \"OPTIONS\" | \"EXTRAS\" | \"EXIT\"", saving);
            int resumed = GameRunner.FrameOf(lines, ROOM + "vinkel2_water", menu);
            Ordered(ask, cancel, again, black, credits, thanks, end, saving, menu, resumed);
            // Start during the credits saves and leaves; it does not open the in-game menu.
            Assert.Equal(-1, GameRunner.FrameOf(lines, "RESUME"));
            Assert.Contains("<m_extras_unlocked>true</m_extras_unlocked>", File.ReadAllText(Path.Combine(m_storage, "settings.xml")));
        }

        [Fact]
        public void TheWaterSwapsRoom2_1sHotspots()
        {
            // Dry: the water, the gate and the doll do nothing, the valve spot zooms.
            GameRunner.WriteSave(m_storage, "Floor0", "Room2_1", KEY, "Floor0.Room1.WallaceAnim", "1");
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "Pad.LeftThumbstickDown 28\nA\nwait 3\nPad.LeftThumbstickUp 8\nA\nwait 3\n" +
                "Pad.LeftThumbstickLeft 15\nA\nwait 3\nPad.LeftThumbstickRight 15\nPad.LeftThumbstickUp 18\nA\nwait 60\n");
            Assert.Equal(-1, GameRunner.FrameOf(lines, "\"DIVE\""));
            Assert.Equal(-1, GameRunner.FrameOf(lines, "\"GATE\""));
            Assert.Equal(-1, GameRunner.FrameOf(lines, "\"The doll"));
            Assert.True(GameRunner.FrameOf(lines, ROOM + "wheel_zoom") > 0);

            // Flooded: the valve spot is gone.
            GameRunner.WriteSave(m_storage, "Floor0", "Room2_1", KEY, "Floor0.Room1.WallaceAnim", "1", "Floor0.Room1.Water", "1");
            lines = GameRunner.Play(GameRunner.CONTINUE + "Pad.LeftThumbstickDown 4\nA\nwait 60\n");
            Assert.Equal(-1, GameRunner.FrameOf(lines, "cursor_zoom"));
            Assert.Equal(-1, GameRunner.FrameOf(lines, ROOM + "wheel_zoom"));
        }

        [Fact]
        public void TheShownHandsLeadTheWalkToTheElevator()
        {
            // Any ShowHands value but "1" shows the hands with the arrow.
            GameRunner.WriteSave(m_storage, "Floor0", "Entrance_1", KEY, "Elevator.ShowHands", "2");
            List<string> lines = GameRunner.Play(GameRunner.CONTINUE + "Down\nwait 120\n");
            int walk = GameRunner.FrameOf(lines, "World/Floor0/Entrance/Animations/View1to2/0");
            int floor2_part = GameRunner.FrameOf(lines, "World/Floor2/Entrance/Animations/View1to2/1", walk);
            int hands = GameRunner.FrameOf(lines, "World/Elevator/Animations/HandsArrow/1", floor2_part);
            int elevator = GameRunner.FrameOf(lines, "World/Elevator/elevator_hands_arrow_640x360", hands);
            Ordered(walk, floor2_part, hands, elevator);
            // The Floor2 part stops at frame 30, before its third sheet.
            Assert.Equal(-1, GameRunner.FrameOf(lines, "World/Floor2/Entrance/Animations/View1to2/2"));
        }
    }
}
