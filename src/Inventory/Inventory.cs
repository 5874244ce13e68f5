/*
 * Holds the carried items and runs a small menu over them: browsing, an action list, choosing a
 * second item to combine with, and an examine screen with a model that can be turned. Open
 * switches Game to its INVENTORY state and Close returns it to GAME. While open, Update reads
 * presses according to m_state, and Draw lays icons or the examine view over a dimmed screen.
 * Items are built from id strings in CreateItem, so the ids from GetItemIds can be fed back
 * through AddItem. Using an item goes out through Game.UseItem, and pickups go through a HUD ask.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SGSCore;
using Game.Inventory.Items;

namespace Game.Inventory
{
    /// <summary>
    /// The items carried. X opens it; Left and Right browse; A offers USE, EXAMINE and COMBINE;
    /// B goes back.
    /// </summary>
    public class Inventory
    {
        /// <summary>
        /// DISABLED means closed, and Draw returns at once in that state. Update has no case for
        /// DISABLED.
        /// </summary>
        public enum INVENTORY_STATE
        {
            DISABLED,
            BROWSE,
            ACTIONS,
            COMBINE,
            EXAMINE,
        };

        /// <summary>
        /// The order matters: onAction maps index 0 to USE, 1 to EXAMINE and any other index to
        /// COMBINE.
        /// </summary>
        static readonly string[] ACTIONS = { "USE", "EXAMINE", "COMBINE" };

        public INVENTORY_STATE m_state = INVENTORY_STATE.DISABLED;
        // Off while an item turns by itself on the examine screen.
        public bool m_rotation_input = true;
        public Texture2D m_x_button;
        public Texture2D m_LS;

        Game m_game;
        List<Item> m_items = new List<Item>();
        /// <summary>
        /// Index into m_items of the highlighted item. Open clamps it to the current count, and
        /// Combine moves it to the last item.
        /// </summary>
        int m_selected;
        int m_action;
        /// <summary>
        /// Index of the candidate partner while choosing a combine. It starts on the selected item
        /// itself.
        /// </summary>
        int m_combine;
        /// <summary>
        /// Feedback line under the item name. It is cleared on Open and on a successful combine.
        /// </summary>
        string m_message = "";

        public Inventory(Game game, SGSContentLoader CL)
        {
            m_game = game;
            m_x_button = CL.LoadTexture("HUD/x_button");
            m_LS = CL.LoadTexture("HUD/LS");
        }

        /// <summary>
        /// Each call builds a fresh item that loads through Game.Content. An unknown id throws
        /// ArgumentException.
        /// </summary>
        Item CreateItem(string id)
        {
            switch (id)
            {
                case AccessCard01.ID: return new AccessCard01(m_game, m_game.Content);
                case AccessCard02.ID: return new AccessCard02(m_game, m_game.Content);
                case AccessCard03.ID: return new AccessCard03(m_game, m_game.Content);
                case Box01.ID: return new Box01(m_game, m_game.Content);
                case Box02.ID: return new Box02(m_game, m_game.Content);
                case Crank01.ID: return new Crank01(m_game, m_game.Content);
                case Crank02.ID: return new Crank02(m_game, m_game.Content);
                case Crank03.ID: return new Crank03(m_game, m_game.Content);
                case GreetingCard01.ID: return new GreetingCard01(m_game, m_game.Content);
                case Key01.ID: return new Key01(m_game, m_game.Content);
                case Magnifier01.ID: return new Magnifier01(m_game, m_game.Content);
                case Note01.ID: return new Note01(m_game, m_game.Content);
                case Note02.ID: return new Note02(m_game, m_game.Content);
                case Pen01.ID: return new Pen01(m_game, m_game.Content);
                case Photo01.ID: return new Photo01(m_game, m_game.Content);
                case Screwdriver01.ID: return new Screwdriver01(m_game, m_game.Content);
            }
            throw new ArgumentException("No item " + id);
        }

        /// <summary>
        /// Only asks; on A the event "Pickup" + id is raised and its handler adds the item.
        /// </summary>
        public void AskPickup(string id)
        {
            // A whole item is built only to read its m_name. The B side passes a null event, so
            // CANCEL just closes the ask.
            m_game.m_hud.ShowAsk(CreateItem(id).m_name, "PICK UP", "CANCEL", "Pickup" + id, null);
        }

        public void AddItem(string id)
        {
            // An id already held is ignored, so the list holds at most one item per id.
            if (!FindItem(id))
                m_items.Add(CreateItem(id));
        }

        public bool FindItem(string id)
        {
            return m_items.Exists(item => item.m_id == id);
        }

        public List<string> GetItemIds()
        {
            // Ids come back in list order, which is the order the items were added.
            return m_items.ConvertAll(item => item.m_id);
        }

        /// <summary>
        /// The item on the examine screen, if any.
        /// </summary>
        public Item GetExamined()
        {
            // Returns null in every state but EXAMINE.
            return m_state == INVENTORY_STATE.EXAMINE ? m_items[m_selected] : null;
        }

        public void Clear()
        {
            // Each item drops its textures and model before the list is emptied. m_state goes to
            // DISABLED, but Game's own state is left as it is.
            for (int i = 0; i < m_items.Count; i++)
                m_items[i].Clear();
            m_items.Clear();
            m_state = INVENTORY_STATE.DISABLED;
        }

        public void Open()
        {
            // With no items nothing opens, and Game's state stays unchanged.
            if (m_items.Count == 0)
                return;
            m_state = INVENTORY_STATE.BROWSE;
            // If the list shrank from 3 items to 2 while m_selected was 2, it becomes 1 here.
            m_selected = Math.Min(m_selected, m_items.Count - 1);
            m_message = "";
            m_game.m_state = Game.GAME_STATE.INVENTORY;
        }

        void Close()
        {
            m_state = INVENTORY_STATE.DISABLED;
            m_game.m_state = Game.GAME_STATE.GAME;
        }

        // The item whose m_combine_id is the other's id gives its m_combine_result_id, which
        // replaces both.
        void Combine(Item a, Item b)
        {
            // a == b catches choosing the selected item as its own partner. Only a's m_combine_id
            // is compared, against b's id; b's combine id is never read.
            if (a == b || a.m_combine_id != b.m_id)
            {
                m_message = "That doesn't work.";
                return;
            }
            // Both items leave the list and drop their content. The result is then built from a's
            // m_combine_result_id.
            m_items.Remove(a);
            m_items.Remove(b);
            a.Clear();
            b.Clear();
            AddItem(a.m_combine_result_id);
            // The result is appended, so the last index selects it. If that id was already held,
            // AddItem adds nothing and the last existing item is selected instead.
            m_selected = m_items.Count - 1;
            m_message = "";
        }

        void onAction(Item item)
        {
            switch (m_action)
            {
                // Close runs first, so Game is back in its GAME state before UseItem acts.
                case 0:
                    Close();
                    m_game.UseItem(item.m_id);
                    break;
                case 1:
                    m_state = INVENTORY_STATE.EXAMINE;
                    // Reset runs each time the examine screen opens, letting the item set up its
                    // examine state afresh.
                    item.Reset();
                    break;
                default:
                    m_state = INVENTORY_STATE.COMBINE;
                    // The partner starts on the selected item, which Combine refuses unless the
                    // player moves off it.
                    m_combine = m_selected;
                    break;
            }
        }

        int Browse(int index)
        {
            if (m_game.PressLeft())
                index = (index + m_items.Count - 1) % m_items.Count;
            if (m_game.PressRight())
                index = (index + 1) % m_items.Count;
            return index;
        }

        public void Update(TimeSpan elapsed)
        {
            // The item is taken before the switch, so ACTIONS, COMBINE and EXAMINE act on the item
            // selected at the start of this update.
            Item item = m_items[m_selected];
            switch (m_state)
            {
                case INVENTORY_STATE.BROWSE:
                    m_selected = Browse(m_selected);
                    if (m_game.PressA())
                    {
                        m_state = INVENTORY_STATE.ACTIONS;
                        m_action = 0;
                    }
                    else if (m_game.PressB() || m_game.PressX())
                        Close();
                    break;
                case INVENTORY_STATE.ACTIONS:
                    if (m_game.PressUp())
                        m_action = (m_action + ACTIONS.Length - 1) % ACTIONS.Length;
                    if (m_game.PressDown())
                        m_action = (m_action + 1) % ACTIONS.Length;
                    // Here and in COMBINE, B is tested before A, so B wins if both read as
                    // pressed.
                    if (m_game.PressB())
                        m_state = INVENTORY_STATE.BROWSE;
                    else if (m_game.PressA())
                        onAction(item);
                    break;
                case INVENTORY_STATE.COMBINE:
                    m_combine = Browse(m_combine);
                    if (m_game.PressB())
                        m_state = INVENTORY_STATE.BROWSE;
                    else if (m_game.PressA())
                    {
                        Combine(item, m_items[m_combine]);
                        // The menu returns to BROWSE whether or not the combine worked. A failure
                        // leaves m_message on screen.
                        m_state = INVENTORY_STATE.BROWSE;
                    }
                    break;
                case INVENTORY_STATE.EXAMINE:
                    item.Update(elapsed);
                    if (item.m_model != null)
                    {
                        item.m_model.Update(elapsed);
                        if (m_rotation_input)
                        {
                            // Stick X turns the model about the Y axis and stick Y about the X
                            // axis, up to 0.05 radians per update at full tilt. The rotation
                            // accumulates in m_rot_matrix and is not scaled by elapsed time.
                            Vector2 stick = GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left;
                            item.m_model.m_rot_matrix *= Matrix.CreateRotationY(stick.X * 0.05f) * Matrix.CreateRotationX(-stick.Y * 0.05f);
                            item.m_model.UpdateTransform();
                        }
                    }
                    // A does nothing when the item has no use text, matching the hidden prompt in
                    // Draw.
                    if (m_game.PressA() && item.m_examine_use_text != "")
                        item.onExamineUse();
                    else if (m_game.PressB())
                    {
                        item.onCloseExamine();
                        m_state = INVENTORY_STATE.BROWSE;
                    }
                    break;
            }
        }

        public void Draw(SpriteBatch SB)
        {
            if (m_state == INVENTORY_STATE.DISABLED)
                return;
            Item item = m_items[m_selected];
            List<string> lines = new List<string>();
            SB.Begin(SpriteBlendMode.AlphaBlend);
            // m_fade is stretched over the whole view at alpha 192 out of 255, dimming what lies
            // beneath.
            SB.Draw(m_game.m_hud.m_fade, Game.VIEW_RECT, new Color(255, 255, 255, 192));
            if (m_state == INVENTORY_STATE.EXAMINE)
            {
                if (item.m_examine_image != null)
                    SB.Draw(item.m_examine_image, Game.VIEW_RECT, Color.White);
                // The batch ends before the model draws, because the model draws straight onto the
                // graphics device.
                SB.End();
                if (item.m_model != null)
                    item.m_model.Draw(SB.GraphicsDevice);
                lines.Add(item.m_name);
                if (item.m_desc != "")
                    lines.Add(item.m_desc);
                if (item.m_examine_use_text != "")
                    lines.Add("A: " + item.m_examine_use_text);
                lines.Add("B: BACK");
            }
            else
            {
                // The selected item large, the others medium, in a row.
                Vector2 pos = new Vector2(Game.TS_AREA.Left, Game.TS_AREA.Top);
                for (int i = 0; i < m_items.Count; i++)
                {
                    Texture2D icon = i == m_selected ? m_items[i].m_icon_large : m_items[i].m_icon_medium;
                    SB.Draw(icon, pos, Color.White);
                    // Each icon moves x on by its own width plus a 20-pixel gap. There is no wrap
                    // to a second row.
                    pos.X += icon.Width + 20;
                }
                SB.End();
                lines.Add(item.m_name);
                if (m_state == INVENTORY_STATE.ACTIONS)
                    for (int i = 0; i < ACTIONS.Length; i++)
                        lines.Add((i == m_action ? "> " : "") + ACTIONS[i]);
                if (m_state == INVENTORY_STATE.COMBINE)
                    lines.Add("COMBINE WITH: " + m_items[m_combine].m_name);
                if (m_message != "")
                    lines.Add(m_message);
            }
            for (int i = 0; i < lines.Count; i++)
                m_game.m_hud.DrawText2(SB, lines[i], new Vector2(Game.TS_AREA.Left, Game.TS_AREA.Top + 200 + i * m_game.m_hud.m_font2.LineSpacing));
        }
    }
}
