using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Inventory.Items
{
    /// <summary>
    /// Inventory item for the access card found in the piano, with large and medium icons and a
    /// 3D examine model.
    /// </summary>
    public class AccessCard02 : Item
    {
        public const string ID = "AccessCard02";

        public AccessCard02(Game game, ContentManager CM)
            : base(game)
        {
            m_icon_large = CM.Load<Texture2D>("Inventory/Items/AccessCard02/card");
            m_icon_medium = CM.Load<Texture2D>("Inventory/Items/AccessCard02/card_medium");
            LoadExamineModel(CM, "Inventory/Items/AccessCard02/Model/");

            m_name = "Access Card";
            m_desc = "An access card, found in the piano.";
            m_id = ID;
        }
    }
}
