/*
 * Shows a zoomed combination lock, lets the player turn its dial with keyboard or gamepad, and
 * checks each turn against a fixed sequence of direction and digit steps. Using the lock area
 * raises onUse, which resets the puzzle, sets m_use_lock and switches off the normal cursor,
 * inventory and input. While m_use_lock is set, Update polls UpdateLock each frame. Update also
 * runs the fade-back when the player leaves with B, and Draw overlays the current digit texture
 * and a turn hint. Solving the lock records a game-state flag, raises an event and activates the
 * trigger to the next view.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Game.World.Views.Floor3
{
    class OW_Office_1_3_1 : View
    {
        /// <summary>
        /// Digit textures added in order lock0 to lock9, so m_numbers[d] shows digit d. Draw
        /// indexes it with m_current_number, so that value must stay within 0 to 9.
        /// </summary>
        List<Texture2D> m_numbers = new List<Texture2D>();

        SoundEffect m_lock_roll;
        SoundEffect m_lock_open;

        /// <summary>
        /// Digit currently under the dial. UpdateLock wraps it to stay within 0 to 9, and 0 is the
        /// resting position that Reset restores.
        /// </summary>
        int m_current_number;
        /// <summary>
        /// True while the player is turning the lock. Update only calls UpdateLock while it is set,
        /// and Draw only shows the turn hint then.
        /// </summary>
        bool m_use_lock;

        /// <summary>
        /// Set when the player leaves with a nonzero digit. Update then lowers m_fade_lock_alpha
        /// and Draw blends the current digit out over digit 0.
        /// </summary>
        bool m_fade_lock;
        /// <summary>
        /// Alpha of the fading digit, counting down from 255. At 400 per second a full fade lasts
        /// about 0.64 s.
        /// </summary>
        float m_fade_lock_alpha = 255f;

        /// <summary>
        /// Digit the dial must land on next, turning in m_next_dir, for the sequence to advance.
        /// </summary>
        int m_next_number;
        /// <summary>
        /// Reset sets this to LEFT, and onUse calls Reset before any turn, so this starting value
        /// is replaced before it is read.
        /// </summary>
        LOCK_DIR m_next_dir = LOCK_DIR.RIGHT;
        /// <summary>
        /// Set by a turn in the wrong direction. Afterwards the dial still moves but no step is
        /// checked until Reset clears the flag, so the player must leave and use the lock again.
        /// </summary>
        bool m_puzzle_failed;

        /// <summary>
        /// Kept as a field so UpdateLock can activate it when the last step of the combination is
        /// matched.
        /// </summary>
        ViewTrigger m_unlock_trigger;

        public OW_Office_1_3_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "OW_Office_1_3_1";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/Puzzle03/owhite_lockzoom2"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            m_enable_navigator = false;

            m_hud_state = HUD.HUD_STATE.BACK;

            m_numbers.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/Puzzle03/lock0"));
            m_numbers.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/Puzzle03/lock1"));
            m_numbers.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/Puzzle03/lock2"));
            m_numbers.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/Puzzle03/lock3"));
            m_numbers.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/Puzzle03/lock4"));
            m_numbers.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/Puzzle03/lock5"));
            m_numbers.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/Puzzle03/lock6"));
            m_numbers.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/Puzzle03/lock7"));
            m_numbers.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/Puzzle03/lock8"));
            m_numbers.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/Puzzle03/lock9"));

            this.m_lock_roll = m_room.m_CL.LoadSound(m_room.m_content_path + "OW_Office/Sound/lock_roll");
            m_lock_open = m_room.m_CL.LoadSound(m_room.m_content_path + "OW_Office/Sound/lock_open");
        }

        /// <summary>
        /// Releases the sounds, digit textures and unlock trigger, then lets the base view clear
        /// its own state.
        /// </summary>
        public override void Clear()
        {
            this.m_lock_roll = null;
            this.m_lock_open = null;

            if (m_numbers != null)
            {
                for (int i = 0; i < m_numbers.Count; ++i)
                {
                    m_numbers[i] = null;
                }
            }
            m_numbers.Clear();
            m_numbers = null;

            m_unlock_trigger = null;
            base.Clear();
        }

        public override void Setup()
        {

            // Back returns to the parent view OW_Office_1_3. The unlock trigger leads to
            // OW_Office_1_3_2 and plays the lock-open sound.
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_1_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_back_trigger.m_render_to_scene = true;

            m_unlock_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_1_3_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            m_unlock_trigger.m_sound = m_lock_open;
            m_unlock_trigger.m_render_to_scene = true;

            // UpdateLock fires this trigger through m_game.ActivateTrigger once the combination is
            // completed.
            m_triggers.Add(m_unlock_trigger);

            // Using the lock area, from (470,180) to (820,540), raises OW_Office_1_3_1.onUse,
            // which HandleEvent handles.
            CursorTrigger ct = new CursorTrigger(m_game, new Rectangle(470, 180, 350, 360), "OW_Office_1_3_1.onUse", Trigger.TRIGGER_TYPE.USE);
            ct.m_activate_own = true;
            m_triggers.Add(ct);
        }

        /// <summary>
        /// Returns the puzzle to its start: dial at 0, lock not in use, no fade, not failed, first
        /// step a left turn to 7.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            // Stores the parent view's name, not this view's, as the current view in game data.
            m_game.m_game_data.m_view = "OW_Office_1_3";

            m_current_number = 0;
            m_use_lock = false;
            m_fade_lock = false;
            m_puzzle_failed = false;

            // Start of the combination. The full sequence is left to 7, right to 4, left to 5,
            // right to 6, left to 3, right to 1.
            m_next_dir = LOCK_DIR.LEFT;
            m_next_number = 7;
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch ( s_event )
            {
                // Entering the lock resets the sequence and switches off the game's cursor,
                // inventory and normal input, so that only UpdateLock reacts to keys; the HUD
                // switches to its cancel state.
                case "OW_Office_1_3_1.onUse":

                    Reset();

                    m_game.m_inventory_enabled = false;
                    m_game.m_show_cursor = false;
                    m_game.m_input_enabled = false;

                    m_game.m_hud.m_state = HUD.HUD_STATE.CANCEL;
                    m_game.m_hud.FadeIn();
                    // Clearing the held flags lets the very first press register as a new press in
                    // UpdateLock.
                    m_game.m_left_pressed = false;
                    m_game.m_right_pressed = false;
                    m_use_lock = true;

                    break;
            }

            base.HandleEvent(s_event);
        }

        /// <summary>
        /// A LEFT turn raises the digit and a RIGHT turn lowers it, as UpdateLock applies them.
        /// </summary>
        enum LOCK_DIR : int
        {
            LEFT = 0,
            RIGHT
        }

        /// <summary>
        /// Reads the keyboard and gamepad directly. Each direction keeps a pressed flag on m_game,
        /// so a held key or stick moves the dial by one step only, until it is released.
        /// </summary>
        private void UpdateLock(TimeSpan elapsed)
        {
            KeyboardState k_state = Keyboard.GetState();

            #region LEFT
            // A stick beyond -0.2, D-pad left or the Left key counts as a left turn; the 0.2
            // margin ignores small stick movements.
            if (GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.X < -0.2f ||
                GamePad.GetState(Game.PLAYER_INDEX).DPad.Left == ButtonState.Pressed ||
                k_state.IsKeyDown(Keys.Left))
            {
                if (!m_game.m_left_pressed)
                {
                    m_game.m_left_pressed = true;
                    m_game.PlaySound(m_lock_roll, 0.7f);

                    // A left turn raises the digit and wraps 9 to 0.
                    ++m_current_number;
                    if (m_current_number > 9)
                    {
                        m_current_number = 0;
                    }

                    // Turning left while a right step is expected fails the puzzle. Turning left
                    // toward the target just moves the dial until it equals m_next_number, which
                    // then flips the expected direction and picks the next target.
                    if( !m_puzzle_failed )
                    {
                        switch( m_next_dir )
                        {
                            case LOCK_DIR.LEFT:
                                if( m_next_number == m_current_number )
                                {
                                    m_next_dir = LOCK_DIR.RIGHT;
                                    // Maps each left target to the next right target: 7 to 4, 5 to
                                    // 6, 3 to 1. From reset, seven left turns reach 7 and expect
                                    // right to 4; three right turns (6, 5, 4) then expect left to
                                    // 5.
                                    switch(m_current_number)
                                    {
                                        case 7:
                                            m_next_number = 4;
                                            break;

                                        case 5:
                                            m_next_number = 6;
                                            break;

                                        case 3:
                                            m_next_number = 1;
                                            break;
                                    }
                                }
                                break;

                            case LOCK_DIR.RIGHT:
                                Console.WriteLine("*** Puzzle failed ***");
                                m_puzzle_failed = true;
                                break;
                        }
                    }
                }
            }
            else
            {
                // Releasing the key re-arms the next left press.
                m_game.m_left_pressed = false;
            }
            #endregion
            #region RIGHT
            if (GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.X > 0.2f ||
                GamePad.GetState(Game.PLAYER_INDEX).DPad.Right == ButtonState.Pressed ||
                k_state.IsKeyDown(Keys.Right))
            {
                if (!m_game.m_right_pressed)
                {
                    m_game.m_right_pressed = true;
                    m_game.PlaySound(m_lock_roll, 0.7f);

                    // A right turn lowers the digit and wraps 0 to 9.
                    --m_current_number;
                    if (m_current_number < 0)
                    {
                        m_current_number = 9;
                    }

                    if (!m_puzzle_failed)
                    {
                        switch (m_next_dir)
                        {
                            case LOCK_DIR.RIGHT:
                                if( m_next_number == m_current_number )
                                {
                                    m_next_dir = LOCK_DIR.LEFT;

                                    // Maps each right target to the next left target: 4 to 5, 6 to
                                    // 3. Reaching 1 completes the lock.
                                    switch( m_current_number )
                                    {
                                        case 5:
                                            break;

                                        case 4:
                                            m_next_number = 5;
                                            break;

                                        case 6:
                                            m_next_number = 3;
                                            break;

                                        case 1:
                                            // On completion, stores the safe as unlocked in game
                                            // data, announces it by event, gives back normal
                                            // input, cursor and inventory, and runs the unlock
                                            // trigger's fade to OW_Office_1_3_2.
                                            Console.WriteLine("*** Puzzle completed ***");
                                            m_game.m_game_data.SetState("Floor3.OW_Office.SafeUnlocked", "1");
                                            m_game.HandleEvent("OW_Office_1_3_1.SafeUnlocked");
                                            m_game.m_input_enabled = true;
                                            m_game.m_inventory_enabled = true;
                                            m_game.m_show_cursor = true;
                                            m_game.ActivateTrigger(m_unlock_trigger);
                                            break;
                                    }
                                }
                                break;

                            case LOCK_DIR.LEFT:
                                Console.WriteLine("*** Puzzle failed ***");
                                m_puzzle_failed = true; 
                                break;
                        }
                    }
                }
            }
            else
            {
                m_game.m_right_pressed = false;
            }
            #endregion

            // B leaves the lock. A nonzero dial first fades back to 0 over later Update frames,
            // while a dial already at 0 finishes at once.
            if (GamePad.GetState(Game.PLAYER_INDEX).Buttons.B == ButtonState.Pressed || k_state.IsKeyDown(Keys.B))
            {
                if (!m_game.m_b_pressed)
                {
                    m_game.m_b_pressed = true;
                    m_use_lock = false;
                    if (m_current_number != 0)
                    {
                        m_fade_lock_alpha = 255f;
                        m_fade_lock = true;
                    }
                    else
                    {
                        onFadeLockFinished();
                    }
                }
            }
            else
            {
                m_game.m_b_pressed = false;
            }
        }

        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);
            if (m_use_lock)
            {
                UpdateLock(elapsed);
            }
            if (m_fade_lock)
            {
                // Alpha falls by 400 per second. A 1/60 s frame lowers it by about 6.7, so 255
                // reaches 0 in roughly 0.64 s, and onFadeLockFinished then runs.
                m_fade_lock_alpha -= ((float)elapsed.TotalSeconds * 400);
                if (m_fade_lock_alpha <= 0)
                {
                    onFadeLockFinished();
                }
            }
        }

        /// <summary>
        /// Ends a cancelled lock session: resets the puzzle and dial, re-enables game input, cursor
        /// and inventory, and returns the HUD to its back state.
        /// </summary>
        private void onFadeLockFinished()
        {
            Reset();

            m_game.m_input_enabled = true;
            m_game.m_inventory_enabled = true;
            m_game.m_show_cursor = true;
            m_game.m_hud.m_state = HUD.HUD_STATE.BACK;
            m_game.m_hud.FadeIn();
            
            m_fade_lock = false;
        }

        public override void Draw(SpriteBatch SB)
        {
            try
            {
                base.Draw(SB);

                SB.Begin(SpriteBlendMode.AlphaBlend);

                // Outside a fade, the current digit texture covers the whole view. During the
                // fade, digit 0 sits underneath and the current digit is drawn on top with
                // m_fade_lock_alpha, so the dial appears to return to 0.
                if (!m_fade_lock)
                {
                    SB.Draw(m_numbers[m_current_number], Game.VIEW_RECT, Color.White);
                }
                else
                {
                    SB.Draw(m_numbers[0], Game.VIEW_RECT, Color.White);
                    SB.Draw(m_numbers[m_current_number], Game.VIEW_RECT, new Color(255, 255, 255, (byte)Math.Round(m_fade_lock_alpha)));
                }

                SB.End();

                if (m_use_lock)
                {
                    string TURN_LEFT_RIGHT = "TURN LEFT/RIGHT";
                    Vector2 t_size = m_game.m_hud.m_font.MeasureString(TURN_LEFT_RIGHT);

                    // Hint width is the icon, a 10-pixel gap and the text. A 40-wide icon and
                    // 200-wide text give 250, which is then centred by subtracting it from the
                    // view width and halving.
                    float hint_width = m_game.m_inventory.m_LS.Width + 10 + t_size.X;

                    // Places the icon so its bottom edge lines up with TS_AREA.Bottom.
                    Vector2 hint_pos = new Vector2((Game.VIEW_RECT.Width - hint_width) / 2, Game.TS_AREA.Bottom - m_game.m_inventory.m_LS.Height);

                    SB.Begin(SpriteBlendMode.AlphaBlend);
                    SB.Draw(m_game.m_inventory.m_LS, hint_pos, Color.White);
                    SB.End();

                    // The text starts after the icon and the gap, and sits 6 pixels lower than the
                    // icon's top.
                    hint_pos.X += m_game.m_inventory.m_LS.Width + 10;
                    hint_pos.Y += 6;
                    m_game.m_hud.DrawText(SB, TURN_LEFT_RIGHT, hint_pos);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
