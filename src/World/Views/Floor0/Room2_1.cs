/*
 * Runs a Room1 view on Floor0 with a dry and a flooded scene and a one-time cutscene of an
 * animated figure with captions. Reset starts the cutscene unless game state
 * Floor0.Room1.WallaceAnim is "1", locking input and the HUD and swapping the game music for its
 * own looped track. Update advances two state machines that hand control to each other: ANIM_STATE
 * for the figure and TEXT_STATE for the captions. Draw renders by the same states. A closing chain
 * of HUD texts through HandleEvent restores input and sets the flag. HandleWater and the dive
 * handler address triggers by their Setup order.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SGSCore;
using Game.World.Areas;

namespace Game.World.Views.Floor0
{
    class Room2_1 : View
    {
        /// <summary>
        /// This sound plays when the figure appears in Reset and again when the figure starts to
        /// fade out.
        /// </summary>
        SoundEffect m_appear_sound;

        /// <summary>
        /// The looped cutscene track. Its instance is created once in the constructor and disposed
        /// in Clear, and m_music_vol is the value the fades in Update write to it.
        /// </summary>
        SoundEffect m_music;
        SoundEffectInstance m_music_inst;
        /// <summary>
        /// Update consumes these flags. The fade-in stops at the settings-derived volume, and the
        /// fade-out stops the instance at zero.
        /// </summary>
        bool m_fade_in_music;
        bool m_fade_out_music;
        float m_music_vol;

        // WALLACE SCENE VARIABLES
        TextureAnimation m_wallace_anim;

        /// <summary>
        /// The figure moves through FADE_IN, PLAY, FADE_OUT, END and then OFF. PLAY is left only
        /// when the caption machine switches the state to FADE_OUT.
        /// </summary>
        enum ANIM_STATE
        {
            OFF,
            FADE_IN,
            PLAY,
            FADE_OUT,
            END
        }
        ANIM_STATE m_anim_state;

        /// <summary>
        /// The figure's opacity uses the 0 to 255 scale of a Color alpha byte and changes by 200
        /// per second. The timer holds the one-second pause between the fade-out and the follow-up
        /// text.
        /// </summary>
        float m_wallace_alpha;
        float m_anim_timer;

        /// <summary>
        /// WAIT counts down m_text_timer, and FADE_IN and FADE_OUT move m_text_alpha by 200 per
        /// second. SHOW counts down the same timer that was set when the caption was chosen, and
        /// IDLE does nothing.
        /// </summary>
        enum TEXT_STATE
        {
            IDLE,
            WAIT,
            FADE_IN,
            SHOW,
            FADE_OUT
        }
        TEXT_STATE m_text_state;

        /// <summary>
        /// This is the index of the next caption, 0 to 7. It reaches 8 once the last caption has
        /// been picked.
        /// </summary>
        int m_text_index;
        string m_text = "";
        float m_text_timer;
        float m_text_alpha;

        // CONSTRUCTOR
        public Room2_1(Game game, Area room) : base(game, room)
        {
            m_name = "Room2_1";

            // Scene 0 is the dry room and scene 1 the flooded one, which HandleWater selects.
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/vinkel2"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/vinkel2_water"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            // WALLACE SCENE
            m_wallace_anim = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Room1/Animations/Wallace/");

            m_music = m_room.m_CL.LoadSound("Intro/Sound/intro_music");
            m_music_inst = m_music.CreateInstance();
            // The volume is the settings value scaled by 0.1 and 0.7, so a setting of 10 gives 0.7
            // and a setting of 5 gives 0.35. The same formula is the fade-in target in Update and
            // is reapplied on VolumeChanged.
            m_music_inst.Volume = m_game.m_game_settings.m_sound_volume * (1f / 10f) * 0.7f;
            m_music_inst.IsLooped = true;

            m_appear_sound = m_room.m_CL.LoadSound("World/Floor4/Entrance/Sound/hands");
        }

        // METHODS
        public override void Clear()
        {
            m_appear_sound = null;

            m_wallace_anim = null;

            m_music = null;
            // The instance is disposed and nulled, so a second Clear skips the dispose. The other
            // references are only dropped.
            if (m_music_inst != null)
            {
                m_music_inst.Dispose();
                m_music_inst = null;
            }

            base.Clear();
        }
        public override void Reset()
        {
            base.Reset();

            // The flag is set only in the Room1.onText4 case, so every Reset before that point
            // restarts the cutscene from the first caption.
            if (m_game.m_game_data.GetState("Floor0.Room1.WallaceAnim") != "1")
            {
                m_game.m_show_cursor = false;
                m_game.m_input_enabled = false;
                m_game.m_inventory_enabled = false;
                m_game.m_hud.m_state = HUD.HUD_STATE.NONE;

                m_wallace_anim.Play();

                m_wallace_alpha = 0f;
                m_anim_state = ANIM_STATE.FADE_IN;

                m_text_state = TEXT_STATE.IDLE;
                m_text_index = 0;

                m_game.m_inventory.m_state = global::Game.Inventory.Inventory.INVENTORY_STATE.DISABLED;

                // HANDLE WALLACE MUSIC
                m_game.FadeOutMusic();
                m_fade_in_music = true;
                m_fade_out_music = false;
                m_music_vol = 0f;
                m_music_inst.Volume = 0;
                m_music_inst.Play();

                // PLAY SOUND EFFECT
                m_game.PlaySound(m_appear_sound, 0.7f, 0, 1);
            }
        }
        public override void Setup()
        {
            // TRIGGERS
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // Trigger order matters. Index 0 zooms to Room2_1_1, 1 is the gate, 2 the doll, 3 the
            // water area and 4 the fade to Room2_3. HandleWater and the Room2_1.onDive case refer
            // to these indices.
            ViewTrigger t_view = new ViewTrigger(m_game, this, m_room.GetView("Room2_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            CursorTrigger t_cursor = new CursorTrigger(m_game, new Rectangle(600, 380, 70, 60), t_view, Trigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(t_cursor);

            // GATE
            t_cursor = new CursorTrigger(m_game, new Rectangle(550, 560, 290, 60), "Room2_1.onGate", Trigger.TRIGGER_TYPE.ZOOM);
            t_cursor.m_activate_own = true;
            t_cursor.m_enabled = false;
            m_triggers.Add(t_cursor);

            // DOLL
            t_cursor = new CursorTrigger(m_game, new Rectangle(460, 450, 60, 150), "Room2_1.onDoll", Trigger.TRIGGER_TYPE.ZOOM);
            t_cursor.m_activate_own = true;
            t_cursor.m_enabled = false;
            m_triggers.Add(t_cursor);

            // WATER TRIGGER
            t_cursor = new CursorTrigger(m_game, m_room.m_CL, m_room.m_content_path + "Room1/vinkel2_water_collision", "Room2_1.onWater", Trigger.TRIGGER_TYPE.USE);
            t_cursor.m_activate_own = true;
            t_cursor.m_enabled = false;
            m_triggers.Add(t_cursor);

            // This view trigger has no cursor area. It is reached only through ActivateTrigger in
            // the dive handler.
            ViewTrigger t_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            m_triggers.Add(t_trigger);

            // CHECK FOR WATER EVENT
            if (m_game.m_game_data.GetState("Floor0.Room1.Water") == "1")
            {
                HandleWater();
            }
        }
        void HandleWater()
        {
            // Switches to the flooded scene, disables the zoom to Room2_1_1, and enables the gate,
            // doll and water triggers.
            ChangeScene(1);

            m_triggers[0].m_enabled = false;
            m_triggers[1].m_enabled = true;
            m_triggers[2].m_enabled = true;
            m_triggers[3].m_enabled = true;
        }

        // EVENT INPUT
        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }
        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                // WATER TRIGGER
                case "Floor0.Room1.Water":
                    HandleWater();
                    break;

                // WALLACE TEXTS
                case "Room1.onText1":
                    // Each ShowText call passes the name of the next case as its second argument,
                    // which chains the four texts.
                    m_game.m_hud.ShowText("... if that was Martin Wallace ...", "Room1.onText2");
                    break;
                case "Room1.onText2":
                    m_game.m_hud.ShowText("... then ... who am I?", "Room1.onText3");
                    break;
                case "Room1.onText3":
                    m_game.m_hud.ShowText("Where is the gate he was talking about?", "Room1.onText4");
                    break;
                case "Room1.onText4":
                    // Restores the input, inventory, cursor and HUD state that Reset switched off,
                    // using this view's own HUD state. It then sets the flag so that Reset will
                    // not replay the cutscene.
                    m_game.m_hud.HideText();
                    m_game.m_input_enabled = true;
                    m_game.m_inventory_enabled = true;
                    m_game.m_show_cursor = true;
                    m_game.m_hud.m_state = m_hud_state;
                    m_game.m_hud.FadeIn();
                    m_game.m_game_data.SetState("Floor0.Room1.WallaceAnim", "1");
                    break;

                // CURSOR CLICKS
                case "Room2_1.onGate":
                    m_game.m_hud.ShowText("GATE");
                    break;
                case "Room2_1.onDoll":
                    m_game.m_hud.ShowText("The doll is pointing at the black water ...");
                    break;
                case "Room2_1.onWater":
                    // The prompt is empty, and the two buttons raise Room2_1.onDive or
                    // Room2_1.onCancel.
                    m_game.m_hud.ShowAsk("", "DIVE", "CANCEL", "Room2_1.onDive", "Room2_1.onCancel");
                    break;

                case "Room2_1.onDive":
                    // Diving unlocks the extras in the settings and then fires trigger 4, the fade
                    // to black into Room2_3.
                    m_game.m_game_settings.m_extras_unlocked = true;
                    m_game.ActivateTrigger(m_triggers[4]);
                    break;
                case "Room2_1.onCancel":
                    m_game.m_hud.HideAsk();
                    break;

                case "VolumeChanged":
                    // During a music fade-in, Update overwrites this value with m_music_vol on the
                    // next frame.
                    m_music_inst.Volume = m_game.m_game_settings.m_sound_volume * (1f / 10f) * 0.7f;
                    break;
            }

            base.HandleEvent(s_event);
        }
        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);

            // The music fades at 1 volume unit per second, so going from 0 to a 0.7 target takes
            // 0.7 s. The volume is clamped to the target once it passes it.
            if (m_fade_in_music)
            {
                m_music_vol += (float)elapsed.TotalSeconds * 1f;
                if (m_music_vol >= m_game.m_game_settings.m_sound_volume * (1f / 10f) * 0.7f)
                {
                    m_music_vol = m_game.m_game_settings.m_sound_volume * (1f / 10f) * 0.7f;
                    m_fade_in_music = false;
                }

                m_music_inst.Volume = m_music_vol;
            }

            if (m_fade_out_music)
            {
                // The fade-out ends by stopping the instance at 0, so a later Reset can play it
                // again.
                m_music_vol -= (float)elapsed.TotalSeconds * 1f;
                if (m_music_vol <= 0)
                {
                    m_music_vol = 0;
                    m_music_inst.Stop();
                    m_fade_out_music = false;
                }

                m_music_inst.Volume = m_music_vol;
            }

            switch (m_anim_state)
            {
                case ANIM_STATE.FADE_IN:

                    // The cursor is forced hidden on every frame of the fade-in.
                    m_game.m_show_cursor = false;

                    m_wallace_anim.Update(elapsed);

                    // At 200 per second the figure reaches full opacity after about 1.28 s. The
                    // first caption then waits 1 s.
                    m_wallace_alpha += (float)elapsed.TotalSeconds * 200;
                    if (m_wallace_alpha >= 255)
                    {
                        m_anim_state = ANIM_STATE.PLAY;

                        m_text_index = 0;
                        m_text_timer = 1;
                        m_text_state = TEXT_STATE.WAIT;
                    }
                    break;

                case ANIM_STATE.PLAY:

                    // UPDATE ANIMATION
                    m_wallace_anim.Update(elapsed);

                    // WHEN FINISHED PLAY IN REVERSE
                    if (m_wallace_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                    {
                        m_wallace_anim.m_reverse = !m_wallace_anim.m_reverse;
                        m_wallace_anim.Play();
                    }
                    break;

                case ANIM_STATE.FADE_OUT:

                    m_wallace_anim.Update(elapsed);

                    // This fade starts from the 255 that the caption machine set. Once it crosses
                    // zero, the END pause is armed, this track fades out and the game music fades
                    // back in.
                    m_wallace_alpha -= (float)elapsed.TotalSeconds * 200;
                    if (m_wallace_alpha <= 0)
                    {
                        m_anim_state = ANIM_STATE.END;

                        m_anim_timer = 1f;

                        m_fade_out_music = true;
                        m_game.FadeInMusic();
                    }
                    break;

                case ANIM_STATE.END:
                    // After the 1 s pause the figure is gone, input is re-enabled and the first of
                    // the chained HUD texts appears.
                    m_anim_timer -= (float)elapsed.TotalSeconds;
                    if (m_anim_timer <= 0f)
                    {
                        m_anim_state = ANIM_STATE.OFF;

                        m_game.m_input_enabled = true;
                        m_game.m_hud.ShowText("I don't understand ...", "Room1.onText1");
                    }

                    break;
            }

            switch (m_text_state)
            {
                case TEXT_STATE.WAIT:
                    // When the wait ends, the next caption is chosen and m_text_timer gets its
                    // display time of 3 s or 3.5 s, which SHOW then counts down. For example, the
                    // first caption waits 1 s, fades in for about 1.28 s, shows for 3 s and fades
                    // out for about 1.28 s.
                    m_text_timer -= (float)elapsed.TotalSeconds;
                    if (m_text_timer <= 0)
                    {
                        m_text_timer = 3;

                        switch (m_text_index)
                        {
                            case 0:
                                m_text = "You must hurry up!";
                                ++m_text_index;
                                break;
                            case 1:
                                m_text = "Things are not what they seem ...";
                                ++m_text_index;
                                m_text_timer = 3.5f;
                                break;
                            case 2:
                                m_text = "I am Martin Wallace.";
                                ++m_text_index;
                                break;
                            case 3:
                                m_text = "There is not enough time to explain ...";
                                ++m_text_index;
                                m_text_timer = 3.5f;
                                break;
                            case 4:
                                m_text = "I'm here to help you ...";
                                ++m_text_index;
                                m_text_timer = 3.5f;
                                break;
                            case 5:
                                m_text = "... but Oswald White is doing all he can to stop us.";
                                ++m_text_index;
                                m_text_timer = 3.5f;
                                break;
                            case 6:
                                m_text = "You must find him before it's too late!";
                                ++m_text_index;
                                m_text_timer = 3.5f;
                                break;
                            case 7:
                                m_text = "Get through the gate!";
                                ++m_text_index;
                                break;
                        }

                        m_text_state = TEXT_STATE.FADE_IN;
                        m_text_alpha = 0f;
                    }
                    break;

                case TEXT_STATE.FADE_IN:
                    m_text_alpha += (float)elapsed.TotalSeconds * 200;
                    if (m_text_alpha >= 255)
                    {
                        m_text_alpha = 255;
                        m_text_state = TEXT_STATE.SHOW;
                    }
                    break;

                case TEXT_STATE.SHOW:
                    m_text_timer -= (float)elapsed.TotalSeconds;
                    if (m_text_timer <= 0)
                    {
                        m_text_state = TEXT_STATE.FADE_OUT;
                    }
                    break;

                case TEXT_STATE.FADE_OUT:
                    m_text_alpha -= (float)elapsed.TotalSeconds * 200;
                    if (m_text_alpha <= 0)
                    {
                        // After the eighth caption the index is 8. The appear sound plays, the
                        // figure starts fading out from full opacity and the captions go idle.
                        // Otherwise the next caption follows after a 0.5 s wait.
                        if (m_text_index == 8)
                        {
                            m_game.PlaySound(m_appear_sound, 0.7f, 0, 1);

                            m_anim_state = ANIM_STATE.FADE_OUT;
                            m_wallace_alpha = 255;
                            m_text_state = TEXT_STATE.IDLE;
                            break;
                        }
                        m_text_alpha = 0;
                        m_text_state = TEXT_STATE.WAIT;
                        m_text_timer = 0.5f;
                    }
                    break;
            }
        }
        public override void Draw(SpriteBatch SB)
        {
            base.Draw(SB);

            // DRAW WALLACE ANIMATION
            switch (m_anim_state)
            {
                case ANIM_STATE.FADE_IN:
                case ANIM_STATE.FADE_OUT:
                    m_wallace_anim.Draw(SB, new Color(255, 255, 255, (byte)Math.Round(m_wallace_alpha)));
                    break;
                case ANIM_STATE.PLAY:
                    m_wallace_anim.Draw(SB);
                    break;
                case ANIM_STATE.OFF:
                    break;
            }

            // DRAW WALLACE TEXT
            switch (m_text_state)
            {
                case TEXT_STATE.FADE_IN:
                case TEXT_STATE.SHOW:
                case TEXT_STATE.FADE_OUT:
                    {
                        Vector2 t_text_dim = m_game.m_hud.m_font2.MeasureString(m_text);
                        // Captions are centred horizontally in the view, with their bottom edge on
                        // the bottom of TS_AREA. For example, a 400-pixel-wide line in a
                        // 1280-pixel-wide view starts at x = 440.
                        Vector2 t_text_pos = new Vector2((Game.VIEW_RECT.Width - t_text_dim.X) / 2, Game.TS_AREA.Bottom - t_text_dim.Y);
                        m_game.m_hud.DrawText2(SB, m_text, t_text_pos, new Color(255, 255, 255, (byte)Math.Round(m_text_alpha)));
                    }
                    break;
            }
        }
    }
}
