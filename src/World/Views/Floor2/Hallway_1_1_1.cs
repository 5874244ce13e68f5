/*
 * A keypad view in front of the admin door. A large USE area switches it into button mode, where
 * ten digit triggers and arrow-key or gamepad navigation collect a typed code. m_triggers is read
 * by index, so the order in which Setup adds them matters: indices 0 to 8 are buttons 1 to 9,
 * index 9 is button 0 and index 10 is the USE area. Entering 1725 opens the door only after the
 * Floor2.Admin.LockEnabled state or event has switched on the red scene; the unlock then saves
 * state, shows the green scene and leaves through the back trigger.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor2
{
    class Hallway_1_1_1 : View
    {
        private SoundEffect m_button_sound;
        private SoundEffect m_door_sound;

        /// <summary>
        /// True while the keypad is active; HandleEvent and Update both branch on it.
        /// </summary>
        private bool m_button_mode = false;
        /// <summary>
        /// Set only by HandleLockEnabled; until then, key presses just click and the code is never
        /// checked.
        /// </summary>
        private bool m_lock_enabled = false;

        private string m_code = "";


        #region Construction & Destruction
        public Hallway_1_1_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "Hallway_1_1_1";

            // Scene indices matter: 0 is the starting scene, ChangeScene(1) marks the lock as
            // enabled and ChangeScene(2) follows a successful unlock.
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/admindoor_button_zoom_black"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/admindoor_button_zoom_red"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/admindoor_button_zoom_green"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            m_enable_navigator = false;

            m_hud_state = HUD.HUD_STATE.BACK;

            m_button_sound = m_room.m_CL.LoadSound("Sound/phone_button");
            m_door_sound = m_room.m_CL.LoadSound("Sound/door_lock_opens");
        }

        override public void Clear()
        {
            m_button_sound = null;
            m_door_sound = null;

            base.Clear();
        }
        #endregion


        #region Methods
        override public void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // The rectangles form a 3x3 grid at x 510, 600 and 700 and y 190, 280 and 370, each 70
            // by 80, with button 0 alone below the middle column.
            CursorTrigger ct = new CursorTrigger(m_game, new Rectangle(510, 190, 70, 80), "Hallway_1_1_1.onButton1", Trigger.TRIGGER_TYPE.UNKNOWN);
            ct.m_activate_own = true;
            m_triggers.Add(ct);
            ct = new CursorTrigger(m_game, new Rectangle(600, 190, 70, 80), "Hallway_1_1_1.onButton2", Trigger.TRIGGER_TYPE.UNKNOWN);
            ct.m_activate_own = true;
            m_triggers.Add(ct);
            ct = new CursorTrigger(m_game, new Rectangle(700, 190, 70, 80), "Hallway_1_1_1.onButton3", Trigger.TRIGGER_TYPE.UNKNOWN);
            ct.m_activate_own = true;
            m_triggers.Add(ct);

            ct = new CursorTrigger(m_game, new Rectangle(510, 280, 70, 80), "Hallway_1_1_1.onButton4", Trigger.TRIGGER_TYPE.UNKNOWN);
            ct.m_activate_own = true;
            m_triggers.Add(ct);
            ct = new CursorTrigger(m_game, new Rectangle(600, 280, 70, 80), "Hallway_1_1_1.onButton5", Trigger.TRIGGER_TYPE.UNKNOWN);
            ct.m_activate_own = true;
            m_triggers.Add(ct);
            ct = new CursorTrigger(m_game, new Rectangle(700, 280, 70, 80), "Hallway_1_1_1.onButton6", Trigger.TRIGGER_TYPE.UNKNOWN);
            ct.m_activate_own = true;
            m_triggers.Add(ct);

            ct = new CursorTrigger(m_game, new Rectangle(510, 370, 70, 80), "Hallway_1_1_1.onButton7", Trigger.TRIGGER_TYPE.UNKNOWN);
            ct.m_activate_own = true;
            m_triggers.Add(ct);
            ct = new CursorTrigger(m_game, new Rectangle(600, 370, 70, 80), "Hallway_1_1_1.onButton8", Trigger.TRIGGER_TYPE.UNKNOWN);
            ct.m_activate_own = true;
            m_triggers.Add(ct);
            ct = new CursorTrigger(m_game, new Rectangle(700, 370, 70, 80), "Hallway_1_1_1.onButton9", Trigger.TRIGGER_TYPE.UNKNOWN);
            ct.m_activate_own = true;
            m_triggers.Add(ct);

            ct = new CursorTrigger(m_game, new Rectangle(600, 470, 70, 80), "Hallway_1_1_1.onButton0", Trigger.TRIGGER_TYPE.UNKNOWN);
            ct.m_activate_own = true;
            m_triggers.Add(ct);

            // The USE area covers the whole keypad and overlaps every button, so Reset, onUse and
            // CancelButtonMode enable either it or the buttons, never both.
            ct = new CursorTrigger(m_game, new Rectangle(450, 90, 370, 510), "Hallway_1_1_1.onUse", Trigger.TRIGGER_TYPE.USE);
            ct.m_activate_own = true;
            m_triggers.Add(ct);

            // Restores the red scene and the lock flag when saved state says the lock is already
            // enabled, since the field starts out false and the view starts on scene 0.
            if (m_game.m_game_data.GetState("Floor2.Admin.LockEnabled") == "1")
                HandleLockEnabled();
        }

        override public void Reset()
        {
            base.Reset();

            // Records Hallway_1_1, the view the back trigger returns to, in the game data's m_view
            // instead of this view's own name.
            m_game.m_game_data.m_view = "Hallway_1_1";

            m_button_mode = false;

            for (int i = 0; i < 10; i++)
                m_triggers[i].m_enabled = false;

            m_triggers[10].m_enabled = true;
        }
        
        private void HandleLockEnabled()
        {
            ChangeScene(1);
            m_lock_enabled = true;
        }

        override public bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        override public void HandleEvent(string s_event)
        {
            if (m_button_mode == true)
            {
                // In button mode every event is swallowed here and base.HandleEvent is not
                // reached; only the digit events do anything.
                if (s_event.IndexOf("Hallway_1_1_1.onButton") == 0)
                {
                    // The prefix Hallway_1_1_1.onButton is 22 characters long, so index 22 is the
                    // digit; for example, Hallway_1_1_1.onButton7 appends 7.
                    m_code += s_event.Substring(22, 1);
                    // Caps the stored input by starting over once it reaches 64 digits.
                    if (m_code.Length >= 64)
                        m_code = "";

                    if (m_lock_enabled == true)
                    {
                        // Matches the sequence anywhere in the input, so 931725 opens the door as
                        // well as 1725, and earlier wrong digits need no clearing.
                        if (m_code.IndexOf("1725") != -1)
                        {
                            // The sound, the Floor2.Admin.Unlocked event and its saved state come
                            // first. Then the keypad closes, the USE area is disabled so it cannot
                            // reopen, the green scene is shown, and the view leaves through the
                            // back trigger that CancelButtonMode has just re-enabled.
                            m_game.PlaySound(m_door_sound, 1.0f, -0.5f, 0.0f);
                            m_game.HandleEvent("Floor2.Admin.Unlocked");
                            m_game.m_game_data.SetState("Floor2.Admin.Unlocked", "1");

                            CancelButtonMode();
                            m_triggers[10].m_enabled = false;

                            ChangeScene(2);
                            m_game.ActivateTrigger(m_back_trigger);
                        }
                        else
                            m_game.PlaySound(m_button_sound, 0.7f);
                    }
                    else
                        m_game.PlaySound(m_button_sound, 0.7f);
                }

                return;
            }

            switch (s_event)
            {
                case "Floor2.Admin.LockEnabled":
                    HandleLockEnabled();
                    break;

                case "Hallway_1_1_1.onUse":
                    // On entering button mode, the inventory and cursor updates are turned off
                    // while Update moves the cursor by hand, and the back trigger is disabled
                    // while the HUD offers cancel.
                    m_game.m_inventory_enabled = false;
                    m_game.m_update_cursor = false;

                    m_back_trigger.m_enabled = false;
                    m_game.m_hud.m_state = HUD.HUD_STATE.CANCEL;
                    m_game.m_hud.FadeIn();

                    m_button_mode = true;
                    // Places the cursor at 640,310, inside button 5, the centre of the grid that
                    // Update steps through.
                    m_game.m_cursor.m_pos.X = 640;
                    m_game.m_cursor.m_pos.Y = 310;
                    m_game.m_cursor.m_state = Cursor.CURSOR_STATE.IDLE;

                    for (int i = 0; i < 10; i++)
                        m_triggers[i].m_enabled = true;

                    m_triggers[10].m_enabled = false;

                    m_code = "";
                    break;
            }

            base.HandleEvent(s_event);
        }

        /// <summary>
        /// Undoes every setting made by onUse; it is called from Update when B is pressed and from
        /// the unlock path.
        /// </summary>
        private void CancelButtonMode()
        {
            m_game.m_inventory_enabled = true;
            m_game.m_update_cursor = true;

            m_back_trigger.m_enabled = true;
            m_game.m_hud.m_state = HUD.HUD_STATE.BACK;
            m_game.m_hud.FadeIn();

            m_button_mode = false;

            for (int i = 0; i < 10; i++)
                m_triggers[i].m_enabled = false;

            m_triggers[10].m_enabled = true;
        }
        
        /// <summary>
        /// Runs the base update first, then, in button mode, handles B to cancel and steps the
        /// cursor between button positions. Each direction uses a pressed flag on m_game, so a held
        /// key or stick moves the cursor only once per press.
        /// </summary>
        override public void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);

            
            if (m_button_mode == false)
                return;

            // Back 
            KeyboardState keyboard = Keyboard.GetState();
            GamePadState pad = GamePad.GetState(Game.PLAYER_INDEX);
            // B cancels button mode once per press; the shared m_b_pressed flag is cleared only
            // when the button is released.
            if (pad.Buttons.B == ButtonState.Pressed || keyboard.IsKeyDown(Keys.B) == true)
            {
                if (m_game.m_b_pressed == false)
                {
                    m_game.m_b_pressed = true;

                    CancelButtonMode();
                }
            }
            else
                m_game.m_b_pressed = false;
            
            // Move cursor left
            GamePadState move_pad = GamePad.GetState(Game.PLAYER_INDEX);
            // Left and right step 95 pixels across x 545, 640 and 735 and wrap at the ends; for
            // example, 545 minus 95 is 450, which is below 545, so the cursor goes to 735. They do
            // nothing on the bottom row at y 500, where button 0 has no neighbours.
            if (move_pad.ThumbSticks.Left.X < -0.2f || GamePad.GetState(Game.PLAYER_INDEX).DPad.Left == ButtonState.Pressed || keyboard.IsKeyDown(Keys.Left))
            {
                if (m_game.m_left_pressed == false)
                {
                    m_game.m_left_pressed = true;
                    
                    if (m_game.m_cursor.m_pos.Y < 470)
                    {
                        m_game.m_cursor.m_pos.X -= 95;

                        if (m_game.m_cursor.m_pos.X < 545)
                            m_game.m_cursor.m_pos.X = 735;
                    }
                }
            }
            else
                m_game.m_left_pressed = false;
            
            // Move cursor right
            move_pad = GamePad.GetState(Game.PLAYER_INDEX);
            if (move_pad.ThumbSticks.Left.X > 0.2f || GamePad.GetState(Game.PLAYER_INDEX).DPad.Right == ButtonState.Pressed || keyboard.IsKeyDown(Keys.Right))
            {
                if (m_game.m_right_pressed == false)
                {
                    m_game.m_right_pressed = true;
                    
                    if (m_game.m_cursor.m_pos.Y < 470)
                    {
                        m_game.m_cursor.m_pos.X += 95;

                        if (m_game.m_cursor.m_pos.X > 735)
                            m_game.m_cursor.m_pos.X = 545;
                    }
                }
            }
            else
                m_game.m_right_pressed = false;
            
            // Move cursor down
            move_pad = GamePad.GetState(Game.PLAYER_INDEX);
            // Down steps 95 pixels over y 215, 310 and 405 and wraps to 215; only the middle
            // column at x 640 also reaches 500, button 0. For example, 405 plus 95 is 500, which
            // is kept at x 640 but sent to 215 in the other columns.
            if (move_pad.ThumbSticks.Left.Y < -0.2f || GamePad.GetState(Game.PLAYER_INDEX).DPad.Down == ButtonState.Pressed || keyboard.IsKeyDown(Keys.Down))
            {
                if (m_game.m_down_pressed == false)
                {
                    m_game.m_down_pressed = true;

                    m_game.m_cursor.m_pos.Y += 95;
                    if (m_game.m_cursor.m_pos.X == 640)
                    {
                        if (m_game.m_cursor.m_pos.Y > 500)
                            m_game.m_cursor.m_pos.Y = 215;
                    }
                    else
                    {
                        if (m_game.m_cursor.m_pos.Y > 405)
                            m_game.m_cursor.m_pos.Y = 215;
                    }
                }
            }
            else
                m_game.m_down_pressed = false;
            
            // Move cursor up
            move_pad = GamePad.GetState(Game.PLAYER_INDEX);
            // Up mirrors down: below 215 it wraps to 500 in the middle column and to 405 in the
            // side columns.
            if (move_pad.ThumbSticks.Left.Y > 0.2f || GamePad.GetState(Game.PLAYER_INDEX).DPad.Up == ButtonState.Pressed || keyboard.IsKeyDown(Keys.Up))
            {
                if (m_game.m_up_pressed == false)
                {
                    m_game.m_up_pressed = true;
                    m_game.m_cursor.m_pos.Y -= 95;
                    if (m_game.m_cursor.m_pos.X == 640)
                    {
                        if (m_game.m_cursor.m_pos.Y < 215)
                            m_game.m_cursor.m_pos.Y = 500;
                    }
                    else
                    {
                        if (m_game.m_cursor.m_pos.Y < 215)
                            m_game.m_cursor.m_pos.Y = 405;
                    }
                }
            }
            else
                m_game.m_up_pressed = false;
        }

        #endregion

    }
}
