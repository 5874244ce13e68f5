/*
 * Runs the program as one state machine: Update and Draw switch on m_state over the same cases,
 * and GAME and INVENTORY both go to the world. Menus, options and views read pad and keyboard
 * through the Press helpers, whose latches turn a held control into a single press. Area changes
 * requested through ChangeArea are held and applied at the end of UpdateWorld, and each change may
 * switch the looping music named by the game data's "Music" state. Settings and the saved game are
 * XML files in the storage container; new and continued games both pass through StartGame, and
 * quitting from the in-game menu saves and returns to the main menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using SGSCore;
using Game.World;

namespace Game
{
    /// <summary>
    /// The game: intro, main menu, options and extras, and the world with its HUD, cursor,
    /// inventory, in-game menu, sound and saved games.
    /// </summary>
    public class Game : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The back buffer size and the frame everything is laid out against; the cursor clamp, the
        /// menu centring and the examine camera's aspect ratio all read it.
        /// </summary>
        public static readonly Rectangle VIEW_RECT = new Rectangle(0, 0, 1280, 720);
        // Title-safe area: 5% in from each edge.
        public static readonly Rectangle TS_AREA = new Rectangle(64, 36, 1152, 648);
        /// <summary>
        /// Every pad read and the storage device selector use this one player.
        /// </summary>
        public static PlayerIndex PLAYER_INDEX = PlayerIndex.One;

        /// <summary>
        /// Update and Draw send both GAME and INVENTORY to the world; only INVENTORY swaps cursor
        /// and world updates for the inventory's.
        /// </summary>
        public enum GAME_STATE
        {
            INTRO,
            MENU,
            OPTIONS,
            EXTRAS,
            GAME,
            INVENTORY,
        };

        // The saved step is the integer value, so the order is part of the save format.
        public enum TUTORIAL_STATE
        {
            NONE,
            USE,
            WAIT_FOR_PICKUP,
        };

        const string SETTINGS_FILE = "settings.xml";
        const string SAVE_FILE = "savegame.xml";
        /// <summary>
        /// UpdateGameMenu matches entries by their text, and any entry other than RESUME or OPTIONS
        /// is treated as quitting.
        /// </summary>
        static readonly string[] GAME_MENU = { "RESUME", "OPTIONS", "QUIT TO MENU" };

        // Input latches shared with the intro, extras and views: a press is acted on once.
        public bool m_a_pressed;
        public bool m_b_pressed;
        public bool m_x_pressed;
        public bool m_up_pressed;
        public bool m_down_pressed;
        public bool m_left_pressed;
        public bool m_right_pressed;

        public GAME_STATE m_state;
        public GameSettings m_game_settings = new GameSettings();
        public SGSContentLoader m_CL;

        public GameWorld m_world;
        public HUD m_hud;
        public Cursor m_cursor;
        public Inventory.Inventory m_inventory;
        /// <summary>
        /// StartGame replaces this with the new or loaded data, and SaveGame writes it back.
        /// </summary>
        public GameData.GameData m_game_data = new GameData.GameData();
        public TUTORIAL_STATE m_tutorial_state;

        /// <summary>
        /// StartGame resets all of these flags each time a game begins, so a view's changes never
        /// carry into the next game.
        /// </summary>
        public bool m_show_cursor = true;
        public bool m_input_enabled = true;
        public bool m_inventory_enabled = true;
        public bool m_update_cursor = true;
        public bool m_show_game_menu;
        public bool m_game_ended;
        /// <summary>
        /// Read once per area change and set back to true afterwards, so silencing the door affects
        /// only the next change.
        /// </summary>
        public bool m_play_door_sound = true;

        public SoundEffect m_door_open;
        public Texture2D m_fade_texture;
        public SpriteBatch m_SB;

        GraphicsDeviceManager m_graphics;
        SpriteFont m_font;
        Intro m_intro;
        Extras m_extras;
        List<string> m_menu = new List<string>();
        /// <summary>
        /// Shared by the main menu and the in-game menu; each one resets it to 0 when it opens.
        /// </summary>
        int m_menu_index;
        bool m_game_menu_options;
        bool m_start_pressed;
        bool m_disposed;
        Random m_random = new Random();

        /// <summary>
        /// Null means no area change is pending; a requested view is only read while an area is
        /// pending.
        /// </summary>
        string m_next_area;
        string m_next_view;

        /// <summary>
        /// PlayMusic does nothing while the "Music" state equals this, so onExitGame clearing it
        /// makes the next game start its track again even when the name is the same.
        /// </summary>
        string m_music_track = "";
        SoundEffectInstance m_music;
        /// <summary>
        /// The level runs from 0 to 1, and the fade is its change per second, +1 or -1.
        /// </summary>
        float m_music_level;
        float m_music_fade;

        public Game()
        {
            m_graphics = new GraphicsDeviceManager(this);
            m_graphics.PreferredBackBufferWidth = VIEW_RECT.Width;
            m_graphics.PreferredBackBufferHeight = VIEW_RECT.Height;
            // The views' stencil passes need a back buffer with a stencil.
            m_graphics.PreferredDepthStencilFormat = DepthFormat.Depth24Stencil8;
            Content.RootDirectory = "Content";
            // The Guide calls in StoragePath depend on gamer services being registered.
            Components.Add(new GamerServicesComponent(this));
            m_CL = new SGSContentLoader(this);
        }

        protected override void LoadContent()
        {
            m_SB = new SpriteBatch(GraphicsDevice);
            // A missing settings file reads as null, leaving the defaults in place.
            GameSettings settings = ReadFile<GameSettings>(SETTINGS_FILE);
            if (settings != null)
                m_game_settings = settings;
            m_font = m_CL.LoadFont("Fonts/SpriteFont1");
            m_extras = new Extras(this, m_CL);

            // Views read these in their constructors, so they come before any area.
            m_fade_texture = m_CL.LoadTexture("HUD/black");
            m_door_open = m_CL.LoadSound("Sound/door_open");
            m_hud = new HUD(this, m_CL);
            m_cursor = new Cursor(m_CL);
            m_inventory = new Inventory.Inventory(this, m_CL);
            m_world = new GameWorld(this);

            m_state = GAME_STATE.INTRO;
            m_intro = new Intro(this, m_CL);
            m_intro.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes the clearing and unloading run only once, however often Dispose is
            // called.
            if (!m_disposed)
            {
                m_disposed = true;
                if (m_intro != null)
                    m_intro.Clear();
                if (m_extras != null)
                    m_extras.Clear();
                if (m_world != null)
                    m_world.Clear();
                m_CL.Unload();
            }
            base.Dispose(disposing);
        }

        #region FLOW
        /// <summary>
        /// Called by the intro when it ends or is skipped, possibly on several updates in a row.
        /// </summary>
        public void onIntroFinished()
        {
            // After the first call clears the intro, repeated calls return here and do nothing.
            if (m_intro == null)
                return;
            m_intro.Clear();
            m_intro = null;
            ShowMenu();
        }

        public void onExtrasClosed()
        {
            ShowMenu();
        }

        void ShowMenu()
        {
            m_state = GAME_STATE.MENU;
            m_menu.Clear();
            m_menu.Add("NEW GAME");
            // CONTINUE is listed only when a saved game exists at the moment the menu is built.
            if (File.Exists(StoragePath(SAVE_FILE)))
                m_menu.Add("CONTINUE");
            m_menu.Add("OPTIONS");
            if (m_game_settings.m_extras_unlocked)
                m_menu.Add("EXTRAS");
            m_menu.Add("EXIT");
            // The list can change length between visits, so the selection starts again at the top.
            m_menu_index = 0;
        }

        void onMenuEntry(string entry)
        {
            switch (entry)
            {
                case "NEW GAME":
                    GameData.GameData data = new GameData.GameData();
                    // A new game begins the tutorial at USE, stored as the text "1".
                    data.SetState("TutorialState", ((int)TUTORIAL_STATE.USE).ToString());
                    StartGame(data);
                    m_hud.ShowText("Look around with the D-pad. Move the cursor with the left stick and press A on what you want to use.");
                    break;
                case "CONTINUE":
                    StartGame(ReadFile<GameData.GameData>(SAVE_FILE));
                    break;
                case "OPTIONS":
                    m_state = GAME_STATE.OPTIONS;
                    break;
                case "EXTRAS":
                    // The state changes first, because Reset may hand control back at once
                    // through onExtrasClosed.
                    m_state = GAME_STATE.EXTRAS;
                    m_extras.Reset();
                    break;
                case "EXIT":
                    Exit();
                    break;
            }
        }

        // The owned items come back before the area loads, since view setups look for them.
        void StartGame(GameData.GameData data)
        {
            m_game_data = data;
            string tutorial = data.GetState("TutorialState");
            // An empty value means no tutorial step; otherwise the stored integer is cast back, so
            // "2" becomes WAIT_FOR_PICKUP.
            m_tutorial_state = tutorial == "" ? TUTORIAL_STATE.NONE : (TUTORIAL_STATE)int.Parse(tutorial);
            m_inventory.Clear();
            for (int i = 0; i < data.m_items.Count; i++)
                m_inventory.AddItem(data.m_items[i]);
            // The state is set to GAME before the area loads so that the world draws and updates
            // from the next frame.
            m_show_cursor = m_input_enabled = m_inventory_enabled = m_update_cursor = true;
            m_show_game_menu = m_game_ended = false;
            m_state = GAME_STATE.GAME;
            m_world.ChangeArea(data.m_area, data.m_view);
            PlayMusic();
        }

        /// <summary>
        /// Leaves the world for the main menu.
        /// </summary>
        public void onExitGame()
        {
            // The world and inventory are emptied before the menu is rebuilt, and stopping the
            // music with an empty track name lets the next game start fresh.
            m_world.Clear();
            m_inventory.Clear();
            m_hud.HideText();
            m_hud.HideAsk();
            m_music_track = "";
            if (m_music != null)
                m_music.Stop();
            ShowMenu();
        }

        /// <summary>
        /// The area changes once the current update has finished.
        /// </summary>
        public void ChangeArea(string area, string view)
        {
            // Only the last request in an update is kept; UpdateWorld applies it after the world
            // has finished updating.
            m_next_area = area;
            m_next_view = view;
        }

        public void ActivateTrigger(Trigger trigger)
        {
            // A trigger that is not a ViewTrigger reaches the area as null.
            m_world.m_current_area.ActivateTrigger(trigger as ViewTrigger);
        }

        /// <summary>
        /// Reaches the area and every one of its views. The tutorial also listens: it asks for
        /// the note, adds it, and ends once the note is owned.
        /// </summary>
        public void HandleEvent(string s_event)
        {
            // The pickup question is asked before the world handles the event, and the note is
            // added only after the world has seen the pickup event.
            if (s_event == "Note01")
                m_inventory.AskPickup(s_event);
            m_world.HandleEvent(s_event);
            if (s_event == "PickupNote01")
                m_inventory.AddItem("Note01");
            // This is checked on every event, so the first event after the note arrives ends the
            // tutorial; the state is cleared before the nested call, so that call cannot re-enter
            // this branch.
            if (m_tutorial_state == TUTORIAL_STATE.WAIT_FOR_PICKUP && m_inventory.FindItem("Note01"))
            {
                m_tutorial_state = TUTORIAL_STATE.NONE;
                m_hud.ShowText("The note is in your inventory. Press X to open it.");
                HandleEvent("onTutorialFinished");
            }
        }

        /// <summary>
        /// The selected item is used on the view shown.
        /// </summary>
        public void UseItem(string id)
        {
            // The item id is prefixed with "Use", so item Note01 sends "UseNote01"; a false reply
            // from the world shows the message.
            if (!m_world.HandleUseEvent("Use" + id))
                m_hud.ShowText("That doesn't work here.");
        }

        public void onCursorOut()
        {
            m_cursor.onOut();
        }

        public int GetRandom(int min, int max)
        {
            // Random.Next excludes its upper bound, so adding one makes max reachable:
            // GetRandom(1, 3) gives 1, 2 or 3.
            return m_random.Next(min, max + 1);
        }
        #endregion

        #region SOUND
        public void PlaySound(SoundEffect sound)
        {
            PlaySound(sound, 1.0f, 0, 0);
        }

        public void PlaySound(SoundEffect sound, float volume)
        {
            PlaySound(sound, volume, 0, 0);
        }

        public void PlaySound(SoundEffect sound, float volume, float pan)
        {
            PlaySound(sound, volume, pan, 0);
        }

        // Pan comes before pitch here, unlike SoundEffect.Play; the volume follows the settings.
        public void PlaySound(SoundEffect sound, float volume, float pan, float pitch)
        {
            // The setting runs 0 to 10 and is scaled by 0.1: a volume of 0.5 at setting 6 plays at
            // 0.3.
            sound.Play(volume * m_game_settings.m_sound_volume * 0.1f, pitch, pan);
        }

        // The area's "Music" state picks the background track.
        void PlayMusic()
        {
            string track = m_game_data.GetState("Music");
            // The same track keeps playing without a restart across area changes.
            if (track == m_music_track)
                return;
            m_music_track = track;
            if (m_music != null)
                m_music.Stop();
            m_music = m_CL.LoadSound("Sound/music_" + track).CreateInstance();
            m_music.IsLooped = true;
            // A new track starts at full level and fading in.
            m_music_level = m_music_fade = 1;
            m_music.Volume = m_game_settings.m_sound_volume * 0.1f;
            m_music.Play();
        }

        public void FadeOutMusic()
        {
            m_music_fade = -1;
        }

        public void FadeInMusic()
        {
            m_music_fade = 1;
        }

        // Fades take one second.
        void UpdateMusic(TimeSpan elapsed)
        {
            // With fade -1 and level 1, a 0.25 s update leaves 0.75, and after one second the
            // level reaches 0 and stays clamped there.
            m_music_level = MathHelper.Clamp(m_music_level + m_music_fade * (float)elapsed.TotalSeconds, 0, 1);
            if (m_music != null)
                m_music.Volume = m_music_level * m_game_settings.m_sound_volume * 0.1f;
        }
        #endregion

        #region SETTINGS
        // Settings and saved games are files in the title's storage container.
        string StoragePath(string file)
        {
            // Each call asks the Guide for a storage device and waits for the answer, so every
            // save, load and menu build goes through it.
            StorageDevice device = Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(PLAYER_INDEX, null, null));
            using (StorageContainer container = device.OpenContainer("Game"))
                return Path.Combine(container.Path, file);
        }

        void WriteFile(string file, object data)
        {
            // File.Create replaces any earlier file of the same name.
            using (FileStream stream = File.Create(StoragePath(file)))
                new XmlSerializer(data.GetType()).Serialize(stream, data);
        }

        T ReadFile<T>(string file) where T : class
        {
            string path = StoragePath(file);
            // A missing file reads as null instead of throwing; LoadContent keeps its default
            // settings in that case.
            if (!File.Exists(path))
                return null;
            using (FileStream stream = File.OpenRead(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        /// <summary>
        /// Writes the settings and, while a game runs, the game.
        /// </summary>
        public void SaveSettings()
        {
            WriteFile(SETTINGS_FILE, m_game_settings);
            // Options are reachable from both the main menu and the in-game menu, and the game is
            // only written while an area is loaded.
            if (m_world.m_current_area != null)
                SaveGame();
        }

        void SaveGame()
        {
            // The area name, item ids and tutorial step are copied in, and the rest of the game
            // data is written as it stands.
            m_game_data.m_area = m_world.m_current_area.m_name;
            m_game_data.m_items = m_inventory.GetItemIds();
            m_game_data.SetState("TutorialState", ((int)m_tutorial_state).ToString());
            WriteFile(SAVE_FILE, m_game_data);
        }
        #endregion

        #region INPUT
        // True on the frame a control goes down; the latch holds it until it is released.
        public static bool Press(bool down, ref bool latch)
        {
            // A control held for three updates returns true, false, false; only a release clears
            // the latch so the next press counts.
            if (!down)
            {
                latch = false;
                return false;
            }
            if (latch)
                return false;
            latch = true;
            return true;
        }

        public bool PressA()
        {
            return Press(GamePad.GetState(PLAYER_INDEX).Buttons.A == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.A), ref m_a_pressed);
        }

        public bool PressB()
        {
            return Press(GamePad.GetState(PLAYER_INDEX).Buttons.B == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.B), ref m_b_pressed);
        }

        public bool PressUp()
        {
            GamePadState pad = GamePad.GetState(PLAYER_INDEX);
            // A stick pushed past 0.2 counts as the D-pad, and it shares the same latch, so
            // holding the stick moves a menu only once.
            return Press(pad.DPad.Up == ButtonState.Pressed || pad.ThumbSticks.Left.Y > 0.2f || Keyboard.GetState().IsKeyDown(Keys.Up), ref m_up_pressed);
        }

        public bool PressDown()
        {
            GamePadState pad = GamePad.GetState(PLAYER_INDEX);
            return Press(pad.DPad.Down == ButtonState.Pressed || pad.ThumbSticks.Left.Y < -0.2f || Keyboard.GetState().IsKeyDown(Keys.Down), ref m_down_pressed);
        }

        public bool PressLeft()
        {
            GamePadState pad = GamePad.GetState(PLAYER_INDEX);
            return Press(pad.DPad.Left == ButtonState.Pressed || pad.ThumbSticks.Left.X < -0.2f || Keyboard.GetState().IsKeyDown(Keys.Left), ref m_left_pressed);
        }

        public bool PressRight()
        {
            GamePadState pad = GamePad.GetState(PLAYER_INDEX);
            return Press(pad.DPad.Right == ButtonState.Pressed || pad.ThumbSticks.Left.X > 0.2f || Keyboard.GetState().IsKeyDown(Keys.Right), ref m_right_pressed);
        }

        public bool PressX()
        {
            return Press(GamePad.GetState(PLAYER_INDEX).Buttons.X == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.X), ref m_x_pressed);
        }

        bool PressStart()
        {
            // Escape on the keyboard stands in for Start.
            return Press(GamePad.GetState(PLAYER_INDEX).Buttons.Start == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape), ref m_start_pressed);
        }
        #endregion

        #region UPDATE
        protected override void Update(GameTime gameTime)
        {
            TimeSpan elapsed = gameTime.ElapsedGameTime;
            switch (m_state)
            {
                case GAME_STATE.INTRO:
                    m_intro.Update(elapsed);
                    break;
                case GAME_STATE.MENU:
                    UpdateMenu();
                    break;
                case GAME_STATE.OPTIONS:
                    if (UpdateOptions())
                        ShowMenu();
                    break;
                case GAME_STATE.EXTRAS:
                    m_extras.Update(elapsed);
                    break;
                default:
                    UpdateWorld(elapsed);
                    break;
            }
            base.Update(gameTime);
        }

        void UpdateWorld(TimeSpan elapsed)
        {
            // While the in-game menu is open, the world, HUD, cursor and music all stand still.
            if (m_show_game_menu)
            {
                UpdateGameMenu();
                return;
            }
            // PressStart is evaluated first, so its latch keeps tracking the button even after the
            // game has ended.
            if (PressStart() && !m_game_ended)
            {
                OpenGameMenu();
                return;
            }
            m_hud.Update(elapsed);
            if (m_state == GAME_STATE.INVENTORY)
                m_inventory.Update(elapsed);
            else
            {
                if (m_update_cursor)
                    m_cursor.Update(elapsed);
                m_world.Update(elapsed);
                // After the world, so a view that reads X itself comes first.
                if (m_inventory_enabled && m_input_enabled && !m_hud.IsBlocking() && PressX())
                    m_inventory.Open();
            }
            UpdateMusic(elapsed);

            // Pending area changes are applied after the world and music have updated, so the
            // change never happens in the middle of a view's update.
            if (m_next_area != null)
            {
                string area = m_next_area;
                m_next_area = null;
                if (m_play_door_sound)
                    PlaySound(m_door_open);
                m_play_door_sound = true;
                m_world.ChangeArea(area, m_next_view);
                PlayMusic();
            }
        }

        void OpenGameMenu()
        {
            m_show_game_menu = true;
            m_game_menu_options = false;
            m_menu_index = 0;
            // The world hears the pause so views can react, and an item being examined is told
            // separately.
            HandleEvent("Game.Pause");
            if (m_inventory.GetExamined() != null)
                m_inventory.GetExamined().onExamineGameMenu();
        }

        void CloseGameMenu()
        {
            m_show_game_menu = false;
            if (m_inventory.GetExamined() != null)
                m_inventory.GetExamined().onExamineGameMenuClosed();
        }

        void UpdateGameMenu()
        {
            if (m_game_menu_options)
            {
                // The options sub-screen stays open until UpdateOptions reports that B was
                // pressed.
                m_game_menu_options = !UpdateOptions();
                return;
            }
            if (PressUp())
                m_menu_index = (m_menu_index + GAME_MENU.Length - 1) % GAME_MENU.Length;
            if (PressDown())
                m_menu_index = (m_menu_index + 1) % GAME_MENU.Length;
            // Start and B both close the menu and take priority over A in the same update.
            if (PressStart() || PressB())
                CloseGameMenu();
            else if (PressA())
            {
                switch (GAME_MENU[m_menu_index])
                {
                    case "RESUME":
                        CloseGameMenu();
                        break;
                    case "OPTIONS":
                        m_game_menu_options = true;
                        break;
                    default:
                        CloseGameMenu();
                        // QUIT TO MENU saves before leaving, because onExitGame clears the world
                        // the save reads from.
                        SaveGame();
                        onExitGame();
                        break;
                }
            }
        }

        void UpdateMenu()
        {
            if (PressUp())
                m_menu_index = (m_menu_index + m_menu.Count - 1) % m_menu.Count;
            if (PressDown())
                m_menu_index = (m_menu_index + 1) % m_menu.Count;
            if (PressA())
                onMenuEntry(m_menu[m_menu_index]);
        }

        /// <summary>
        /// Left and Right change the volume; B saves the settings and reports true.
        /// </summary>
        bool UpdateOptions()
        {
            // The volume stays between 0 and 10, and VolumeChanged is sent once for each update
            // that changed it.
            int volume = m_game_settings.m_sound_volume;
            if (PressLeft() && m_game_settings.m_sound_volume > 0)
                m_game_settings.m_sound_volume--;
            if (PressRight() && m_game_settings.m_sound_volume < 10)
                m_game_settings.m_sound_volume++;
            if (volume != m_game_settings.m_sound_volume)
                HandleEvent("VolumeChanged");
            if (!PressB())
                return false;
            // Leaving the options by pressing B writes the settings, and also the game while one
            // is loaded.
            SaveSettings();
            return true;
        }
        #endregion

        #region DRAW
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            switch (m_state)
            {
                case GAME_STATE.INTRO:
                    m_intro.Draw(m_SB);
                    break;
                case GAME_STATE.MENU:
                    DrawLines(m_menu, m_menu_index);
                    break;
                case GAME_STATE.OPTIONS:
                    DrawOptions();
                    break;
                case GAME_STATE.EXTRAS:
                    m_extras.Draw(m_SB);
                    break;
                default:
                    DrawWorld();
                    break;
            }
            base.Draw(gameTime);
        }

        void DrawWorld()
        {
            m_world.Draw(m_SB);
            m_inventory.Draw(m_SB);
            m_hud.Draw(m_SB);
            // The cursor shows only in the GAME state, not in the inventory, and never while the
            // menu covers the world.
            if (m_show_cursor && m_state == GAME_STATE.GAME && !m_show_game_menu)
                m_cursor.Draw(m_SB);
            if (!m_show_game_menu)
                return;
            m_SB.Begin(SpriteBlendMode.AlphaBlend);
            // The fade texture is laid over the whole view at alpha 192 of 255, behind the menu
            // text.
            m_SB.Draw(m_fade_texture, VIEW_RECT, new Color(255, 255, 255, 192));
            m_SB.End();
            if (m_game_menu_options)
                DrawOptions();
            else
                DrawLines(new List<string>(GAME_MENU), m_menu_index);
        }

        void DrawOptions()
        {
            List<string> lines = new List<string>();
            lines.Add("OPTIONS");
            lines.Add("SOUND VOLUME  < " + m_game_settings.m_sound_volume + " >");
            lines.Add("B: BACK");
            // Index 1 marks the volume line as the selected one.
            DrawLines(lines, 1);
        }

        // Lines centred on the view, the selected one marked with "> ".
        void DrawLines(List<string> lines, int selected)
        {
            m_SB.Begin(SpriteBlendMode.AlphaBlend);
            // The block of lines is centred vertically: with 3 lines at a LineSpacing of 30,
            // drawing starts at (720 - 90) / 2 = 315.
            float y = (VIEW_RECT.Height - lines.Count * m_font.LineSpacing) / 2.0f;
            for (int i = 0; i < lines.Count; i++)
            {
                string text = (i == selected ? "> " : "") + lines[i];
                // The width is measured with the "> " marker included, so the selected line is
                // centred with its marker.
                Vector2 size = m_font.MeasureString(text);
                m_SB.DrawString(m_font, text, new Vector2((VIEW_RECT.Width - size.X) / 2.0f, y), Color.White);
                y += m_font.LineSpacing;
            }
            m_SB.End();
        }
        #endregion
    }
}
