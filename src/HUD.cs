/*
 * Draws the prompt along the bottom, a centred text line and two-choice asks, and turns A and B
 * presses on those into events passed to Game.HandleEvent. Update and Draw run each frame.
 * ShowText, ShowAsk, FadeIn and FadeOut only set fields that those two read. An open ask takes
 * precedence over a text in both Update and Draw. IsBlocking tells the caller when either one is
 * waiting for a press.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;

namespace Game
{
    /// <summary>
    /// The prompts along the bottom of the view, the thought texts and the two-choice asks.
    /// </summary>
    public class HUD
    {
        /// <summary>
        /// NAVIGATOR draws the navigator texture. BACK and CANCEL draw the B glyph labelled with
        /// the member's own name through ToString, so renaming a member changes the text on screen.
        /// NONE draws no prompt.
        /// </summary>
        public enum HUD_STATE
        {
            NONE,
            NAVIGATOR,
            BACK,
            CANCEL,
        };

        public HUD_STATE m_state = HUD_STATE.NAVIGATOR;
        public SpriteFont m_font;
        public SpriteFont m_font2;
        public Texture2D m_fade;

        Game m_game;
        Texture2D m_a_button;
        Texture2D m_b_button;
        Texture2D m_navigator;

        // Prompt alpha, 0 to 255; FadeIn and FadeOut set where it heads.
        float m_alpha = 255;
        /// <summary>
        /// Alpha units per second. It starts at 0, so the prompt stays at full alpha until FadeIn
        /// or FadeOut is called.
        /// </summary>
        float m_alpha_speed;

        /// <summary>
        /// An empty string means no text; Update, Draw and IsBlocking all test against it.
        /// </summary>
        string m_text = "";
        string m_text_event;
        /// <summary>
        /// Seconds left on a timed text. At zero or below, the text waits for A instead.
        /// </summary>
        float m_text_timer;

        bool m_ask;
        string m_ask_title;
        string m_ask_a;
        string m_ask_b;
        string m_ask_a_event;
        string m_ask_b_event;

        public HUD(Game game, SGSContentLoader CL)
        {
            m_game = game;
            m_font = CL.LoadFont("Fonts/SpriteFont1");
            m_font2 = CL.LoadFont("Fonts/SpriteFont2");
            m_fade = CL.LoadTexture("HUD/black");
            m_a_button = CL.LoadTexture("HUD/a_button");
            m_b_button = CL.LoadTexture("HUD/b_button");
            m_navigator = CL.LoadTexture("HUD/navigator");
        }

        public void FadeIn()
        {
            // At 512 per second, a full fade from 0 to 255 takes about half a second. The speed
            // stays set, so alpha then rests clamped at 255 until FadeOut.
            m_alpha_speed = 512;
        }

        public void FadeOut()
        {
            m_alpha_speed = -512;
        }

        public void ShowText(string text)
        {
            ShowText(text, null);
        }

        /// <summary>
        /// The event is raised once the text is dismissed with A.
        /// </summary>
        public void ShowText(string text, string s_event)
        {
            m_text = text;
            m_text_event = s_event;
            // Resetting the timer makes any new text untimed, even one that replaces a timed text
            // still counting down.
            m_text_timer = 0;
        }

        /// <summary>
        /// A timed text goes away by itself after three seconds and does not hold up input.
        /// </summary>
        public void ShowText(string text, bool timed)
        {
            ShowText(text, null);
            // The timer is set after the overload above has reset it to zero.
            if (timed)
                m_text_timer = 3;
        }

        public void HideText()
        {
            m_text = "";
            m_text_event = null;
        }

        /// <summary>
        /// A raises the first event and B the second; either closes the ask.
        /// </summary>
        public void ShowAsk(string title, string a_text, string b_text, string a_event, string b_event)
        {
            // Only one ask is held; a second call overwrites the first, events included.
            m_ask = true;
            m_ask_title = title;
            m_ask_a = a_text;
            m_ask_b = b_text;
            m_ask_a_event = a_event;
            m_ask_b_event = b_event;
        }

        public void HideAsk()
        {
            m_ask = false;
        }

        /// <summary>
        /// While a text waits for A or an ask for an answer, the world takes no input.
        /// </summary>
        public bool IsBlocking()
        {
            // A text with time left does not block. Once its timer runs out HideText removes it,
            // so only an untimed text holds up input.
            return m_ask || (m_text != "" && m_text_timer <= 0);
        }

        public void Update(TimeSpan elapsed)
        {
            // Example: alpha 255 with speed -512 over a 1/60 s frame gives 255 - 8.53 = 246.47.
            // The clamp keeps the value in 0 to 255, so the byte cast in Draw cannot wrap.
            m_alpha = MathHelper.Clamp(m_alpha + m_alpha_speed * (float)elapsed.TotalSeconds, 0, 255);
            if (m_ask)
            {
                string s_event = null;
                // A is tested before B, so A wins if both read as pressed. With neither pressed
                // the method returns and the ask stays open.
                if (m_game.PressA())
                    s_event = m_ask_a_event;
                else if (m_game.PressB())
                    s_event = m_ask_b_event;
                else
                    return;
                // The ask closes before the event runs, so a handler can open a new ask or text
                // without it being closed straight afterwards.
                HideAsk();
                // A null or empty event just closes the ask; Inventory.AskPickup passes null for
                // its CANCEL side.
                if (!string.IsNullOrEmpty(s_event))
                    m_game.HandleEvent(s_event);
            }
            else if (m_text != "" && m_text_timer > 0)
            {
                m_text_timer -= (float)elapsed.TotalSeconds;
                if (m_text_timer <= 0)
                    HideText();
            }
            else if (m_text != "" && m_game.PressA())
            {
                // The event is copied before HideText clears it. The text is hidden before the
                // event runs, so a handler may show a follow-up text.
                string s_event = m_text_event;
                HideText();
                if (s_event != null)
                    m_game.HandleEvent(s_event);
            }
        }

        public void Draw(SpriteBatch SB)
        {
            // Only the bottom prompt uses the fading alpha; asks and texts always draw in full
            // white.
            Color prompt = new Color(255, 255, 255, (byte)m_alpha);
            // The prompt sits one m_font line above the bottom of TS_AREA, at its left edge.
            Vector2 pos = new Vector2(Game.TS_AREA.Left, Game.TS_AREA.Bottom - m_font.LineSpacing);
            if (m_alpha > 0 && m_state == HUD_STATE.NAVIGATOR)
            {
                SB.Begin(SpriteBlendMode.AlphaBlend);
                SB.Draw(m_navigator, pos, prompt);
                SB.End();
            }
            else if (m_alpha > 0 && m_state != HUD_STATE.NONE)
                DrawButton(SB, m_b_button, m_state.ToString(), pos, prompt);

            if (m_ask)
            {
                // The title, the A row and the B row stack 4, 3 and 2 m_font2 lines above the
                // bottom of TS_AREA.
                DrawText2(SB, m_ask_title, new Vector2(Game.TS_AREA.Left, Game.TS_AREA.Bottom - 4 * m_font2.LineSpacing));
                DrawButton(SB, m_a_button, m_ask_a, new Vector2(Game.TS_AREA.Left, Game.TS_AREA.Bottom - 3 * m_font2.LineSpacing), Color.White);
                DrawButton(SB, m_b_button, m_ask_b, new Vector2(Game.TS_AREA.Left, Game.TS_AREA.Bottom - 2 * m_font2.LineSpacing), Color.White);
            }
            else if (m_text != "")
            {
                Vector2 size = m_font2.MeasureString(m_text);
                // Centred across VIEW_RECT: a 1280-wide view and a 400-wide text give x = 440. It
                // uses the ask's A row, which is free because an ask suppresses the text.
                DrawText2(SB, m_text, new Vector2((Game.VIEW_RECT.Width - size.X) / 2, Game.TS_AREA.Bottom - 3 * m_font2.LineSpacing));
            }
        }

        // A button glyph with its label to the right.
        void DrawButton(SpriteBatch SB, Texture2D button, string text, Vector2 pos, Color color)
        {
            SB.Begin(SpriteBlendMode.AlphaBlend);
            SB.Draw(button, pos, color);
            SB.End();
            // The label starts 40 pixels right of the glyph's left edge, in the same colour, so a
            // fading prompt fades its label too.
            DrawText(SB, text, new Vector2(pos.X + 40, pos.Y), color);
        }

        public void DrawText(SpriteBatch SB, string text, Vector2 pos)
        {
            DrawText(SB, text, pos, Color.White);
        }

        void DrawText(SpriteBatch SB, string text, Vector2 pos, Color color)
        {
            DrawString(SB, m_font, text, pos, color);
        }

        public void DrawText2(SpriteBatch SB, string text, Vector2 pos)
        {
            DrawText2(SB, text, pos, Color.White);
        }

        public void DrawText2(SpriteBatch SB, string text, Vector2 pos, Color color)
        {
            DrawString(SB, m_font2, text, pos, color);
        }

        // Each text runs its own batch, since callers draw outside any batch.
        static void DrawString(SpriteBatch SB, SpriteFont font, string text, Vector2 pos, Color color)
        {
            SB.Begin(SpriteBlendMode.AlphaBlend);
            SB.DrawString(font, text, pos, color);
            SB.End();
        }
    }
}
