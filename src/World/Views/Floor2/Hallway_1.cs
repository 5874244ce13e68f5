/*
 * Floor 2 hallway view that plays a one-time scripted ghost sequence over its scene until a saved
 * flag is set. Reset locks input, inventory, cursor and HUD and starts the fade-in. Update then
 * steps a state machine through the fade-in, a timed wait, a flickering texture animation, a short
 * white hold and a fade to white, changing gamepad rumble as it goes, and Draw renders the overlay
 * for the current state. When the last fade stops, "Floor2.Hallway.GhostAnim" is saved as "1", the
 * view switches to its second scene and controls return. Setup reads the same flag, so later
 * visits skip the sequence.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor2
{
    class Hallway_1 : View
    {
        /// <summary>
        /// Stages of the ghost sequence in the order Update walks them; OFF means no sequence runs
        /// and Draw adds nothing over the scene.
        /// </summary>
        enum ANIM_STATE
        {
            OFF = 0,
            FADE_IN,
            WAIT_FADE_IN,
            PLAY,
            WAIT_WHITE,
            FADE_OUT_WHITE
        }

        private Texture2D m_white;
        private Texture2D m_ghost;
        private TextureAnimation m_ghost_anim;
        private AlphaAnimation m_fade_in_anim;
        private AlphaAnimation m_fade_to_white_anim;

        private SoundEffect m_wallace_sound1;
        private SoundEffect m_wallace_sound2;

        /// <summary>
        /// Starts at FADE_IN so that a first visit plays the sequence; only HandleGhostAnim moves
        /// it to OFF, and nothing in this class moves it back.
        /// </summary>
        private ANIM_STATE m_anim_state = ANIM_STATE.FADE_IN;
        /// <summary>
        /// Countdown in seconds, reduced by elapsed time each update: 2 s after the fade-in and 0.5
        /// s of white before the flash.
        /// </summary>
        private float m_anim_timer;

        public Hallway_1(Game game, Area room) : base(game, room)
        {
            m_name = "Hallway_1";

            // Scene 0 is shown while the sequence can still play; HandleGhostAnim switches to
            // scene 1 once it has run.
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/vinkel1_small"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/vinkel1"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            m_ghost_anim = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Hallway/Animations/Ghost/");
            m_ghost_anim.SetFPS(20);
            m_ghost_anim.m_frame_smoothing = true;

            m_ghost = m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/vinkel1_anim");
            m_fade_in_anim = new AlphaAnimation(m_game, 50, true, m_ghost);

            m_white = m_room.m_CL.LoadTexture("HUD/white");
            // Overlay that fades the white texture, with its rate raised to 1200 through SetFPS;
            // WAIT_WHITE starts it, and FADE_OUT_WHITE updates and draws it.
            m_fade_to_white_anim = new AlphaAnimation(m_game, 27, true, m_white);
            m_fade_to_white_anim.SetFPS(1200);

            m_wallace_sound1 = m_room.m_CL.LoadSound(m_room.m_content_path + "Sound/wallace_appear");
            m_wallace_sound2 = m_room.m_CL.LoadSound(m_room.m_content_path + "Sound/wallace_flash");
        }

        /// <summary>
        /// Drops the sounds, textures and animations this view holds, calling Clear on the two
        /// alpha animations before releasing them, then lets the base view clear its own content.
        /// </summary>
        public override void Clear()
        {
            m_wallace_sound1 = null;
            m_wallace_sound2 = null;

            m_white = null;
            m_ghost = null;

            m_ghost_anim = null;

            if(m_fade_in_anim != null)
            {
                m_fade_in_anim.Clear();
                m_fade_in_anim = null;
            }

            if(m_fade_to_white_anim != null)
            {
                m_fade_to_white_anim.Clear();
                m_fade_to_white_anim = null;
            }

            base.Clear();
        }

        public override void Setup()
        {
            // Down leads to Hallway_2; the cursor rectangles below, in screen coordinates, lead to
            // SGS_Office_1, to Hallway_1_1, and through a door sound and fade to black to Room1_1.
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);            

            // Triggers
            ViewTrigger vt = new ViewTrigger(m_game, this, m_room.GetView("SGS_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            CursorTrigger t = new CursorTrigger(m_game, new Rectangle(810, 240, 60, 240), vt, Trigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(t);

            vt = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            t = new CursorTrigger(m_game, new Rectangle(380, 240, 50, 260), vt, Trigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(t);

            vt = new ViewTrigger(m_game, this, m_room.GetView("Room1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            vt.m_sound = m_game.m_door_open;
            t = new CursorTrigger(m_game, new Rectangle(270, 220, 80, 370), vt, Trigger.TRIGGER_TYPE.USE);
            m_triggers.Add(t);

            // If the sequence finished on an earlier visit, jump straight to the after-state so
            // Reset does not start it again.
            if (m_game.m_game_data.GetState("Floor2.Hallway.GhostAnim") == "1")
            {
                HandleGhostAnim();
            }
        }

        public override void Reset()
        {
            base.Reset();

            // Any state other than OFF means the sequence has not run yet, so the cursor and HUD
            // are hidden, input and inventory are blocked, and the fade-in starts with the first
            // sound; the end of FADE_OUT_WHITE in Update turns these back on.
            if (m_anim_state != ANIM_STATE.OFF)
            {
                m_game.m_input_enabled = false;
                m_game.m_inventory_enabled = false;
                m_game.m_show_cursor = false;
                m_game.m_hud.m_state = HUD.HUD_STATE.NONE;

                m_fade_in_anim.Play();
                m_game.PlaySound(m_wallace_sound1);
            }

            
        }

        /// <summary>
        /// Marks the sequence as done by showing scene 1 and setting OFF, which stops Update from
        /// advancing, stops Draw from overlaying and keeps Reset from restarting it.
        /// </summary>
        private void HandleGhostAnim()
        {
            ChangeScene(1);
            m_anim_state = ANIM_STATE.OFF;
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            base.HandleEvent(s_event);
        }

        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);

            // Each state other than OFF hides the cursor every frame and sets a rumble strength,
            // going 0.15, 0.15, 0.30 and 0.10, then 1.0 at the flash.
            switch (m_anim_state)
            {
                // Wait for Input
                case ANIM_STATE.OFF:
                    // Setting zero on each frame stops any rumble left over from the sequence.
                    GamePad.SetVibration(Game.PLAYER_INDEX, 0, 0);
                    break;

                // Fade In H-Render
                case ANIM_STATE.FADE_IN:
                    m_game.m_show_cursor = false;
                    GamePad.SetVibration(Game.PLAYER_INDEX, 0.15f, 0.15f);
                    m_fade_in_anim.Update(elapsed);

                    if (m_fade_in_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                    {
                        // For example, with 1/60 s frames the 2 s wait lasts about 120 updates
                        // before the ghost animation starts.
                        m_anim_timer = 2;
                        m_anim_state = ANIM_STATE.WAIT_FADE_IN;
                    }
                    break;

                // Wait a little bit
                case ANIM_STATE.WAIT_FADE_IN:
                    m_game.m_show_cursor = false;
                    GamePad.SetVibration(Game.PLAYER_INDEX, 0.15f, 0.15f);
                    m_anim_timer -= (float)elapsed.TotalSeconds;

                    if(m_anim_timer <= 0)
                    {
                        m_ghost_anim.Play();
                        m_anim_state = ANIM_STATE.PLAY;
                        m_anim_timer = 1.50f;
                    }
                    break;

                // Flickering animation
                case ANIM_STATE.PLAY:
                    m_game.m_show_cursor = false;
                    GamePad.SetVibration(Game.PLAYER_INDEX, 0.30f, 0.30f);
                    m_ghost_anim.Update(elapsed);
                    m_anim_timer -= (float)elapsed.TotalSeconds;

                    // PLAY ends only when the ghost animation reports that it has stopped; the
                    // white hold then begins.
                    if(m_ghost_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                    {
                        m_anim_state = ANIM_STATE.WAIT_WHITE;
                        m_anim_timer = 0.5f;
                    }
                    break;

                // Show white for 0.5 seconds
                case ANIM_STATE.WAIT_WHITE:
                    m_game.m_show_cursor = false;
                    GamePad.SetVibration(Game.PLAYER_INDEX, 0.10f, 0.10f);
                    m_anim_timer -= (float)elapsed.TotalSeconds;
                    
                    if(m_anim_timer <= 0)                    
                    {
                        m_game.PlaySound(m_wallace_sound2, 0.8f);
                        // m_reverse is cleared before each Play, so the white fade always starts
                        // with that flag unset, whatever it held before.
                        m_fade_to_white_anim.m_reverse = false;
                        m_fade_to_white_anim.Play();
                        m_anim_state = ANIM_STATE.FADE_OUT_WHITE;
                    }
                    break;

                // Fade Out Animation
                case ANIM_STATE.FADE_OUT_WHITE:
                    m_game.m_show_cursor = false;
                    GamePad.SetVibration(Game.PLAYER_INDEX, 1f, 1f);
                    m_fade_to_white_anim.Update(elapsed);

                    if (m_fade_to_white_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                    {
                        // The flag is saved before the state changes, so a later Setup finds the
                        // sequence done.
                        m_game.m_game_data.SetState("Floor2.Hallway.GhostAnim", "1");

                        HandleGhostAnim();

                        m_game.m_input_enabled = true;
                        m_game.m_inventory_enabled = true;
                        m_game.m_show_cursor = true;
                        // Puts the HUD back into this view's own state, replacing the NONE set in
                        // Reset, and fades it in.
                        m_game.m_hud.m_state = this.m_hud_state;
                        m_game.m_hud.FadeIn();
                    }

                    break;
            }
            
        }

        public override void Draw(SpriteBatch SB)
        {
            // The base view draws the scene first, and each case then layers its overlay on top.
            base.Draw(SB);

            switch (m_anim_state)
            {
                case ANIM_STATE.OFF:
                    break;

                // Fade In H-Render
                case ANIM_STATE.FADE_IN:
                    m_fade_in_anim.Draw(SB);
                    break;

                // Wait a little bit (white)
                case ANIM_STATE.WAIT_FADE_IN:                    
                    // Keeps the ghost render on screen between the fade-in and the flicker by
                    // drawing it additively over the whole view rectangle inside its own Begin and
                    // End.
                    SB.Begin(SpriteBlendMode.Additive);
                    SB.Draw(m_ghost, Game.VIEW_RECT, Color.White);                    
                    SB.End();
                    break;

                // Flickering animation
                case ANIM_STATE.PLAY:
                    m_ghost_anim.Draw(SB);
                    break;

                // Show white for 0.5 seconds
                case ANIM_STATE.WAIT_WHITE:
                    SB.Begin(SpriteBlendMode.Additive);
                    SB.Draw(m_white, Game.VIEW_RECT, Color.White);
                    SB.End();
                    break;

                // Fade Out Animation
                case ANIM_STATE.FADE_OUT_WHITE:
                    m_fade_to_white_anim.Draw(SB);
                    break;
            }
        }
    }
}
