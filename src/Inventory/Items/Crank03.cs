/*
 * An inventory item whose constructor loads its large and medium icons and its examine model
 * through the given ContentManager. It then sets its display text and ID, and sets its combine and
 * combine-result IDs to Box01 and Box02.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Inventory.Items
{
    public class Crank03 : Item
    {
        public const string ID = "Crank03";


        public Crank03(Game game, ContentManager CM)
            : base(game)
        {
            m_icon_large = CM.Load<Texture2D>("Inventory/Items/Crank03/crank_both");
            m_icon_medium = CM.Load<Texture2D>("Inventory/Items/Crank03/crank_both_medium");
            LoadExamineModel(CM, "Inventory/Items/Crank03/Model/");

            m_name = "Crank";
            m_desc = "It has gear teeth on one end.";

            m_id = ID;

            m_combine_id = "Box01";
            m_combine_result_id = "Box02";
        }
    }
}
