using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using SGSCore;

namespace Game
{
    /// <summary>
    /// The game: intro, main menu, options and extras.
    /// </summary>
    public class Game : Microsoft.Xna.Framework.Game
    {
        public static readonly Rectangle VIEW_RECT = new Rectangle(0, 0, 1280, 720);
        // Title-safe area: 5% in from each edge.
        public static readonly Rectangle TS_AREA = new Rectangle(64, 36, 1152, 648);
        public static PlayerIndex PLAYER_INDEX = PlayerIndex.One;

        public enum GAME_STATE
        {
            INTRO,
            MENU,
            OPTIONS,
            EXTRAS,
        };

        const string SETTINGS_FILE = "settings.xml";
        const string SAVE_FILE = "savegame.xml";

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

        GraphicsDeviceManager m_graphics;
        SpriteBatch m_SB;
        SpriteFont m_font;
        Intro m_intro;
        Extras m_extras;
        List<string> m_menu = new List<string>();
        int m_menu_index;
        bool m_disposed;

        public Game()
        {
            m_graphics = new GraphicsDeviceManager(this);
            m_graphics.PreferredBackBufferWidth = VIEW_RECT.Width;
            m_graphics.PreferredBackBufferHeight = VIEW_RECT.Height;
            // The views' stencil passes need a back buffer with a stencil.
            m_graphics.PreferredDepthStencilFormat = DepthFormat.Depth24Stencil8;
            Content.RootDirectory = "Content";
            Components.Add(new GamerServicesComponent(this));
            m_CL = new SGSContentLoader(this);
        }

        protected override void LoadContent()
        {
            m_SB = new SpriteBatch(GraphicsDevice);
            GameSettings settings = ReadFile<GameSettings>(SETTINGS_FILE);
            if (settings != null)
                m_game_settings = settings;
            m_font = m_CL.LoadFont("Fonts/SpriteFont1");
            m_extras = new Extras(this, m_CL);

            m_state = GAME_STATE.INTRO;
            m_intro = new Intro(this, m_CL);
            m_intro.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                m_disposed = true;
                if (m_intro != null)
                    m_intro.Clear();
                if (m_extras != null)
                    m_extras.Clear();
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
            if (File.Exists(StoragePath(SAVE_FILE)))
                m_menu.Add("CONTINUE");
            m_menu.Add("OPTIONS");
            if (m_game_settings.m_extras_unlocked)
                m_menu.Add("EXTRAS");
            m_menu.Add("EXIT");
            m_menu_index = 0;
        }

        void onMenuEntry(string entry)
        {
            switch (entry)
            {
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
        #endregion

        #region SETTINGS
        // Settings and saved games are files in the title's storage container.
        string StoragePath(string file)
        {
            StorageDevice device = Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(PLAYER_INDEX, null, null));
            using (StorageContainer container = device.OpenContainer("Game"))
                return Path.Combine(container.Path, file);
        }

        void WriteFile(string file, object data)
        {
            using (FileStream stream = File.Create(StoragePath(file)))
                new XmlSerializer(data.GetType()).Serialize(stream, data);
        }

        T ReadFile<T>(string file) where T : class
        {
            string path = StoragePath(file);
            if (!File.Exists(path))
                return null;
            using (FileStream stream = File.OpenRead(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public void SaveSettings()
        {
            WriteFile(SETTINGS_FILE, m_game_settings);
        }
        #endregion

        #region INPUT
        // True on the frame a control goes down; the latch holds it until it is released.
        static bool Press(bool down, ref bool latch)
        {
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

        bool PressA()
        {
            return Press(GamePad.GetState(PLAYER_INDEX).Buttons.A == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.A), ref m_a_pressed);
        }

        bool PressB()
        {
            return Press(GamePad.GetState(PLAYER_INDEX).Buttons.B == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.B), ref m_b_pressed);
        }

        bool PressUp()
        {
            GamePadState pad = GamePad.GetState(PLAYER_INDEX);
            return Press(pad.DPad.Up == ButtonState.Pressed || pad.ThumbSticks.Left.Y > 0.2f || Keyboard.GetState().IsKeyDown(Keys.Up), ref m_up_pressed);
        }

        bool PressDown()
        {
            GamePadState pad = GamePad.GetState(PLAYER_INDEX);
            return Press(pad.DPad.Down == ButtonState.Pressed || pad.ThumbSticks.Left.Y < -0.2f || Keyboard.GetState().IsKeyDown(Keys.Down), ref m_down_pressed);
        }

        bool PressLeft()
        {
            GamePadState pad = GamePad.GetState(PLAYER_INDEX);
            return Press(pad.DPad.Left == ButtonState.Pressed || pad.ThumbSticks.Left.X < -0.2f || Keyboard.GetState().IsKeyDown(Keys.Left), ref m_left_pressed);
        }

        bool PressRight()
        {
            GamePadState pad = GamePad.GetState(PLAYER_INDEX);
            return Press(pad.DPad.Right == ButtonState.Pressed || pad.ThumbSticks.Left.X > 0.2f || Keyboard.GetState().IsKeyDown(Keys.Right), ref m_right_pressed);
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
            }
            base.Update(gameTime);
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
            if (PressLeft() && m_game_settings.m_sound_volume > 0)
                m_game_settings.m_sound_volume--;
            if (PressRight() && m_game_settings.m_sound_volume < 10)
                m_game_settings.m_sound_volume++;
            if (!PressB())
                return false;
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
            }
            base.Draw(gameTime);
        }

        void DrawOptions()
        {
            List<string> lines = new List<string>();
            lines.Add("OPTIONS");
            lines.Add("SOUND VOLUME  < " + m_game_settings.m_sound_volume + " >");
            lines.Add("B: BACK");
            DrawLines(lines, 1);
        }

        // Lines centred on the view, the selected one marked with "> ".
        void DrawLines(List<string> lines, int selected)
        {
            m_SB.Begin(SpriteBlendMode.AlphaBlend);
            float y = (VIEW_RECT.Height - lines.Count * m_font.LineSpacing) / 2.0f;
            for (int i = 0; i < lines.Count; i++)
            {
                string text = (i == selected ? "> " : "") + lines[i];
                Vector2 size = m_font.MeasureString(text);
                m_SB.DrawString(m_font, text, new Vector2((VIEW_RECT.Width - size.X) / 2.0f, y), Color.White);
                y += m_font.LineSpacing;
            }
            m_SB.End();
        }
        #endregion
    }
}
