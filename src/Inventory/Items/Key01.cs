/*
 * An inventory item whose constructor loads two icon textures and an examine model from the Key01
 * content folder, then sets its name, description and ID, where the description is the same word
 * as the name.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Inventory.Items
{
    public class Key01 : Item
    {
        public const string ID = "Key01";


        public Key01(Game game, ContentManager CM)
            : base(game)
        {
            m_icon_large = CM.Load<Texture2D>("Inventory/Items/Key01/elevator_key");
            m_icon_medium = CM.Load<Texture2D>("Inventory/Items/Key01/elevator_key_medium");
            LoadExamineModel(CM, "Inventory/Items/Key01/Model/");

            m_name = "Key";
            m_desc = "Key";

            m_id = ID;
        }
    }
}
