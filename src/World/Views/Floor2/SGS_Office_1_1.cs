/*
 * Runs a block-breaking minigame drawn under an office computer screen. The constructor loads
 * assets and calls ResetGame, which leaves the game in PRESS_A. Update then asks PLAY or CANCEL
 * through the HUD, and the onPlay event switches to PLAYING, where UpdateGame moves pad and ball
 * each frame, resolves wall, pad and block collisions and scores removed blocks. A miss leads to
 * GAME_OVER and back to SGS_Office_1. Clearing every block sets game-data flags, raises events and
 * moves on to SGS_Office_1_1_1. The AfterShowLock event later sets FINISHED, which returns to the
 * office. Draw renders the field, trails, score and the screen overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor2
{
    class SGS_Office_1_1 : View
    {
        /// <summary>
        /// Flow: PRESS_A shows the prompt once and moves to WAIT; HandleEvent moves WAIT to
        /// PLAYING; UpdateGame moves PLAYING to GAME_OVER or COMPLETED; the AfterShowLock event
        /// sets FINISHED.
        /// </summary>
        private enum GAME_STATE
        {
            PRESS_A,
            WAIT,
            PLAYING,
            GAME_OVER,
            COMPLETED,
            FINISHED,
        }

        private GAME_STATE m_game_state;

        private Texture2D m_white;
        private Rectangle m_pad = Rectangle.Empty;
        private Vector2 m_pad_pos = Vector2.Zero;
        /// <summary>
        /// Last three pad positions, newest at index 0; UpdateGame shifts them each frame, the
        /// collision code rolls back to index 0, and Draw renders all three as a fading trail.
        /// </summary>
        private Vector2[] m_prev_pad_pos = new Vector2[3];
        private Rectangle m_ball = Rectangle.Empty;
        /// <summary>
        /// Sub-pixel ball position; m_ball holds the rounded copy used for drawing and for the wall
        /// tests on the next frame.
        /// </summary>
        private Vector2 m_ball_pos = Vector2.Zero;
        private Vector2[] m_prev_ball_pos = new Vector2[3];
        /// <summary>
        /// Pixels per second; ResetGame sets 150 and UpdateGame adds m_ball_accel per second up to
        /// m_max_ball_speed, so the cap is reached after (800 - 150) / 2 = 325 seconds of play.
        /// </summary>
        private float m_ball_speed;
        private Vector2 m_ball_dir = Vector2.Zero;
        private float m_ball_accel = 2.0f;
        private float m_max_ball_speed = 800;
        /// <summary>
        /// Play area from x 270 to 1010 and y 168 to 594. The top, left and right edges bounce the
        /// ball; crossing the bottom ends the game.
        /// </summary>
        private Rectangle m_walls = new Rectangle(270, 168, 740, 426);
        private List<Rectangle> m_blocks = new List<Rectangle>();

        /// <summary>
        /// Set after a pad hit so the pad is not tested again while the ball leaves it; cleared
        /// when the ball hits the top wall or a block.
        /// </summary>
        private bool m_ignore_pad_collision = false;

        private SpriteFont m_font;

        float m_game_over_timer = 1.0f;
        int m_score = 0;
        /// <summary>
        /// Points for the next block; each removal adds it to m_score and then raises it by one.
        /// </summary>
        int m_block_score = 10;
        Color m_game_color = new Color(255, 255, 255, 255);

        TextureAnimation m_doll_anim;
        bool m_play_doll_anim = false;

        /// <summary>
        /// Seconds left before leaving the COMPLETED or FINISHED state.
        /// </summary>
        float m_completed_timer;

        SoundEffect m_ball_hits_block;
        SoundEffect m_ball_hits_pad;
        SoundEffect m_ball_miss;
        SoundEffect m_doll_screen;
        SoundEffect m_number_sound;

        /// <summary>
        /// Countdown to the next toggle of m_score_visible while the final score flashes.
        /// </summary>
        float m_blink_timer = 0;
        bool m_score_visible = true;

        /// <summary>
        /// Loads the screen scene, doll animation, font and sounds, turns off the navigator and the
        /// HUD, then calls ResetGame so the view starts in PRESS_A with a fresh field.
        /// </summary>
        public SGS_Office_1_1(Game game, Area room)
            : base(game,room)
        {
            m_name = "SGS_Office_1_1";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "SGS_Office/sgs_room_computerscreen"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            m_doll_anim = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "SGS_Office/Animations/Doll/");

            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.NONE;

            m_white = m_room.m_CL.LoadTexture("HUD/white");
            m_pad = new Rectangle(0, 0, 100, 20);
            m_ball = new Rectangle(0, 0, 8, 8);

            m_font = m_room.m_CL.LoadFont("Fonts/SpriteFont3");

            m_ball_hits_block = m_room.m_CL.LoadSound(m_room.m_content_path + "Sound/ball_hits_block");
            m_ball_hits_pad = m_room.m_CL.LoadSound(m_room.m_content_path + "Sound/ball_hits_pad");
            m_ball_miss = m_room.m_CL.LoadSound(m_room.m_content_path + "Sound/ball_miss");
            m_doll_screen = m_room.m_CL.LoadSound(m_room.m_content_path + "Sound/doll_screen");
            m_number_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "Sound/text_walls");

            ResetGame();
        }

        /// <summary>
        /// After this, m_blocks and the history arrays are null, so ResetGame or UpdateGame would
        /// throw if the view ran again.
        /// </summary>
        public override void Clear()
        {
            m_ball_hits_block = null;
            m_ball_hits_pad = null;
            m_ball_miss = null;
            m_doll_screen = null;
            m_number_sound = null;

            m_white = null;

            m_prev_pad_pos = null;
            m_prev_ball_pos = null;
            if (m_blocks != null)
            {
                m_blocks.Clear();
                m_blocks = null;
            }
            m_font = null;
            m_doll_anim = null;
            base.Clear();
        }

        /// <summary>
        /// Puts pad and ball at their start positions, fills the history arrays with them so no
        /// trail shows, picks a random upward direction, rebuilds the blocks and returns to
        /// PRESS_A. Score and block value restart at 0 and 10.
        /// </summary>
        private void ResetGame()
        {
            m_score = 0;
            m_block_score = 10;

            // The pad is centred on the view with its bottom at y 560, so its top is 540; the
            // integer division drops half a pixel on odd widths.
            m_pad_pos.X = (Game.VIEW_RECT.Width - m_pad.Width) / 2;
            m_pad_pos.Y = 560 - m_pad.Height;
            m_prev_pad_pos[0] = m_pad_pos;
            m_prev_pad_pos[1] = m_pad_pos;
            m_prev_pad_pos[2] = m_pad_pos;
            m_pad.X = (int)Math.Round(m_pad_pos.X);
            m_pad.Y = (int)Math.Round(m_pad_pos.Y);

            m_ball_pos.X = (Game.VIEW_RECT.Width - m_ball.Width) / 2;
            // The ball rests on the pad: 560 - 20 - 8 = 532.
            m_ball_pos.Y = 560 - m_pad.Height - m_ball.Height;
            m_prev_ball_pos[0] = m_ball_pos;
            m_prev_ball_pos[1] = m_ball_pos;
            m_prev_ball_pos[2] = m_ball_pos;
            m_ball.X = (int)Math.Round(m_ball_pos.X);
            m_ball.Y = (int)Math.Round(m_ball_pos.Y);

            // The X share comes from GetRandom(-100, 100) scaled by 0.01 and Y is fixed at -1, so
            // the ball always starts upward; e.g. 50 gives (0.5, -1), normalized to about (0.447,
            // -0.894).
            m_ball_dir = new Vector2(m_game.GetRandom(-100, 100) * 0.01f, -1);
            m_ball_dir.Normalize();

            m_ball_speed = 150;

            m_blocks.Clear();
            // Five rows of ten 50x20 blocks from (400, 260), covering x 400 to 900 and y 260 to
            // 360: 50 blocks in all.
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    m_blocks.Add(new Rectangle(400 + 50 * j, 260 + 20 * i, 50, 20));
                }
            }

            m_ignore_pad_collision = false;

            m_play_doll_anim = false;

            m_score_visible = true;
            m_game_state = GAME_STATE.PRESS_A;
        }

        /// <summary>
        /// Records SGS_Office_1 as the current view and hides the cursor; re-entering after
        /// FINISHED also keeps input disabled.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            m_game.m_game_data.m_view = "SGS_Office_1";

            m_game.m_show_cursor = false;

            if (m_game_state == GAME_STATE.FINISHED)
            {
                m_game.m_input_enabled = false;
            }
        }

        /// <summary>
        /// The back trigger returns to SGS_Office_1; the single entry added to m_triggers, index 0,
        /// leads to SGS_Office_1_1_1 and is used when the game is completed.
        /// </summary>
        public override void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("SGS_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);

            ViewTrigger trigger = new ViewTrigger(m_game, this, m_room.GetView("SGS_Office_1_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            m_triggers.Add(trigger);
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                // PLAY chosen: the cursor, its updates and the inventory are turned off, and the
                // HUD shows only a cancel control while the game runs.
                case "SGS_Office_1_1.onPlay":
                    m_game.m_hud.HideAsk();
                    m_game.m_update_cursor = false;
                    m_game.m_show_cursor = false;
                    m_game.m_inventory_enabled = false;
                    m_game.m_hud.m_state = HUD.HUD_STATE.CANCEL;
                    m_game.m_hud.FadeIn();

                    m_game_state = GAME_STATE.PLAYING;
                    break;

                // CANCEL chosen: restores the cursor and inventory and leaves through the back
                // trigger.
                case "SGS_Office_1_1.onCancel":
                    m_game.m_hud.HideAsk();
                    m_game.m_update_cursor = true;
                    m_game.m_show_cursor = true;
                    m_game.m_inventory_enabled = true;
                    m_game.ActivateTrigger(m_back_trigger);
                    break;

                // Restarts the minigame: ResetGame rebuilds the field and returns to PRESS_A, so
                // the prompt shows again on the next Update.
                case "SGS_Office_1.onCPU":
                    ResetGame();
                    break;

                // Starts the FINISHED phase: the score flashes for 2 seconds, then Update returns
                // to the office view.
                case "SGS_Office_1_1.AfterShowLock":
                    m_completed_timer = 2.0f;
                    m_score_visible = true;
                    m_game_state = GAME_STATE.FINISHED;
                    break;
            }

            base.HandleEvent(s_event);
        }

        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);

            // When the doll animation stops, it is paused on its end frame so Draw keeps showing
            // the last image.
            if (m_play_doll_anim)
            {
                m_doll_anim.Update(elapsed);

                if (m_doll_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                {
                    m_doll_anim.m_state = Animation2D.ANIM_STATE.ANIM_STATE_PAUSED;
                    m_doll_anim.SetFrame(m_doll_anim.m_end_frame);
                }
            }

            switch (m_game_state)
            {
                // Shows the PLAY/CANCEL prompt once; WAIT has no case here, so nothing happens
                // until HandleEvent gets the prompt's answer.
                case GAME_STATE.PRESS_A:
                    m_game.m_hud.ShowAsk("", "PLAY", "CANCEL", "SGS_Office_1_1.onPlay", "SGS_Office_1_1.onCancel");
                    m_game_state = GAME_STATE.WAIT;
                    break;

                case GAME_STATE.PLAYING:
                    UpdateGame(elapsed);
                    break;

                // One second after a miss, the back trigger, disabled when the ball was lost, is
                // enabled again and activated. The state stays GAME_OVER until ResetGame.
                case GAME_STATE.GAME_OVER:
                    m_game_over_timer -= (float)elapsed.TotalSeconds;
                    if (m_game_over_timer < 0)
                    {
                        m_back_trigger.m_enabled = true;
                        m_game.ActivateTrigger(m_back_trigger);
                    }
                    break;

                // COMPLETED (3 s) moves on to m_triggers[0]; FINISHED (2 s) goes back and plays
                // the number sound. Both flash the score by flipping its visibility every 0.25 s.
                case GAME_STATE.COMPLETED:
                case GAME_STATE.FINISHED:
                    m_completed_timer -= (float)elapsed.TotalSeconds;
                    if (m_completed_timer <= 0)
                    {
                        if (m_game_state == GAME_STATE.COMPLETED)
                        {
                            m_game.ActivateTrigger(m_triggers[0]);
                        }
                        else if (m_game_state == GAME_STATE.FINISHED)
                        {
                            m_game.ActivateTrigger(m_back_trigger);
                            m_game.PlaySound(m_number_sound, 0.7f);
                        }
                    }

                    m_blink_timer -= (float)elapsed.TotalSeconds;
                    if (m_blink_timer <= 0)
                    {
                        m_blink_timer = 0.25f;
                        m_score_visible = !m_score_visible;
                    }
                    break;
            }
        }

        /// <summary>
        /// Advances one frame of play: pad input, ball speed and motion, wall bounces and the miss,
        /// then pad and block collisions, each tested one axis at a time against the position saved
        /// at the start of the frame, then the doll trigger and the completion check.
        /// </summary>
        private void UpdateGame(TimeSpan elapsed)
        {
            // Shift the histories so index 0 holds this frame's starting position, which the
            // collision code rolls back to.
            m_prev_pad_pos[2] = m_prev_pad_pos[1];
            m_prev_pad_pos[1] = m_prev_pad_pos[0];
            m_prev_pad_pos[0] = m_pad_pos;

            m_prev_ball_pos[2] = m_prev_ball_pos[1];
            m_prev_ball_pos[1] = m_prev_ball_pos[0];
            m_prev_ball_pos[0] = m_ball_pos;

            KeyboardState keyboardState = Keyboard.GetState();

            // move pad
            float pad_speed = 600.0f;
            float pad_dir_speed = 0.0f;
            // The key moves the pad left at 600 px/s; otherwise the stick X past the -0.2 dead
            // zone times 600 gives a negative, leftward speed. The key wins if both are used, and
            // holding both arrow keys runs both branches so the moves cancel.
            if (GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.X < -0.2f || keyboardState.IsKeyDown(Keys.Left))
            {
                if (keyboardState.IsKeyDown(Keys.Left))
                {
                    pad_dir_speed = 1f * pad_speed;
                    m_pad_pos.X -= (float)elapsed.TotalSeconds * pad_dir_speed;
                }
                else
                {
                    pad_dir_speed = GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.X * pad_speed;
                    m_pad_pos.X += (float)elapsed.TotalSeconds * pad_dir_speed;
                }

                if (m_pad_pos.X < m_walls.Left)
                {
                    m_pad_pos.X = m_walls.Left;
                }
            }

            if (GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.X > 0.2f || keyboardState.IsKeyDown(Keys.Right))
            {
                if (keyboardState.IsKeyDown(Keys.Right))
                {
                    pad_dir_speed = 1f * pad_speed;
                    m_pad_pos.X += (float)elapsed.TotalSeconds * pad_dir_speed;
                }
                else
                {
                    pad_dir_speed = GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.X * pad_speed;
                    m_pad_pos.X += (float)elapsed.TotalSeconds * pad_dir_speed;
                }

                // The right limit keeps the whole pad inside: 1010 - 100 = 910 for X.
                if (m_pad_pos.X > m_walls.Right - m_pad.Width)
                {
                    m_pad_pos.X = m_walls.Right - m_pad.Width;
                }
            }

            m_pad.X = (int)Math.Round(m_pad_pos.X);
            m_pad.Y = (int)Math.Round(m_pad_pos.Y);

            // For example, after 60 s of play the speed is 150 + 60 × 2 = 270 px/s.
            m_ball_speed += (float)elapsed.TotalSeconds * m_ball_accel;
            if (m_ball_speed > m_max_ball_speed)
            {
                m_ball_speed = m_max_ball_speed;
            }

            m_ball_pos += (float)elapsed.TotalSeconds * m_ball_dir * m_ball_speed;

            Rectangle collider = m_ball;
            collider.X = (int)Math.Round(m_ball_pos.X);
            collider.Y = (int)Math.Round(m_ball_pos.Y);

            // ball hits walls
            bool wall_hit = false;
            // Wall tests use m_ball, the rounded position committed at the end of the previous
            // frame. Each hit flips the matching component of the direction, and a top hit also
            // re-arms pad collision.
            if (m_ball.Left < m_walls.Left)
            {
                wall_hit = true;
                m_ball_dir = Vector2.Reflect(m_ball_dir, -Vector2.UnitX);
            }
            if (m_ball.Right > m_walls.Right)
            {
                wall_hit = true;
                m_ball_dir = Vector2.Reflect(m_ball_dir, Vector2.UnitX);
            }
            if (m_ball.Top < m_walls.Top)
            {
                wall_hit = true;
                m_ignore_pad_collision = false;
                m_ball_dir = Vector2.Reflect(m_ball_dir, -Vector2.UnitY);
            }
            if (wall_hit)
            {
                m_game.PlaySound(m_ball_hits_block, 0.5f); 
            }

            // did not hit the pad
            if (m_ball.Bottom > m_walls.Bottom)
            {
                // Passing the bottom edge at y 594 ends the game; the back trigger stays disabled
                // until the one-second GAME_OVER timer runs out, and the HUD fades.
                wall_hit = true;
                m_ball_dir = Vector2.Reflect(m_ball_dir, Vector2.UnitY);
                m_game_state = GAME_STATE.GAME_OVER;
                m_back_trigger.m_enabled = false;
                m_game.m_hud.FadeOut();
                m_game_over_timer = 1.0f;

                m_game.PlaySound(m_ball_miss, 0.5f);
            }

            if (wall_hit)
            {
                // After any wall hit, the ball returns to its start-of-frame position, clamped
                // inside the walls, and takes this frame's step along the new direction instead.
                m_ball_pos = m_prev_ball_pos[0];

                if (m_ball_pos.X < m_walls.Left)
                {
                    m_ball_pos.X = m_walls.Left;
                }
                if (m_ball_pos.X > m_walls.Right - m_ball.Width)
                {
                    m_ball_pos.X = m_walls.Right - m_ball.Width;
                }
                if (m_ball_pos.Y < m_walls.Top)
                {
                    m_ball_pos.Y = m_walls.Top;
                }

                m_ball_pos += (float)elapsed.TotalSeconds * m_ball_dir * m_ball_speed;
            }

            // ball collides pad
            if (!m_ignore_pad_collision)
            {
                // Vertical test: previous X with the new Y, so only movement along Y can cause
                // this hit.
                collider.X = (int)Math.Round(m_prev_ball_pos[0].X);
                collider.Y = (int)Math.Round(m_ball_pos.Y);
                if (m_pad.Intersects(collider))
                {
                    m_ignore_pad_collision = true;
                    if (collider.Bottom > m_pad.Top)
                    {
                        m_ball_pos = m_prev_ball_pos[0];

                        // Ball-centre offset from the pad centre over 200, at most about ±54 / 200
                        // = ±0.27. Half of it tilts the normal, so hits right of centre send the
                        // ball right: 40 px right gives N ≈ (0.0995, -0.995), and a ball falling
                        // straight down leaves at about (0.198, -0.980).
                        float x = ((m_ball_pos.X + (m_ball.Width * 0.5f)) - (m_pad_pos.X + m_pad.Width * 0.5f)) / 200.0f;
                        Vector2 N = -Vector2.UnitY;
                        N.X += x * 0.5f;
                        N.Normalize();

                        m_ball_dir = Vector2.Reflect(m_ball_dir, N);

                        // Caps the horizontal share at 0.6 on either side so the ball can't go
                        // nearly flat after a hit near the pad edge.
                        if (m_ball_dir.X < -0.6f)
                        {
                            m_ball_dir.X = -0.6f;
                        }
                        if (m_ball_dir.X > 0.6f)
                        {
                            m_ball_dir.X = 0.6f;
                        }
                        m_ball_dir.Normalize();
                    }
                    else if (collider.Top < m_pad.Bottom)
                    {
                        m_ball_pos = m_prev_ball_pos[0];
                        m_ball_dir = Vector2.Reflect(m_ball_dir, Vector2.UnitY);
                    }
                }

                // Horizontal test: new X with the previous Y, against the pad at its previous X,
                // so a side hit flips X and the ball steps away at once.
                collider.X = (int)Math.Round(m_ball_pos.X);
                collider.Y = (int)Math.Round(m_prev_ball_pos[0].Y);
                Rectangle prev_pad = m_pad;
                prev_pad.X = (int)Math.Round(m_prev_pad_pos[0].X);
                if (prev_pad.Intersects(collider))
                {
                    m_ignore_pad_collision = true;
                    if (collider.Right > m_pad.Left)
                    {
                        m_ball_pos = m_prev_ball_pos[0];
                        m_ball_dir = Vector2.Reflect(m_ball_dir, Vector2.UnitX);
                        m_ball_pos += (float)elapsed.TotalSeconds * m_ball_dir * m_ball_speed;
                    }
                    else if (collider.Left < m_pad.Right)
                    {
                        m_ball_pos = m_prev_ball_pos[0];
                        m_ball_dir = Vector2.Reflect(m_ball_dir, -Vector2.UnitX);
                        m_ball_pos += (float)elapsed.TotalSeconds * m_ball_dir * m_ball_speed;
                    }
                }

                // The flag can only be true here if one of the tests above hit this frame, so the
                // sound plays once per bounce.
                if (m_ignore_pad_collision)
                {
                    m_game.PlaySound(m_ball_hits_pad, 0.5f);
                }
            }

            // ball collides block
            collider.X = (int)Math.Round(m_prev_ball_pos[0].X);
            collider.Y = (int)Math.Round(m_ball_pos.Y);
            // Blocks use the same two axis tests. wall_hit now means a block was hit, and once it
            // is set both loops skip their tests, so at most one block is removed per frame and
            // the second loop only tests when the first found nothing.
            wall_hit = false;
            for (int i = 0; i < m_blocks.Count; i++)
            {
                if (!wall_hit)
                {
                    Rectangle block = m_blocks[i];
                    if (block.Intersects(collider))
                    {
                        if (collider.Bottom > m_blocks[i].Top)
                        {
                            wall_hit = true;
                            m_ball_dir = Vector2.Reflect(m_ball_dir, -Vector2.UnitY);
                        }
                        else if (collider.Top < m_blocks[i].Bottom)
                        {
                            wall_hit = true;
                            m_ball_dir = Vector2.Reflect(m_ball_dir, Vector2.UnitY);
                        }
                    }

                    if (wall_hit)
                    {
                        // Removing a block rolls the ball back to its start-of-frame position,
                        // re-arms pad collision and scores the current block value: 10 for the
                        // first block, 11 for the second.
                        m_blocks.RemoveAt(i);
                        i--;
                        m_ignore_pad_collision = false;
                        m_ball_pos = m_prev_ball_pos[0];
                        m_score += m_block_score;
                        m_block_score++;
                    }
                }
            }

            collider.X = (int)Math.Round(m_ball_pos.X);
            collider.Y = (int)Math.Round(m_prev_ball_pos[0].Y);
            for (int i = 0; i < m_blocks.Count; i++)
            {
                if (!wall_hit)
                {
                    Rectangle block = m_blocks[i];
                    if (block.Intersects(collider))
                    {
                        if (collider.Right > m_blocks[i].Left)
                        {
                            wall_hit = true;
                            m_ball_dir = Vector2.Reflect(m_ball_dir, -Vector2.UnitX);
                        }
                        else if (collider.Left < m_blocks[i].Right)
                        {
                            wall_hit = true;
                            m_ball_dir = Vector2.Reflect(m_ball_dir, Vector2.UnitX);
                        }
                    }

                    if (wall_hit)
                    {
                        m_blocks.RemoveAt(i);
                        i--;
                        m_ignore_pad_collision = false;
                        m_ball_pos = m_prev_ball_pos[0];
                        m_score += m_block_score;
                        m_block_score++;
                    }
                }
            }

            if (wall_hit)
            {
                m_game.PlaySound(m_ball_hits_block, 0.5f);
            }

            m_ball.X = (int)Math.Round(m_ball_pos.X);
            m_ball.Y = (int)Math.Round(m_ball_pos.Y);

            // play doll animation
            if (m_blocks.Count <= 5)
            {
                // With 5 or fewer blocks left (45 cleared), the doll animation and sound start
                // once; the game-data flag keeps them from repeating, also in later games.
                if (m_game.m_game_data.GetState("Floor2.SGS_Office.DollAnim") != "1")
                {
                    m_game.m_game_data.SetState("Floor2.SGS_Office.DollAnim", "1");
                    m_play_doll_anim = true;
                    m_doll_anim.Play();

                    m_game.PlaySound(m_doll_screen, 0.7f);
                }
            }

            // check if completed
            if (m_blocks.Count == 0)
            {
                // Fifty blocks removed one per frame score 10 + 11 + ... + 59 = 1725, the same
                // value set here.
                Console.WriteLine("*** Minigame completed ***");
                m_score = 1725;
                // Input stays off through COMPLETED; the score starts hidden with the blink timer
                // at 0.25 s, and after 3 s Update moves to m_triggers[0].
                m_game.m_input_enabled = false;
                m_game.m_hud.FadeOut();
                m_game_state = GAME_STATE.COMPLETED;

                m_game.m_game_data.SetState("Floor2.SGS_Office.GameCompleted", "1");
                m_game.HandleEvent("Floor2.SGS_Office.GameCompleted");

                // Each flag is stored in game data and also raised as an event of the same name.
                m_game.m_game_data.SetState("Floor2.Admin.LockEnabled", "1");
                m_game.HandleEvent("Floor2.Admin.LockEnabled");

                m_completed_timer = 3.0f;

                m_blink_timer = 0.25f;
                m_score_visible = false;
            }
        }

        /// <summary>
        /// Draws the base view and the doll animation. Its own batch then draws the field, trails,
        /// walls and score during play, only the flashing final score when the game is done, or
        /// GAME OVER after a miss. A last batch draws the screen texture again at alpha 96 on top.
        /// </summary>
        public override void Draw(SpriteBatch SB)
        {
            base.Draw(SB);

            if (m_play_doll_anim)
            {
                m_doll_anim.Draw(SB);
            }

            SB.Begin(SpriteBlendMode.AlphaBlend);

            if (m_game_state != GAME_STATE.GAME_OVER)
            {
                if (m_game_state != GAME_STATE.COMPLETED && m_game_state != GAME_STATE.FINISHED)
                {
                    // draw pad
                    for (int i = 0; i < m_prev_pad_pos.Length; ++i)
                    {
                        // Trail copies use alpha 128 - 43i, giving 128, 85 and 42 from newest to
                        // oldest, drawn under the solid pad.
                        SB.Draw(m_white, new Rectangle((int)Math.Round(m_prev_pad_pos[i].X),
                                                       (int)Math.Round(m_prev_pad_pos[i].Y),
                                                       m_pad.Width,
                                                       m_pad.Height), new Color(255, 255, 255, (byte)(128 - 43 * i)));
                    }
                    SB.Draw(m_white, m_pad, m_game_color);

                    // draw ball
                    for (int i = 0; i < m_prev_ball_pos.Length; ++i)
                    {
                        SB.Draw(m_white, new Rectangle((int)Math.Round(m_prev_ball_pos[i].X),
                                                       (int)Math.Round(m_prev_ball_pos[i].Y),
                                                       m_ball.Width,
                                                       m_ball.Height), new Color(255, 255, 255, (byte)(128 - 43 * i)));
                    }
                    SB.Draw(m_white, m_ball, m_game_color);

                    // draw blocks
                    for (int i = 0; i < m_blocks.Count; ++i)
                    {
                        // Each block is drawn 2 px in from its left and top and 2 px narrower and
                        // shorter, so a 50x20 block shows 48x18 and neighbours have a 2 px gap.
                        SB.Draw(m_white, new Rectangle(m_blocks[i].X + 2,
                                                       m_blocks[i].Y + 2,
                                                       m_blocks[i].Width - 2,
                                                       m_blocks[i].Height - 2), m_game_color);
                    }
                }

                // draw score
                SB.DrawString(m_font, "SCORE: " + m_score.ToString(), new Vector2(m_walls.Left, 125), m_game_color);

                // draw walls
                SB.Draw(m_white, new Rectangle(m_walls.Left - 5, m_walls.Top - 5, m_walls.Right - m_walls.Left + 10, 5), m_game_color);
                // The left and right bars sit just outside the play area, below the top bar; no
                // bar is drawn along the bottom, where the ball is lost.
                SB.Draw(m_white, new Rectangle(m_walls.Left - 5, m_walls.Top, 5, m_walls.Bottom - m_walls.Top), m_game_color);
                SB.Draw(m_white, new Rectangle(m_walls.Right, m_walls.Top, 5, m_walls.Bottom - m_walls.Top), m_game_color);
            }

            if (m_game_state == GAME_STATE.COMPLETED || m_game_state == GAME_STATE.FINISHED)
            {
                // draw score
                if (m_score_visible)
                {
                    string score = m_score.ToString();
                    Vector2 score_text_size = m_font.MeasureString(score);
                    // Centred horizontally; the top of the text sits at the view's vertical
                    // midpoint.
                    Vector2 pos = new Vector2((Game.VIEW_RECT.Width - score_text_size.X) * 0.5f,
                                              Game.VIEW_RECT.Height / 2);
                    SB.DrawString(m_font, score, pos, m_game_color);
                }
            }

            if (m_game_state == GAME_STATE.GAME_OVER)
            {
                string text = "GAME OVER";
                Vector2 txt_size = m_font.MeasureString(text);
                Vector2 pos = new Vector2((Game.VIEW_RECT.Width - txt_size.X) * 0.5f,
                                          (Game.VIEW_RECT.Height - txt_size.Y) * 0.5f);
                SB.DrawString(m_font, text, pos, m_game_color);
            }

            SB.End();

            SB.Begin(SpriteBlendMode.AlphaBlend);
            // The computer screen is laid over the game at alpha 96 so the game shows through it.
            SB.Draw(m_scenes[m_current_scene], Game.VIEW_RECT, new Color(255, 255, 255, 96));
            SB.End();
        }
    }
}
