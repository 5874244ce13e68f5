using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Inventory
{
    /// <summary>
    /// Base of the inventory items: icons, texts, combine ids and the examine picture or model.
    /// </summary>
    public class Item
    {
        public Texture2D m_icon_large;
        public Texture2D m_icon_medium;
        public Texture2D m_examine_image;
        public ExamineModel m_model;

        public string m_id = "";
        public string m_name = "";
        public string m_desc = "";
        public string m_combine_id = "";
        public string m_combine_result_id = "";
        // The label of the examine screen's use prompt; empty hides it.
        public string m_examine_use_text = "";

        protected Game m_game;

        public Item(Game game)
        {
            m_game = game;
        }

        /// <summary>
        /// The folder ends with a slash; the model in it is named "model".
        /// </summary>
        protected void LoadExamineModel(ContentManager CM, string folder)
        {
            m_model = new ExamineModel(CM.Load<Model>(folder + "model"));
        }

        public virtual void Clear()
        {
            m_icon_large = null;
            m_icon_medium = null;
            m_examine_image = null;
            m_model = null;
        }

        // Called when examining starts.
        public virtual void Reset()
        {
        }

        public virtual void onExamineUse()
        {
        }

        public virtual void onCloseExamine()
        {
        }

        public virtual void onExamineGameMenu()
        {
        }

        public virtual void onExamineGameMenuClosed()
        {
        }

        public virtual void Update(TimeSpan elapsed)
        {
        }
    }
}
