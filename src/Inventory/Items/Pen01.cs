using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Inventory.Items
{
    /// <summary>
    /// Inventory item for the pen from the admin desk, with large and medium icons and a 3D
    /// examine model.
    /// </summary>
    public class Pen01 : Item
    {
        public const string ID = "Pen01";

        public Pen01(Game game, ContentManager CM)
            : base(game)
        {
            m_icon_large = CM.Load<Texture2D>("Inventory/Items/Pen01/pen");
            m_icon_medium = CM.Load<Texture2D>("Inventory/Items/Pen01/pen_medium");
            LoadExamineModel(CM, "Inventory/Items/Pen01/Model/");

            m_name = "Pen";
            m_desc = "A pen.";
            m_id = ID;
        }
    }
}
