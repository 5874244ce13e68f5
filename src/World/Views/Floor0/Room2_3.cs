/*
 * Plays the closing credits when the player reaches this view. Reset marks the game as ended,
 * fades out the game music, starts the intro music from silence and plays the dive sound. It also
 * locks cursor, inventory and input. Update ramps the music up, steps the text state machine
 * through four pages, and watches A or Start to skip. A skip sets m_save, which Draw handles by
 * showing a saving notice, presenting it and saving settings. Draw then sets m_goto_menu, which
 * the next Update turns into the exit to the menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor0
{
    class Room2_3 : View
    {
        SoundEffect m_dive_sound;
        SoundEffect m_music;
        SoundEffectInstance m_music_inst;
        /// <summary>
        /// m_music_vol holds the ramped volume separately from the instance, so the fades can step
        /// it and clamp it each frame.
        /// </summary>
        bool m_fade_in_music;
        bool m_fade_out_music;
        float m_music_vol;

        /// <summary>
        /// Text opacity is kept as a float from 0 to 255 and rounded to a byte in Draw.
        /// </summary>
        float m_text_alpha;
        /// <summary>
        /// Selects the credits page in Draw: 0–2 show a heading and a name line, and 3 shows the
        /// closing line alone.
        /// </summary>
        int m_text_index;
        enum TEXT_STATE { WAIT, FADE_IN, SHOW, FADE_OUT };
        TEXT_STATE m_text_state;
        /// <summary>
        /// Shared countdown: first the 3 s delay before page 0 fades in, then the 5 s hold of each
        /// page in SHOW.
        /// </summary>
        float m_timer;

        /// <summary>
        /// Set by Update through SaveAndExit and consumed in Draw, so the notice is drawn in the
        /// same frame the save runs.
        /// </summary>
        bool m_save;
        /// <summary>
        /// Set in Draw after saving and consumed by the next Update, which performs the actual
        /// exit.
        /// </summary>
        bool m_goto_menu;

        public Room2_3(Game game, Area room)
            : base(game, room)
        {
            m_name = "Room2_3";

            // The only scene is the game's fade texture, used as a plain backdrop behind the
            // credits text.
            m_scenes.Add(m_game.m_fade_texture);

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.NONE;

            m_music = m_room.m_CL.LoadSound("Intro/Sound/intro_music");
            m_music_inst = m_music.CreateInstance();
            m_music_inst.Volume = (m_game.m_game_settings.m_sound_volume * 0.1f) * 0.7f;
            m_music_inst.IsLooped = true;

            m_dive_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "Room1/Sound/dive");
        }
        //------------------------------------------------
        public override void Clear()
        {
            m_dive_sound = null;
            m_music = null;
            if (m_music_inst != null)
            {
                m_music_inst.Dispose();
                m_music_inst = null;
            }

            base.Clear();
        }
        //------------------------------------------------
        public override void Reset()
        {
            base.Reset();

            m_game.m_game_ended = true;
            // Records Room2_1 as the current view in game data, so state written afterward points
            // there rather than at this credits view.
            m_game.m_game_data.m_view = "Room2_1";

            m_game.FadeOutMusic();

            m_fade_in_music = true;
            m_fade_out_music = false;
            // Music starts at volume 0, and Update's fade-in raises it to the configured level.
            m_music_vol = 0.0f;
            m_music_inst.Volume = 0.0f;
            m_music_inst.Play();

            m_timer = 3.0f;

            m_game.m_show_cursor = false;
            m_game.m_inventory_enabled = false;
            m_game.m_input_enabled = false;

            m_game.PlaySound(m_dive_sound, 0.7f);
            // Marking the button as already pressed means a button still held on entry won't skip
            // at once; it must be released and pressed again.
            m_game.m_a_pressed = true;

            // The inventory is disabled through its own state as well as the game flag above.
            m_game.m_inventory.m_state = global::Game.Inventory.Inventory.INVENTORY_STATE.DISABLED;
        }
        //------------------------------------------------
        public override void Setup()
        {
        }
        //------------------------------------------------
        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }
        //------------------------------------------------
        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "VolumeChanged":
                    // While the fade-in is still running, the next Update overwrites this value
                    // with m_music_vol. After that, the new setting takes effect directly.
                    m_music_inst.Volume = (m_game.m_game_settings.m_sound_volume * 0.1f) * 0.7f;
                    break;
            }

            base.HandleEvent(s_event);
        }
        //------------------------------------------------
        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);

            if (m_fade_in_music)
            {
                // Volume rises by 1.0 per second up to the configured level. For example, a
                // setting of 10 gives a target of 0.7, reached after about 0.7 s.
                m_music_vol += (float)elapsed.TotalSeconds * 1.0f;
                if (m_music_vol >= (m_game.m_game_settings.m_sound_volume * 0.1f) * 0.7f)
                {
                    m_music_vol = (m_game.m_game_settings.m_sound_volume * 0.1f) * 0.7f;
                    m_fade_in_music = false;
                }
                m_music_inst.Volume = m_music_vol;
            }

            //stop music after 1 sek
            if (m_fade_out_music)
            {
                m_music_vol -= (float)elapsed.TotalSeconds * 1.0f;
                if (m_music_vol <= 0.0f)
                {
                    m_music_vol = 0.0f;
                    m_music_inst.Stop();
                    m_fade_out_music = false;
                }
                m_music_inst.Volume = m_music_vol;
            }

            //skip on A button
            KeyboardState keyboard_state = Keyboard.GetState();
            GamePadState gamepad_state = GamePad.GetState(Game.PLAYER_INDEX);
            GamePadButtons buttons = gamepad_state.Buttons;
            // Gamepad A, keyboard A or gamepad Start all count as a skip press.
            if (buttons.A == ButtonState.Pressed || keyboard_state.IsKeyDown(Keys.A) || (GamePad.GetState(Game.PLAYER_INDEX).Buttons.Start == ButtonState.Pressed))
            {
                // Edge detection: only the frame on which a press begins triggers the skip, and
                // releasing every button re-arms it.
                if (m_game.m_a_pressed == false)
                {
                    m_game.m_a_pressed = true;

                    SaveAndExit();
                }
            }
            else
            {
                m_game.m_a_pressed = false;
            }

            switch (m_text_state)
            {
                //------------------
                case TEXT_STATE.WAIT:
                    {
                        m_timer -= (float)elapsed.TotalSeconds;
                        if (m_timer <= 0.0f)
                        {
                            m_text_state = TEXT_STATE.FADE_IN;
                        }
                    }
                    break;
                //------------------
                case TEXT_STATE.FADE_IN:
                    {
                        // 255 × 0.5 = 127.5 alpha per second, so a page fades fully in, or out, in
                        // 2 s.
                        m_text_alpha += (float)elapsed.TotalSeconds * 255.0f * 0.5f;
                        if (m_text_alpha >= 255.0f)
                        {
                            m_text_alpha = 255.0f;
                            m_text_state = TEXT_STATE.SHOW;
                            // Each page holds at full opacity for 5 s before fading out.
                            m_timer = 5.0f;
                        }
                    }
                    break;
                //------------------
                case TEXT_STATE.SHOW:
                    {
                        // Page 3 never counts down, so the closing line stays on screen until the
                        // player skips.
                        if (m_text_index < 3)
                        {
                            m_timer -= (float)elapsed.TotalSeconds;
                            if (m_timer <= 0.0f)
                            {
                                m_text_state = TEXT_STATE.FADE_OUT;
                            }
                        }
                    }
                    break;
                //------------------
                case TEXT_STATE.FADE_OUT:
                    {
                        m_text_alpha -= (float)elapsed.TotalSeconds * 255.0f * 0.5f;
                        // Alpha is clamped at 0, so the byte cast in Draw never wraps.
                        if (m_text_alpha <= 0.0f)
                        {
                            m_text_alpha = 0.0f;
                            m_text_state = TEXT_STATE.FADE_IN;
                            // The index advances only after the page is fully transparent, so the
                            // text never changes while visible. From page 2 it moves to 3 and then
                            // fades the closing line in.
                            m_text_index++;
                        }
                    }
                    break;
                //------------------
            }

            if (m_goto_menu == true)
            {
                // Cleared first so the exit runs once. The game-ended flag is reset before
                // onExitGame is called.
                m_goto_menu = false;
                m_game.m_game_ended = false;
                m_game.onExitGame();
            }
        }
        //------------------------------------------------
        private void SaveAndExit()
        {
            // Only raises the flag; the notice and SaveSettings run in the next Draw.
            m_save = true;
        }
        //------------------------------------------------
        public override void Draw(SpriteBatch SB)
        {
            base.Draw(SB);

            string txt = "";
            string txt2 = "";
            // Any index outside 0–3 leaves both strings empty.
            switch (m_text_index)
            {
                case 0: 
                    txt = "Programming & Design";
                    txt2 = "Alex Sample";
                    break;
                case 1:
                    txt = "Art, Music & Design";
                    txt2 = "Sam Example";
                    break;
                case 2:
                    txt = "Special Thanks";
                    txt2 = "Chris Placeholder and Pat Sample";
                    break;
                case 3:
                    txt = "To be continued ..."; 
                    txt2 = ""; 
                    break;
            }


            if (m_text_index == 3)
            {
                Vector2 txt_size = m_game.m_hud.m_font2.MeasureString(txt);
                // The single closing line is centred both horizontally and vertically.
                Vector2 txt_pos = new Vector2((Game.VIEW_RECT.Width - txt_size.X) / 2, (Game.VIEW_RECT.Height - txt_size.Y) / 2);
                // The byte cast assumes alpha stays within 0–255; FADE_IN clamps at 255 and
                // FADE_OUT at 0.
                m_game.m_hud.DrawText2(SB, txt, txt_pos, new Color(255, 255, 255, (byte)(Math.Round(m_text_alpha))));
            }
            else
            {
                Vector2 txt_size = m_game.m_hud.m_font2.MeasureString(txt);
                // Two-line layout: the heading's bottom edge and the name's top edge both sit on
                // the vertical centre line.
                Vector2 txt_pos = new Vector2((Game.VIEW_RECT.Width - txt_size.X) / 2, (Game.VIEW_RECT.Height / 2) - txt_size.Y);
                m_game.m_hud.DrawText2(SB, txt, txt_pos, new Color(255, 255, 255, (byte)(Math.Round(m_text_alpha))));

                txt_size = m_game.m_hud.m_font2.MeasureString(txt2);
                txt_pos = new Vector2((Game.VIEW_RECT.Width - txt_size.X) / 2, (Game.VIEW_RECT.Height / 2));
                m_game.m_hud.DrawText2(SB, txt2, txt_pos, new Color(255, 255, 255, (byte)(Math.Round(m_text_alpha))));
            }



            if (m_save == true)
            {
                txt = "Saving, do not turn off your console.";
                Vector2 txt_size = m_game.m_hud.m_font2.MeasureString(txt);
                Vector2 txt_pos = Vector2.Zero;
                txt_pos.X = (Game.VIEW_RECT.Width - txt_size.X) / 2;
                // The notice sits two text heights above the bottom of the view.
                txt_pos.Y = Game.VIEW_RECT.Height - (txt_size.Y * 2);
                m_game.m_hud.DrawText2(SB, txt, txt_pos, Color.White);
                // Present shows the frame with the notice before SaveSettings runs; afterward the
                // back buffer is cleared to black.
                m_game.GraphicsDevice.Present();
                m_game.SaveSettings();
                m_game.GraphicsDevice.Clear(Color.Black);
                m_save = false;
                // The exit is left to Update, which checks this flag on the following frame.
                m_goto_menu = true;
            }
        }
    }
}
