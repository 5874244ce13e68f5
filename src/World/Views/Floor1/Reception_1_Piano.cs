/*
 * Runs the piano puzzle in the reception back room, where a cursor steps across twelve fixed key
 * positions and each press plays that key's tone. Reset puts the cursor on key 9 and reads
 * Floor1.PianoReady to enable the puzzle and the music-box hint, and the onReady event can enable
 * them later. Once enabled, presses are matched against a four-key sequence. Finishing it locks
 * input and lets Update and Draw run a timed fade, melody and piano animation, which finally saves
 * Floor1.PianoCompleted and moves to Reception_1_Piano_2.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor1
{
    class Reception_1_Piano : View
    {
        /// <summary>
        /// Phases of the completion sequence, which Update steps through in declaration order; END
        /// is final and only draws the fade texture.
        /// </summary>
        private enum ANIM_STATE
        {
            FADE_OUT,
            WAIT,
            PIANO,
            FADE_OUT_END,
            END
        }

        /// <summary>
        /// Shared index into m_positions and m_sounds, kept in 0..11 by the wrap-around in Update.
        /// </summary>
        private int m_position_index;
        /// <summary>
        /// Key expected next in the sequence 9, 5, 2, 10.
        /// </summary>
        private int m_next_tone;

        private List<Vector2> m_positions = new List<Vector2>();
        private List<SoundEffect> m_sounds = new List<SoundEffect>();

        private TextureAnimation m_piano_anim;
        private AlphaAnimation m_fade_anim;

        private SoundEffect m_melody;
        private SoundEffect m_music_box_melody; 

        private ViewTrigger m_completed_trigger;

        /// <summary>
        /// While false, key presses still play their tones but never advance the sequence.
        /// </summary>
        private bool m_puzzle_enabled;
        private bool m_show_hint;
        private bool m_show_piano_anim;

        private ANIM_STATE m_anim_state;
        /// <summary>
        /// Seconds left in the WAIT phase (2) or the PIANO phase (7).
        /// </summary>
        private float m_wait_timer;
        /// <summary>
        /// Cooldown in seconds after the hint melody plays; X is not read while it is above zero.
        /// </summary>
        private float m_hint_play_timer;

        public Reception_1_Piano(Game game, Area room) : base(game, room)
        {
            m_name = "Reception_1_Piano";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + @"/Reception/backroom_piano"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            // Loaded from 12 down to 1, so index 0 plays file 12 and index 11 plays file 1; this
            // order must stay aligned with m_positions.
            m_sounds.Add(m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/12"));
            m_sounds.Add(m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/11"));
            m_sounds.Add(m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/10"));
            m_sounds.Add(m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/9"));
            m_sounds.Add(m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/8"));
            m_sounds.Add(m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/7"));
            m_sounds.Add(m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/6"));
            m_sounds.Add(m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/5"));
            m_sounds.Add(m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/4"));
            m_sounds.Add(m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/3"));
            m_sounds.Add(m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/2"));
            m_sounds.Add(m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/1"));

            // One cursor position per key, ordered left to right by x, with y either 490 or 422;
            // each index pairs with the same index in m_sounds.
            m_positions.Add(new Vector2(472, 490));
            m_positions.Add(new Vector2(506, 422));
            m_positions.Add(new Vector2(524, 490));
            m_positions.Add(new Vector2(558, 422));
            m_positions.Add(new Vector2(578, 490));
            m_positions.Add(new Vector2(638, 490));
            m_positions.Add(new Vector2(664, 422));
            m_positions.Add(new Vector2(692, 490));
            m_positions.Add(new Vector2(716, 422));
            m_positions.Add(new Vector2(748, 490));
            m_positions.Add(new Vector2(772, 422));
            m_positions.Add(new Vector2(804, 490));

            m_piano_anim = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + @"/Reception/Animations/Piano/");
            m_piano_anim.SetFPS(20);

            // A separate fade over the HUD fade texture, used only by the completion sequence;
            // m_fade_animation above belongs to the base view.
            m_fade_anim = new AlphaAnimation(m_game, 50, true, m_game.m_hud.m_fade);

            m_melody = m_room.m_CL.LoadSound(m_room.m_content_path + @"/Reception/Sound/melody_piano_puzzle");
            m_music_box_melody = m_game.m_CL.LoadSound(@"Sound/speldosa_melody");

            m_enable_navigator = false;

            m_hud_state = HUD.HUD_STATE.BACK;
        }

        public override void Clear()
        {
            for (int i = 0; i < m_sounds.Count; i++)
            {
                m_sounds[i] = null;
            }
            m_sounds.Clear();
            m_sounds = null;

            m_positions.Clear();
            m_positions = null;

            m_piano_anim = null;

            m_fade_anim = null;

            m_melody = null;

            m_music_box_melody = null;

            m_completed_trigger = null;

            base.Clear();
        }

        public override void Reset()
        {
            base.Reset();
            m_game.m_game_data.m_view = "Reception_1";

            m_game.m_update_cursor = false;
            m_game.m_show_cursor = true;
            m_game.m_cursor.m_state = Cursor.CURSOR_STATE.IDLE;
            // The cursor starts on key 9, the first key of the sequence, at 748,490.
            m_position_index = 9;
            m_game.m_cursor.m_pos = m_positions[m_position_index];

            // When the flag is not "1", m_show_hint keeps whatever value it already had.
            if (m_game.m_game_data.GetState("Floor1.PianoReady") == "1")
            {
                m_puzzle_enabled = true;
                m_show_hint = true;
            }
            else
            {
                m_puzzle_enabled = false;
            }
            // The sequence restarts from its first key every time the view is reset.
            m_next_tone = 9;
            m_show_piano_anim = false;
            // Arms the completion sequence in its first phase with reverse set, so the Play call
            // on success starts from FADE_OUT.
            m_anim_state = ANIM_STATE.FADE_OUT;
            m_fade_anim.m_reverse = true;

            // X is treated as already held, so an X still down on entry does not play the hint; it
            // takes effect only after a release.
            m_game.m_x_pressed = true;
        }

        public override void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Reception_1"),
                ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            m_completed_trigger = new ViewTrigger(m_game, this, m_room.GetView("Reception_1_Piano_2"),
                ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_completed_trigger.m_render_to_scene = true;
            m_triggers.Add(m_completed_trigger);
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                #region Reception_1_Piano
                case "Reception_1_Piano.Reset":
                    m_show_hint = false;
                    break;

                // Enables the puzzle and the hint without the view having to be reset.
                case "Reception_1_Piano.onReady":
                    m_show_hint = true;
                    m_puzzle_enabled = true;
                    break;
                #endregion
            }

            base.HandleEvent(s_event);
        }

        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);

            // While the completion sequence runs, the early return below skips all key and hint
            // input.
            if (m_show_piano_anim)
            {
                switch (m_anim_state)
                {
                    case ANIM_STATE.FADE_OUT:
                        m_fade_anim.Update(elapsed);

                        // When the first fade stops, the melody starts and a 2-second wait begins.
                        if (m_fade_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                        {
                            m_wait_timer = 2;
                            m_anim_state = ANIM_STATE.WAIT;

                            m_game.PlaySound(m_melody, 0.5f);                            
                        }
                        break;

                    case ANIM_STATE.WAIT:
                        // At 60 updates per second the 2-second wait lasts about 120 updates; the
                        // test is < 0, so it ends on the first update past zero.
                        m_wait_timer -= (float)elapsed.TotalSeconds;
                        if (m_wait_timer < 0)
                        {
                            // Reverse is cleared before Play, so this fade runs the other way from
                            // the opening one while the piano animation starts.
                            m_fade_anim.m_reverse = false;
                            m_fade_anim.Play();
                            m_piano_anim.Play();

                            m_anim_state = ANIM_STATE.PIANO;
                            m_wait_timer = 7;
                        }
                        break;

                    case ANIM_STATE.PIANO:
                        m_fade_anim.Update(elapsed);
                        m_piano_anim.Update(elapsed);

                        m_wait_timer -= (float)elapsed.TotalSeconds;
                        if (m_wait_timer < 0)
                        {
                            // Reverse is set again and the fade replays, while the piano animation
                            // keeps updating underneath it.
                            m_fade_anim.m_reverse = true;
                            m_fade_anim.Play();
                            m_anim_state = ANIM_STATE.FADE_OUT_END;
                        }
                        break;

                    case ANIM_STATE.FADE_OUT_END:
                        m_fade_anim.Update(elapsed);
                        m_piano_anim.Update(elapsed);

                        // Restores the input, inventory and cursor that the success branch turned
                        // off. The state is saved before the event and trigger fire, so anything
                        // they run sees Floor1.PianoCompleted as "1".
                        if (m_fade_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                        {
                            m_game.m_input_enabled = true;
                            m_game.m_inventory_enabled = true;
                            m_game.m_show_cursor = true;
                            m_anim_state = ANIM_STATE.END;

                            m_game.m_game_data.SetState("Floor1.PianoCompleted", "1");
                            m_game.HandleEvent("Floo1.onPianoCompleted");
                            m_game.ActivateTrigger(m_completed_trigger);
                            
                            // Pairs with the FadeOutMusic call made when the sequence was
                            // completed.
                            m_game.FadeInMusic();
                        }
                        break;
                }
                return;
            }

            KeyboardState keyboard = Keyboard.GetState();

            #region Update Cursor
            // Edge-detected: a move happens once per press, because the flag on m_game clears only
            // once no left input is held. The stick counts past 0.2 either way.
            if (GamePad.GetState(Game.PLAYER_INDEX).DPad.Left == ButtonState.Pressed ||
                GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.X < -0.2f ||
                keyboard.IsKeyDown(Keys.Left))
            {
                if (!m_game.m_left_pressed)
                {
                    m_game.m_left_pressed = true;
                    m_position_index--;
                    // Wraps around; for example, left from 0 goes to 11.
                    if (m_position_index < 0)
                    {
                        m_position_index = m_positions.Count - 1;
                    }
                    m_game.m_cursor.m_pos = m_positions[m_position_index];
                }
            }
            else
            {
                m_game.m_left_pressed = false; 
            }

            if (GamePad.GetState(Game.PLAYER_INDEX).DPad.Right == ButtonState.Pressed ||
                GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.X > 0.2f ||
                keyboard.IsKeyDown(Keys.Right))
            {
                if (!m_game.m_right_pressed)
                {
                    m_game.m_right_pressed = true;
                    m_position_index++;
                    // Wraps around; for example, right from 11 goes to 0.
                    if (m_position_index > m_positions.Count - 1)
                    {
                        m_position_index = 0;
                    }
                    m_game.m_cursor.m_pos = m_positions[m_position_index];
                }
            }
            else
            {
                m_game.m_right_pressed = false; 
            }
            #endregion

            if (GamePad.GetState(Game.PLAYER_INDEX).Buttons.A == ButtonState.Pressed ||
                keyboard.IsKeyDown(Keys.A))
            {
                if (!m_game.m_a_pressed)
                {
                    m_game.m_a_pressed = true;

                    // The tone plays on every press, even while the puzzle is disabled.
                    m_game.PlaySound(m_sounds[m_position_index], 0.5f);

                    if (m_puzzle_enabled)
                    {
                        // Pressing 9, 5, 2, 10 in turn moves m_next_tone one step on each match,
                        // and matching 10 finishes the puzzle.
                        if (m_next_tone == m_position_index)
                        {
                            switch (m_next_tone)
                            {
                                case 9:
                                    m_next_tone = 5;
                                    break;

                                case 5:
                                    m_next_tone = 2;
                                    break;

                                case 2:
                                    m_next_tone = 10;
                                    break;

                                // Locks input and starts the completion sequence; from the next
                                // update, m_show_piano_anim hands Update over to the state
                                // machine.
                                case 10:
                                    Console.WriteLine("*** Puzzle completed ***");
                                    m_game.m_input_enabled = false;
                                    m_game.m_inventory_enabled = false;
                                    m_game.m_show_cursor = false;
                                    m_fade_anim.Play();
                                    m_show_piano_anim = true;

                                    m_game.m_hud.FadeOut();
                                    m_game.FadeOutMusic(); 
                                    break;
                            }
                        }
                        else
                        {
                            // A wrong key resets the sequence, but a wrong 9 counts as a fresh
                            // first key. For example, 9, 5, 9 leaves 5 expected, so 5, 2, 10 still
                            // completes the puzzle.
                            if (m_position_index == 9)
                            {
                                m_next_tone = 5;
                            }
                            else
                            {
                                m_next_tone = 9;
                            }
                        }
                    }
                }
            }
            else
            {
                m_game.m_a_pressed = false; 
            }

            #region Play hint melody
            if (m_show_hint)
            {
                // X is polled only after the cooldown ends, and m_x_pressed stays set until then,
                // so X held through the 2 seconds does not replay until it is released.
                if (m_hint_play_timer <= 0)
                {
                    if (GamePad.GetState(Game.PLAYER_INDEX).Buttons.X == ButtonState.Pressed ||
                            keyboard.IsKeyDown(Keys.X))
                    {
                        if (!m_game.m_x_pressed)
                        {
                            m_game.m_x_pressed = true;

                            m_game.PlaySound(m_music_box_melody, 0.4f);
                            m_hint_play_timer = 2;
                        }
                    }
                    else
                    {
                        m_game.m_x_pressed = false;
                    }
                }
                else
                {
                    m_hint_play_timer -= (float)elapsed.TotalSeconds;
                }
            }
            #endregion
        }

        public override void Draw(SpriteBatch SB)
        {
            base.Draw(SB);

            // The hint label is hidden while the game menu is open or the game is in the inventory
            // state.
            if (m_show_hint && !m_game.m_show_game_menu &&
                m_game.m_state != Game.GAME_STATE.INVENTORY)
            {
                // The X icon sits at the bottom-left of TS_AREA with its bottom edge on
                // TS_AREA.Bottom, and the text starts 10 pixels to its right.
                Vector2 pos = new Vector2(Game.TS_AREA.Left, Game.TS_AREA.Bottom - m_game.m_inventory.m_x_button.Height);
                string s = "MUSIC BOX MELODY";

                SB.Begin(SpriteBlendMode.AlphaBlend);
                SB.Draw(m_game.m_inventory.m_x_button, pos, Color.White); 
                SB.End();

                pos.X += (m_game.m_inventory.m_x_button.Width + 10);
                m_game.m_hud.DrawText(SB, s, pos);
            }

            if (m_show_piano_anim)
            {
                // Each phase draws what its Update counterpart animates; WAIT and END cover
                // VIEW_RECT with the plain fade texture.
                switch (m_anim_state)
                {
                    case ANIM_STATE.FADE_OUT:
                        m_fade_anim.Draw(SB);
                        break;

                    case ANIM_STATE.WAIT:
                    case ANIM_STATE.END:
                        SB.Begin(SpriteBlendMode.AlphaBlend);
                        SB.Draw(m_game.m_hud.m_fade, Game.VIEW_RECT, Color.White); 
                        SB.End();
                        break;

                    case ANIM_STATE.PIANO:
                    case ANIM_STATE.FADE_OUT_END:
                        m_piano_anim.Draw(SB);
                        // The fade is drawn after the piano so it sits on top of the animation.
                        m_fade_anim.Draw(SB);
                        break;

                }
            }
        }
    }
}
