/*
 * Shows the extras screen: a name and a numeric code derived from the signed-in gamer's gamertag,
 * centred on screen, with a BACK prompt below. Reset must run before Draw to fill m_tag and
 * m_code. If no signed-in profile matches, Reset closes the screen through the game and shows an
 * asynchronous message box instead. Update closes the screen on a fresh B press from gamepad or
 * keyboard, using a press flag kept on the game object. Clear drops every reference, after which
 * Update and Draw cannot be used.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using SGSCore;

namespace Game
{
    public class Extras
    {
        private Texture2D m_LS;
        private Texture2D m_b_button;

        private SpriteFont m_font;
        private SpriteFont m_font2;

        private List<Texture2D> m_images;

        private Game m_game;

        /// <summary>
        /// Both stay empty until Reset finds the gamer, and Draw prints them as they are.
        /// </summary>
        private string m_tag = "";
        private string m_code = "";

        public Extras(Game game, SGSContentLoader CL)
        {
            m_game = game;
            m_LS = CL.LoadTexture("HUD/LS");
            m_b_button = CL.LoadTexture("HUD/b_button");
            m_font = CL.LoadFont("Fonts/SpriteFont2");
            m_font2 = CL.LoadFont("Fonts/SpriteFont1");
            m_images = new List<Texture2D>();
        }

        public virtual void Clear()
        {
            m_game = null;
            m_LS = null;
            m_b_button = null;
            m_font = null;
            m_font2 = null;

            for (int i = 0; i < m_images.Count; i++)
                m_images[i] = null;
            m_images.Clear();
            m_images = null;
        }

        public virtual void Reset()
        {
            try
            {
                // The code is the sum of the gamertag's character codes, with the first character
                // counted twice, minus the length. For example, "AB" gives 65+65+66=196, minus 2
                // is 194, which is padded to "1194".
                int magic_value = 0;
                int i;
                for (i = 0; i < Gamer.SignedInGamers.Count; i++)
                {
                    if (Gamer.SignedInGamers[i].PlayerIndex == Game.PLAYER_INDEX)
                    {
                        string gamertag = Gamer.SignedInGamers[i].Gamertag;
                        m_tag = gamertag;
                        char[] letters = gamertag.ToCharArray();
                        for (int j = 0; j < letters.Length; j++)
                        {
                            int letter = letters[j];
                            magic_value += letter;
                            if (j == 0)
                                magic_value += letter;
                        }
                        magic_value -= gamertag.Length;

                        m_code = magic_value.ToString();
                        // The code is left-padded with '1', not '0'; codes of four or more digits
                        // are left unchanged.
                        while (m_code.Length < 4) { m_code = "1" + m_code; }

                        return;
                    }
                }
                // Reached only when no signed-in gamer has Game.PLAYER_INDEX; clearing here keeps
                // an earlier gamer's credentials from being shown.
                m_tag = "";
                m_code = "";
                m_game.onExtrasClosed();
                Guide.BeginShowMessageBox(Game.PLAYER_INDEX, "Message", "A signed in gamer profile is required for this feature.", new string[] { "Ok" }, 0, MessageBoxIcon.None, new AsyncCallback(onMessageFinished), 0 == 0);
            }
            catch(Exception ex)
            {
                // A failure is only logged, so the screen state is left as it was.
                Console.WriteLine("Extras.Reset: " + ex.Message);
            }
        }

        protected void onMessageFinished(IAsyncResult res)
        {
            try
            {
                // Completes the asynchronous message box; the chosen button is not used and any
                // exception is ignored.
                Guide.EndShowMessageBox(res);
            }
            catch
            {
            }
        }

        public virtual void Update(TimeSpan elapsed)
        {
            KeyboardState ks = Keyboard.GetState();
            
            if (GamePad.GetState(Game.PLAYER_INDEX).Buttons.B == ButtonState.Pressed || ks.IsKeyDown(Keys.B))
            {
                // The flag is set on the first frame B is down and cleared only on release, so
                // holding B closes the screen once, and a press already flagged as held does not
                // close it.
                if (m_game.m_b_pressed == false)
                {
                    m_game.m_b_pressed = true;
                    m_game.onExtrasClosed();
                }
            }
            else
            {
                m_game.m_b_pressed = false;
            }
        }

        public virtual void Draw(SpriteBatch SB)
        {
            if (SB == null)
                return;

            Vector2 pos = Vector2.Zero;
            Vector2 size = Vector2.Zero;
            string text = "";
            text = "EXTRAS CREDENTIALS:\n\r\n\rdecay.example/extras\n\rName: " + m_tag + "\n\rCode: " + m_code;

            // Centres the whole text block in VIEW_RECT using its measured size.
            size = m_font.MeasureString(text);
            pos.X = (Game.VIEW_RECT.Width - size.X) / 2.0f;
            pos.Y = (Game.VIEW_RECT.Height - size.Y) / 2.0f;

            SB.Begin(SpriteBlendMode.AlphaBlend);

            SB.DrawString(m_font, text, pos, Color.White);

            size = m_font2.MeasureString("BACK");
            // BACK is aligned to the bottom-right of TS_AREA; the button icon then sits its own
            // width plus 10 pixels to the left, sharing the label's top.
            pos.X = Game.TS_AREA.Right - size.X;
            pos.Y = Game.TS_AREA.Bottom - size.Y;

            SB.DrawString(m_font2, "BACK", pos, Color.White);

            pos.X -= (m_b_button.Width + 10.0f);
            SB.Draw(m_b_button, pos, Color.White);

            SB.End();
        }
    }
}
