/*
 * Defines the screwdriver inventory item. Its constructor loads the large and medium icon textures
 * and the examine model through the content manager, then sets the display name, the description
 * and the ID that identifies the item.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Inventory.Items
{
    public class Screwdriver01 : Item
    {
        public const string ID = "Screwdriver01";

        public Screwdriver01(Game game, Microsoft.Xna.Framework.Content.ContentManager CM) : base(game)
        {
            // LOAD ICON TEXTURES
            m_icon_large = CM.Load<Texture2D>("Inventory/Items/Screwdriver01/screwdriver");
            m_icon_medium = CM.Load<Texture2D>("Inventory/Items/Screwdriver01/screwdriver_medium");
            LoadExamineModel(CM, "Inventory/Items/Screwdriver01/Model/");

            // DEFINE BASE PROPERTIES
            m_name = "Screwdriver";
            m_desc = "Screwdriver";

            m_id = ID;
        }
    }
}
