/*
 * Runs a tracing puzzle: after the pen item is used, the player steers a hidden cursor along five
 * segments that join six fixed points in order. Update drives a state machine in which
 * UpdatePainting finds the point under the cursor, loads that segment's collision mask into
 * m_collision, and then checks each frame that the cursor stays on black mask pixels until it
 * reaches the next point. Draw calls RenderDot, which stamps a dot into the CPU-side buffer
 * m_pixels and uploads it to m_draw_texture to build the visible trail. Leaving the mask fails the
 * puzzle with a sound, vibration and a stain. Finishing all five segments stores a completion flag
 * in game data, which Setup and Reset read back.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Game.World.Views;

namespace Game.World.Views.Floor3
{
    internal class MW_Office_1_2 : View
    {
        #region member
        /// <summary>
        /// Outer state read by Update and Draw: only PAINTING runs the tracing logic and draws the
        /// trail, pen and hint.
        /// </summary>
        private enum PUZZLE_STATE
        {
            DISABLED,
            PAINTING,
            COMPLETED,
        }

        /// <summary>
        /// Inner state of a tracing pass, used within PAINTING: STARTING_POINT finds the point
        /// under the cursor, GET_LINE loads that segment's mask, LINE follows the segment, and
        /// FAILED ends the attempt. FAILED stays set after painting stops, so Draw keeps showing
        /// the stain until Reset.
        /// </summary>
        private enum COLLISION_STATE
        {
            STARTING_POINT,
            GET_LINE,
            LINE,
            FAILED
        }

        private PUZZLE_STATE m_puzzle_state;
        private COLLISION_STATE m_collision_state;

        SoundEffect m_failed_sound;
        /// <summary>
        /// Index into m_starting_points of the point where the current segment began.
        /// </summary>
        int m_starting_point;
        /// <summary>
        /// Index of the point that ends the current segment; GET_LINE always sets it to
        /// m_starting_point + 1.
        /// </summary>
        int m_target_point;

        Texture2D m_dot;
        /// <summary>
        /// Per-segment masks; their pixels are copied into m_collision and tested by
        /// CheckOutsideLine, where black means on the line.
        /// </summary>
        Texture2D m_collision_1_2, m_collision_2_3, m_collision_3_4, m_collision_4_5, m_collision_5_6;
        /// <summary>
        /// 230400 = 640 * 360, the size of one mask. CheckOutsideLine indexes it with cursor
        /// coordinates halved, so it must match the mask textures' pixel count for GetData to fill
        /// it.
        /// </summary>
        Color[] m_collision = new Color[230400];
        /// <summary>
        /// Distance in pixels within which the cursor counts as being on a point, both when a
        /// segment starts and when it ends.
        /// </summary>
        float m_starting_point_radius = 20.0f;
        /// <summary>
        /// Fixed positions of the six points in cursor coordinates; segment k joins entry k to
        /// entry k + 1.
        /// </summary>
        Vector2[] m_starting_points = new Vector2[6];

        Texture2D m_LS;
        Texture2D m_pen;
        Texture2D m_stain;

        /// <summary>
        /// One flag per segment, set when the cursor reaches its end point; CheckCompleted needs
        /// all five.
        /// </summary>
        bool m_line_1_2_completed;
        bool m_line_2_3_completed;
        bool m_line_3_4_completed;
        bool m_line_4_5_completed;
        bool m_line_5_6_completed;

        /// <summary>
        /// Created in Setup and fired from onFadeFromSceneFinished after a failure, returning to
        /// MW_Office_1.
        /// </summary>
        ViewTrigger m_failed_trigger;

        Vector2 m_prev_pos = Vector2.Zero;

        /// <summary>
        /// Trail overlay drawn over the scene; its contents live in m_pixels and are uploaded with
        /// SetData.
        /// </summary>
        Texture2D m_draw_texture;
        /// <summary>
        /// One entry per pixel of m_draw_texture, row by row; only the alpha channel is changed
        /// while painting.
        /// </summary>
        Microsoft.Xna.Framework.Graphics.Color[] m_pixels;
        /// <summary>
        /// The dot stamp's pixels, with its magenta background turned transparent in the
        /// constructor.
        /// </summary>
        Microsoft.Xna.Framework.Graphics.Color[] m_dot_pixels;
        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// Constructor for the MW_Office_1_2 View
        /// </summary>
        /// <param name="game">The game instance</param>
        /// <param name="room">The room this view belongs to</param>
        public MW_Office_1_2(Game game, Area room)
            :
            base(game, room)
        {
            // Scene indices used below: 0 is the idle background, 1 is the background shown while
            // painting, and 2 is the answer image shown once the puzzle is solved.
            m_name = "MW_Office_1_2";

            // Load all scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/ciphergame_bg"));
            // Scene 1 uses the same image as scene 0 and is reloaded each time painting starts.
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/ciphergame_bg"));
            // Scene 2 is selected by HandlePuzzleCompleted.
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/ciphergame_answer"));

            // Create animations
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
            // The view has no navigator; the HUD only offers a way back.
            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;

            m_dot = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/dot");

            m_collision_1_2 = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/collision_1_2");
            m_collision_2_3 = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/collision_2_3");
            m_collision_3_4 = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/collision_3_4");
            m_collision_4_5 = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/collision_4_5");
            m_collision_5_6 = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/collision_5_6");

            // Points in tracing order; for example, the first segment runs from (344, 100) to
            // (886, 104).
            m_starting_points[0] = new Vector2(344f, 100f);
            m_starting_points[1] = new Vector2(886f, 104f);
            m_starting_points[2] = new Vector2(338f, 432f);
            m_starting_points[3] = new Vector2(886f, 432f);
            m_starting_points[4] = new Vector2(614f, 184f);
            m_starting_points[5] = new Vector2(614f, 638f);

            // Stick icon drawn beside the DRAW hint while painting.
            m_LS = m_room.m_CL.LoadTexture("HUD/LS");
            m_pen = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/ciphergame_pen");
            m_stain = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/ciphergame_stain");

            // Played when the cursor leaves the line.
            m_failed_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "MW_Office/Sound/water_splash");

            // Create draw texture
            m_draw_texture = new Texture2D(m_game.GraphicsDevice, Game.VIEW_RECT.Width, Game.VIEW_RECT.Height);
            // The trail buffer holds one Color per texture pixel, so width * height entries.
            m_pixels = new Microsoft.Xna.Framework.Graphics.Color[m_draw_texture.Width * m_draw_texture.Height];

            // Reads the dot once so RenderDot can blend it from memory every frame.
            m_dot_pixels = new Microsoft.Xna.Framework.Graphics.Color[m_dot.Width * m_dot.Height];
            m_dot.GetData(m_dot_pixels);

            // Opaque magenta serves as the dot texture's color key.
            Color back_color = new Color(255, 0, 255, 255);

            // Any pixel exactly equal to the key becomes fully transparent, so the key adds no
            // alpha when the dot is stamped.
            for (int i = 0; i < m_dot_pixels.Length; ++i)
            {
                if (m_dot_pixels[i] == back_color)
                    m_dot_pixels[i] = Color.TransparentBlack;
            }
        }

        /// <summary>
        /// Erases the trail by setting every pixel to transparent black and uploading the buffer.
        /// It does nothing once Clear has nulled the buffers, and any exception from SetData is
        /// swallowed.
        /// </summary>
        private void ClearDrawTexture()
        {
            try
            {
                if (m_draw_texture != null && null != m_pixels)
                {
                    for (int i = 0; i < m_pixels.Length; ++i)
                        m_pixels[i] = Color.TransparentBlack;

                    m_draw_texture.SetData(m_pixels);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Clears all content of this view.
        /// </summary>
        public override void Clear()
        {
            // Only m_draw_texture is disposed here, since this class created it directly; the
            // other textures and the sound came from the room's loader and are only released as
            // references.
            m_pixels = null;
            m_dot_pixels = null;
            if (null != m_draw_texture)
            {
                m_draw_texture.Dispose();
                m_draw_texture = null;
            }

            m_failed_sound = null;
            m_dot = null;
            m_LS = null;
            m_pen = null;
            m_stain = null;
            m_collision_1_2 = null;
            m_collision_2_3 = null;
            m_collision_3_4 = null;
            m_collision_4_5 = null;
            m_collision_5_6 = null;
            // After Clear the view cannot paint again, because m_collision and m_starting_points
            // are gone.
            m_collision = null;
            m_starting_points = null;

            if (null != m_failed_trigger)
            {
                m_failed_trigger.Clear();
                m_failed_trigger = null;
            }
            base.Clear();
        }
        #endregion

        /// <summary>
        /// Resets this View.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            // Game data records the parent view MW_Office_1 as the current view, not this one.
            m_game.m_game_data.m_view = "MW_Office_1";

            // Reset puzzle state
            if (m_game.m_game_data.GetState("Floor3.Puzzle02.Completed") != "1")
            {
                // State is only reset while the puzzle is unsolved; a solved puzzle keeps scene 2
                // and its disabled trigger.
                m_scenes[0] = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/ciphergame_bg");
                ChangeScene(0);
                m_puzzle_state = PUZZLE_STATE.DISABLED;
                m_collision_state = COLLISION_STATE.STARTING_POINT;
                // The back trigger is re-enabled, since painting turns it off.
                m_back_trigger.m_enabled = true;

                m_line_1_2_completed = false;
                m_line_2_3_completed = false;
                m_line_3_4_completed = false;
                m_line_4_5_completed = false;
                m_line_5_6_completed = false;

                // Removes any trail or stain dots left from an earlier attempt.
                ClearDrawTexture();
            }
        }

        /// <summary>
        /// Setup all objects for this View
        /// </summary>
        public override void Setup()
        {
            // Areas and triggers

            // Back trigger
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // Failed trigger
            m_failed_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            // Unlike the back trigger, the failed trigger has m_render_to_scene set.
            m_failed_trigger.m_render_to_scene = true;

            // Main zoom trigger
            CursorTrigger trigger = new CursorTrigger(m_game, Game.VIEW_RECT, "MW_Office_1_2.onZoom", CursorTrigger.TRIGGER_TYPE.ZOOM);
            // The zoom trigger covers the whole view, so any click shows the hint text from
            // HandleEvent.
            trigger.m_activate_own = true;
            m_triggers.Add(trigger);

            // Test if puzzle completed
            if (m_game.m_game_data.GetState("Floor3.Puzzle02.Completed") == "1")
            {
                // Restores the solved look when the view is set up after the puzzle was completed
                // earlier.
                HandlePuzzleCompleted();
            }
        }

        /// <summary>
        /// Switches to the answer scene and disables m_triggers[0], the zoom trigger added in
        /// Setup, so the hint no longer appears.
        /// </summary>
        private void HandlePuzzleCompleted()
        {
            ChangeScene(2);
            // Relies on the zoom trigger being at index 0 of m_triggers.
            m_triggers[0].m_enabled = false;
        }

        /// <summary>
        /// Handle use events
        /// </summary>
        /// <param name="s_event">The event</param>
        /// <returns>Was the event handled?</returns>
        public override bool HandleUseEvent(string s_event)
        {
            switch (s_event)
            {
                // Using the pen starts painting: the system cursor is hidden, its speed is forced
                // to 2.0, normal input, the inventory and the back trigger are turned off, and the
                // HUD switches to CANCEL.
                case "UsePen01":
                    m_puzzle_state = PUZZLE_STATE.PAINTING;
                    m_game.m_cursor.m_visible = false;
                    m_game.m_cursor.m_force_speed = true;
                    m_game.m_cursor.m_custom_speed = 2.0f;
                    m_game.m_input_enabled = false;
                    m_game.m_inventory_enabled = false;
                    m_back_trigger.m_enabled = false;
                    m_game.m_hud.m_state = HUD.HUD_STATE.CANCEL;
                    m_game.m_hud.FadeIn();

                    // Placing the cursor on point 0 means the first STARTING_POINT pass finds
                    // point 0 and begins segment 1-2. Without this the cursor would likely be off
                    // every point and the attempt would fail on its first frame.
                    m_game.m_cursor.m_pos = m_starting_points[0];
                    m_collision_state = COLLISION_STATE.STARTING_POINT;

                    // Scene 1 is reloaded fresh before being shown.
                    m_scenes[1] = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle02/ciphergame_bg");
                    ChangeScene(1);
                    return true;
            }
            return base.HandleUseEvent(s_event);
        }

        /// <summary>
        /// Handle actions on this View
        /// </summary>
        /// <param name="s_event">The event</param>
        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "MW_Office_1_2.onZoom":
                    m_game.m_hud.ShowText("If I only had something to draw with ...", true);
                    break;
                case "MW_Office_1_2.Reset":
                    Reset();
                    break;
            }
            base.HandleEvent(s_event);
        }

        /// <summary>
        /// Update puzzle painting
        /// </summary>
        /// <param name="elapsed"></param>
        private void UpdatePainting(TimeSpan elapsed)
        {
            #region B-Button

            // B or the keyboard B key cancels painting and returns the view to its idle state.
            KeyboardState state = Keyboard.GetState();

            if (GamePad.GetState(Game.PLAYER_INDEX).Buttons.B == ButtonState.Pressed || state.IsKeyDown(Keys.B))
            {
                // m_b_pressed makes this act only on the press itself; holding the button does
                // nothing more until it is released, which clears the flag below.
                if (false == m_game.m_b_pressed)
                {
                    m_game.m_b_pressed = true;

                    m_puzzle_state = PUZZLE_STATE.DISABLED;
                    m_game.m_cursor.m_visible = true;
                    m_game.m_cursor.m_force_speed = false;
                    m_game.m_input_enabled = true;
                    m_game.m_inventory_enabled = true;
                    m_back_trigger.m_enabled = true;
                    m_game.m_hud.m_state = HUD.HUD_STATE.BACK;
                    m_game.m_hud.FadeIn();

                    // The trail is erased and the view fades from the painting scene back to scene
                    // 0.
                    ClearDrawTexture();
                    ChangeScene(0);
                    FadeFromScene(1);
                }
            }
            else
                m_game.m_b_pressed = false;

            #endregion
            #region Test cursor pos

            if (m_prev_pos != m_game.m_cursor.m_pos)
            {
                m_prev_pos = m_game.m_cursor.m_pos;
            }
            #endregion

            switch (m_collision_state)
            {
                #region Search starting point
                case COLLISION_STATE.STARTING_POINT:
                    // Every point is tested and the last one within the radius wins. Since the
                    // points are hundreds of pixels apart, at most one matches.
                    for (int i = 0; i < m_starting_points.Length; ++i) 
                    {
                        if (Vector2.Distance(m_starting_points[i], m_game.m_cursor.m_pos) <= m_starting_point_radius)
                        {
                            m_starting_point = i;
                            m_collision_state = COLLISION_STATE.GET_LINE;

                            System.Console.WriteLine("Starting point: " + m_starting_point);
                        }
                    }
                    // Being near no point when a segment must start counts as a failure, for
                    // example if the cursor moved away between frames.
                    if (m_collision_state == COLLISION_STATE.STARTING_POINT)
                    {
                        System.Console.WriteLine("*** Puzzle failed ***");
                        m_collision_state = COLLISION_STATE.FAILED;
                    }
                    break;
                #endregion
                #region Get the right line and target point
                case COLLISION_STATE.GET_LINE:
                    // Each start index loads the mask of the segment leaving it and sets the
                    // target to the next point. Example: a start of 2 loads collision_3_4 and sets
                    // the target to 3.
                    switch (m_starting_point)
                    {
                        case 0 :
                            m_collision_1_2.GetData(m_collision);
                            m_target_point = 1;
                            System.Console.WriteLine("Collision: 1-2");
                            m_collision_state = COLLISION_STATE.LINE;
                            break;
                        case 1:
                            m_collision_2_3.GetData(m_collision);
                            m_target_point = 2;
                            System.Console.WriteLine("Collision: 2-3");
                            m_collision_state = COLLISION_STATE.LINE;
                            break;
                        case 2:
                            m_collision_3_4.GetData(m_collision);
                            m_target_point = 3;
                            System.Console.WriteLine("Collision: 3-4");
                            m_collision_state = COLLISION_STATE.LINE;
                            break;
                        case 3:
                            m_collision_4_5.GetData(m_collision);
                            m_target_point = 4;
                            System.Console.WriteLine("Collision: 4-5");
                            m_collision_state = COLLISION_STATE.LINE;
                            break;
                        case 4:
                            m_collision_5_6.GetData(m_collision);
                            m_target_point = 5;
                            System.Console.WriteLine("Collision: 5-6");
                            m_collision_state = COLLISION_STATE.LINE;
                            break;
                    }
                    break;
                #endregion
                #region Check for end point and outside
                case COLLISION_STATE.LINE:
                    // Each frame the cursor must stay on a black pixel of the current mask, or the
                    // attempt fails immediately.
                    if (CheckOutsideLine()) 
                    {
                        System.Console.WriteLine("*** Puzzle failed ***");
                        m_collision_state = COLLISION_STATE.FAILED;
                    }
                    else
                    {
                        // Reaching the target marks that segment as done. Example: tracing from
                        // point 0 to within 20 pixels of (886, 104) sets m_line_1_2_completed.
                        if (Vector2.Distance(m_starting_points[m_target_point], m_game.m_cursor.m_pos) <= m_starting_point_radius) 
                        {
                            if (m_starting_point == 0 && m_target_point == 1 || m_starting_point == 1 && m_target_point == 0) 
                            {
                                m_line_1_2_completed = true;
                            }
                            else if (m_starting_point == 1 && m_target_point == 2 || m_starting_point == 2 && m_target_point == 1)
                            {
                                m_line_2_3_completed = true;
                            }
                            else if (m_starting_point == 2 && m_target_point == 3 || m_starting_point == 3 && m_target_point == 2)
                            {
                                m_line_3_4_completed = true;
                            }
                            else if (m_starting_point == 3 && m_target_point == 4 || m_starting_point == 4 && m_target_point == 3)
                            {
                                m_line_4_5_completed = true;
                            }
                            else if (m_starting_point == 4 && m_target_point == 5 || m_starting_point == 5 && m_target_point == 4)
                            {
                                m_line_5_6_completed = true;
                            }

                            // Back to STARTING_POINT with the cursor still on the target. On the
                            // next frame that point becomes the new start, so the segments chain 0
                            // to 1 to 2 and on up to 5.
                            m_collision_state = COLLISION_STATE.STARTING_POINT;

                            // After the fifth segment all flags are set, so painting ends: the
                            // cursor, input and inventory are restored, and game data records both
                            // the completion and the phone ringing state.
                            if (CheckCompleted()) 
                            {
                                m_puzzle_state = PUZZLE_STATE.COMPLETED;
                                m_game.m_cursor.m_visible = true;
                                m_game.m_cursor.m_force_speed = false;
                                m_game.m_input_enabled = true;
                                m_game.m_inventory_enabled = true;
                                m_back_trigger.m_enabled = true;
                                m_game.m_hud.m_state = HUD.HUD_STATE.BACK;
                                m_game.m_hud.FadeIn();

                                m_game.m_game_data.SetState("Floor3.Puzzle02.Completed", "1");
                                // Enable phone ring
                                m_game.m_game_data.SetState("Floor3.MW_Office_1_2.PhoneRinging", "1");

                                // Tells MW_Office_1 about the completion, then shows the answer
                                // scene and fades from the painting scene.
                                m_game.HandleEvent("MW_Office_1.onPuzzle02Completed");
                                HandlePuzzleCompleted();
                                FadeFromScene(1);
                                m_game.m_cursor.onOut();
                            }
                        }
                    }
                    break;
                #endregion
                // Puzzle failed
                case COLLISION_STATE.FAILED:
                    // Setting the puzzle to DISABLED stops Update from calling UpdatePainting, so
                    // this case runs once per failure. m_collision_state stays FAILED, and both
                    // Draw and onFadeFromSceneFinished depend on that.
                    m_puzzle_state = PUZZLE_STATE.DISABLED;
                    m_game.m_cursor.m_force_speed = false;
                    ChangeScene(0);
                    FadeFromScene(1);
                    m_game.PlaySound(m_failed_sound, 0.7f);
                    // Full vibration starts here and is stopped in onFadeFromSceneFinished.
                    GamePad.SetVibration(Game.PLAYER_INDEX, 1.0f, 1.0f);
                    m_game.HandleEvent("MW_Office_1.ShowPuzzle02Failed");
                    break;
            }
        }

        /// <summary>
        /// Runs when a scene fade ends. It always stops vibration, and after a failure it also
        /// re-enables the inventory and fires the failed trigger back to MW_Office_1.
        /// </summary>
        protected override void onFadeFromSceneFinished()
        {
            GamePad.SetVibration(Game.PLAYER_INDEX, 0.0f, 0.0f);

            base.onFadeFromSceneFinished();

            if (m_collision_state == COLLISION_STATE.FAILED)
            {
                m_game.m_inventory_enabled = true;
                m_game.ActivateTrigger(m_failed_trigger);
            }
        }

        /// <summary>
        /// Check for outside line (black)
        /// </summary>
        /// <returns></returns>
        private bool CheckOutsideLine()
        {
            // Mask coordinates are cursor coordinates halved and then clamped to 0..639 by 0..359.
            // Example: a cursor at (344, 100) becomes (172, 50), read at index 172 + 50 * 640 =
            // 32172.
            Vector2 point = new Vector2(m_game.m_cursor.m_pos.X, m_game.m_cursor.m_pos.Y);
            point.X = point.X * 0.5f;
            point.Y = point.Y * 0.5f;

            if (point.X < 0.0f)
                point.X = 0.0f;
            if (point.Y < 0.0f)
                point.Y = 0.0f;
            if (point.X >= 640.0f)
                point.X = 639.0f;
            if (point.Y >= 360.0f)
                point.Y = 359.0f;

            Color col = m_collision[(int)Math.Floor(point.X) + (int)Math.Floor(point.Y) * 640];

            // Any pixel other than pure opaque black counts as outside the line.
            if (col != Color.Black)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Update this View
        /// </summary>
        /// <param name="elapsed"></param>
        public override void Update(TimeSpan elapsed)
        {
            // The base update runs every frame; the painting logic runs only in the PAINTING
            // state.
            base.Update(elapsed);

            switch (m_puzzle_state)
            {
                case PUZZLE_STATE.DISABLED:
                    break;
                case PUZZLE_STATE.PAINTING:
                    UpdatePainting(elapsed);
                    break;
                case PUZZLE_STATE.COMPLETED:
                    break;
            }
        }

        /// <summary>
        /// Check if the puzzle is completed
        /// </summary>
        /// <returns></returns>
        private bool CheckCompleted()
        {
            // The puzzle is solved only when all five segment flags are set; their order is fixed
            // by the chaining in UpdatePainting.
            if (m_line_1_2_completed && m_line_2_3_completed && m_line_3_4_completed && m_line_4_5_completed && m_line_5_6_completed)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Draw puzzle
        /// </summary>
        /// <param name="SB"></param>
        public override void Draw(SpriteBatch SB)
        {
            // Only PAINTING adds the trail, pen and hint layers; the other states draw the base
            // scene alone.
            switch (m_puzzle_state)
            {
                case PUZZLE_STATE.DISABLED:
                    base.Draw(SB);
                    break;
                case PUZZLE_STATE.PAINTING:
                    RenderDot(SB);
                    base.Draw(SB);

                    // The trail, the pen and the DRAW hint are alpha blended over the scene,
                    // after base.Draw. RenderDot runs first so the newest dot is uploaded before
                    // it is drawn.
                    SB.Begin(SpriteBlendMode.AlphaBlend);
                    SB.Draw(m_draw_texture, Game.VIEW_RECT, Color.White);
                    // The pen is drawn with its bottom-left corner at the cursor, so its tip sits
                    // on the traced point.
                    SB.Draw(m_pen, new Vector2(m_game.m_cursor.m_pos.X, m_game.m_cursor.m_pos.Y - m_pen.Height), Color.White);

                    {
                        // The hint sits at the bottom-left of TS_AREA: the icon is raised by its
                        // own height and nudged down 5, and the text is placed 10 pixels right of
                        // the icon and 5 lower.
                        Vector2 ls_pos = new Vector2(Game.TS_AREA.Left, Game.TS_AREA.Bottom);
                        ls_pos.Y -= m_LS.Height;
                        ls_pos.Y += 5;
                        string ls_text = "DRAW";
                        SB.Draw(m_LS, ls_pos, Color.White);
                        ls_pos.Y += 5;
                        ls_pos.X += m_LS.Width + 10;
                        // The text is drawn twice, first in black offset by (1, 2) as a shadow,
                        // then in white on top.
                        SB.DrawString(m_game.m_hud.m_font, ls_text, new Vector2(ls_pos.X + 1.0f, ls_pos.Y + 2.0f), Color.Black);
                        SB.DrawString(m_game.m_hud.m_font, ls_text, ls_pos, Color.White);
                    }

                    SB.End();
                    break;
                case PUZZLE_STATE.COMPLETED:
                    base.Draw(SB);
                    break;
            }
            #region Draw stain

            // After a failure, the trail and the stain image are drawn over whatever the state
            // above drew, until Reset clears the FAILED state.
            if (m_collision_state == COLLISION_STATE.FAILED)
            {
                SB.Begin(SpriteBlendMode.AlphaBlend);
                //Draw stain from random dots
                SB.Draw(m_draw_texture, Game.VIEW_RECT, Color.White);

                //Draw  stain texture
                SB.Draw(m_stain, Game.VIEW_RECT, Color.White);

                SB.End();
            }
            #endregion
        }

        /// <summary>
        /// Render dots for painting the min-map
        /// </summary>
        /// <param name="SB"></param>
        private void RenderDot(SpriteBatch SB)
        {
            try
            {
                // Top-left of the dot, centered on the cursor; the dot size is halved with integer
                // division first. Example: a 9-pixel-wide dot at x = 100.0 starts at column 96.
                Point dot_corner = new Point((int)Math.Round(m_game.m_cursor.m_pos.X - m_dot.Width / 2), (int)Math.Round(m_game.m_cursor.m_pos.Y - m_dot.Height / 2));
                for (int row = 0; row < m_dot.Height; ++row)
                {
                    for (int col = 0; col < m_dot.Width; ++col)
                    {
                        // Alpha is accumulated and capped at 255. Example: a trail alpha of 200
                        // plus a dot alpha of 100 gives 255, while 100 plus 60 gives 160. RGB
                        // stays as ClearDrawTexture left it, so only the trail's opacity builds
                        // up.
                        int trail_alpha = m_pixels[dot_corner.X + col + (dot_corner.Y + row) * m_draw_texture.Width].A;
                        int dot_alpha = m_dot_pixels[col + row * m_dot.Width].A;
                        if (trail_alpha + dot_alpha > 255)
                        {
                            m_pixels[dot_corner.X + col + (dot_corner.Y + row) * m_draw_texture.Width].A = 0xFF;
                        }
                        else
                        {
                            m_pixels[dot_corner.X + col + (dot_corner.Y + row) * m_draw_texture.Width].A += m_dot_pixels[col + row * m_dot.Width].A;
                        }
                    }
                }
                // The whole buffer is uploaded each frame. If the dot overlaps the buffer edge the
                // indexing throws, and the empty catch then skips this frame's upload.
                m_draw_texture.SetData(m_pixels);
            }
            catch
            {

            }
        }
    }
}
