/*
 * Defines the first wooden box inventory item. The constructor loads its large and medium icons
 * and its examine model from the given content manager, sets its name, description and id, and
 * records that combining it with Crank03 produces Box02.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Inventory.Items
{
   /* -----------------------------------------------------------------
	 *	!Box01 class - extends Item class
	 * -----------------------------------------------------------------
	 */
    public class Box01 : Item
    {
        public const string ID = "Box01";

        public Box01(Game game, ContentManager CM) : base(game)
        {
            m_icon_large = CM.Load<Texture2D>("Inventory/Items/Box01/speldosa");
            m_icon_medium = CM.Load<Texture2D>("Inventory/Items/Box01/speldosa_medium");
            LoadExamineModel(CM, "Inventory/Items/Box01/Model/");

            m_name = "Wooden Box";
            m_desc = "The lid is stuck. There is a hole on the front side.";
            m_id = ID;

            // Partner item id for combining, followed by the id of the item that results.
            m_combine_id = Crank03.ID;
            m_combine_result_id = Box02.ID;
            
        }
    }
}
