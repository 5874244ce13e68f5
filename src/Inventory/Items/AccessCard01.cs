/*
 * Defines the access card inventory item. The constructor loads its large and medium icon textures
 * and its examine model through the given ContentManager, then sets the shown name, the
 * description and the item id from ID.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Inventory.Items
{
    public class AccessCard01 : Item
    {
        public const string ID = "AccessCard01";

        public AccessCard01(Game game, ContentManager CM)
            : base(game)
        {
            m_icon_large = CM.Load<Texture2D>("Inventory/Items/AccessCard01/oswald_card");
            m_icon_medium = CM.Load<Texture2D>("Inventory/Items/AccessCard01/oswald_card_medium");
            LoadExamineModel(CM, "Inventory/Items/AccessCard01/Model/");

            m_name = "Access Card";
            m_desc = "An access card to the Oswald Estates company.";
            m_id = AccessCard01.ID;
        }
    }
}
