/*
 * Shows the zoomed-in elevator door in the first-floor hallway and gates entry behind saved
 * game-data flags. Setup builds the triggers first, then replays the stored Floor1.PowerOn,
 * Floor1.ElevatorOpen and Elevator.ShowHands states so the view matches progress. Events raised by
 * other views can switch the power on or open the door while playing. An open door enables a
 * full-screen hotspot that leads on to Hallway_1_Elevator_1_2, and while power is off Draw lays an
 * inactive-button sprite over the call button.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor1
{
    class Hallway_1_Elevator_1 : View
    { 
        private Texture2D m_elevator_button;

        /// <summary>
        /// Set only by HandlePowerOn; it decides both whether Draw shows the inactive-button
        /// overlay and whether the button event may open the door.
        /// </summary>
        private bool m_power_on;

        /// <summary>
        /// Kept in its own field as well as in m_triggers so the onElevator event can activate it
        /// directly.
        /// </summary>
        private ViewTrigger m_elevator_trigger;

        public Hallway_1_Elevator_1(Game game, Area room) : base(game, room)
        {
            m_name = "Hallway_1_Elevator_1";

            // Scene order matters because ChangeScene picks by index: 0 closed door, 1 open door,
            // 2 and 3 the two hands images.
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + @"/Hallway/elevator_zoom_closed"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + @"/Hallway/elevator_zoom"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + @"/Hallway/elevator_zoom_hands"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + @"/Hallway/elevator_zoom_hands_arrow"));
            m_elevator_button = m_room.m_CL.LoadTexture(m_room.m_content_path + @"/Hallway/elevator_zoom_inactive_button");

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            m_enable_navigator = false;

            m_hud_state = HUD.HUD_STATE.BACK;
        }

        public override void Clear()
        {
            m_elevator_button = null;
            m_elevator_trigger = null;
            base.Clear();
        }

        public override void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"),
                ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_back_trigger.m_render_to_scene = true;

            ViewTrigger vt = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1_Elevator_1_1"),
                ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            vt.m_render_to_scene = true;

            // Small hotspot around the call button; the inactive-button sprite drawn from 940,280
            // starts inside it.
            Rectangle r = new Rectangle(936, 276, 44, 56);
            CursorTrigger ct = new CursorTrigger(m_game, r, vt, Trigger.TRIGGER_TYPE.ZOOM_SMALL);
            m_triggers.Add(ct);

            m_elevator_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1_Elevator_1_2"),
                ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_elevator_trigger.m_render_to_scene = true;
            m_triggers.Add(m_elevator_trigger);

            // Full-screen hotspot that starts disabled and raises its own event instead of
            // changing view; HandleElevatorOpen turns it on.
            r = new Rectangle(140, 0, 740, 600);
            ct = new CursorTrigger(m_game, r, "Hallway_1_Elevator_1.onElevator", Trigger.TRIGGER_TYPE.ZOOM);
            ct.m_enabled = false;
            ct.m_activate_own = true;
            m_triggers.Add(ct);

            // Saved flags are applied only after every trigger has been added, because
            // HandleElevatorOpen toggles triggers by list index.
            if (m_game.m_game_data.GetState("Floor1.PowerOn") == "1")
            {
                HandlePowerOn();
            }

            if (m_game.m_game_data.GetState("Floor1.ElevatorOpen") == "1")
            {
                HandleElevatorOpen();
            }

            // Any non-empty value shows hands; HandleShowHands picks the scene from the exact
            // value.
            if (m_game.m_game_data.GetState("Elevator.ShowHands") != "")
            {
                HandleShowHands();
            }
        }

        public override void Reset()
        {
            base.Reset();

            m_game.m_update_cursor = true;
        }

        private void HandlePowerOn()
        {
            m_power_on = true;
        }

        private void HandleElevatorOpen()
        {
            ChangeScene(1);
            // The indices follow the add order in Setup: 0 is the call-button hotspot and 2 is the
            // full-screen elevator hotspot.
            m_triggers[0].m_enabled = false;
            m_triggers[2].m_enabled = true;
        }

        private void HandleShowHands()
        {
            // A value of "1" gives scene 2, and any other non-empty value gives scene 3.
            if (m_game.m_game_data.GetState("Elevator.ShowHands") == "1")
            {
                ChangeScene(2);
                return;
            }

            ChangeScene(3);
        }
        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                #region Reception
                case "Reception_2.onButton":
                    HandlePowerOn();
                    // Writes the closed-door texture into whichever scene slot is current, not
                    // necessarily slot 0.
                    m_scenes[m_current_scene] = m_room.m_CL.LoadTexture(m_room.m_content_path + @"/Hallway/elevator_zoom_closed");
                    break;
                #endregion

                #region Hallway_1_Elevator_1_1
                case "Hallway_1_Elevator_1_1.onButton":
                    // With the power off, the button press is ignored and the door stays closed.
                    if (m_power_on == true)
                    {
                        HandleElevatorOpen();
                    }
                    break;
                #endregion

                #region Hallway_1_Elevator_1
                case "Hallway_1_Elevator_1.onElevator":
                    // The cursor is hidden before the move to Hallway_1_Elevator_1_2 begins.
                    m_game.m_show_cursor = false;
                    m_game.ActivateTrigger(m_elevator_trigger);
                    break;
                #endregion

            }

            base.HandleEvent(s_event);
        }

        public override void Draw(SpriteBatch SB)
        {
            base.Draw(SB);

            if (m_power_on == false)
            {
                SB.Begin(SpriteBlendMode.AlphaBlend);
                // Max keeps the brighter of sprite and scene for each channel, so the overlay can
                // only lighten the button area.
                SB.GraphicsDevice.RenderState.AlphaBlendOperation = BlendFunction.Max;
                // Drawn at twice the texture size; for example, a 20x26 sprite covers 40x52 pixels
                // starting at 940,280.
                SB.Draw(m_elevator_button, new Rectangle(940, 280, m_elevator_button.Width * 2, m_elevator_button.Height * 2), Color.White);
                SB.End();
            }
        }
    }
}
