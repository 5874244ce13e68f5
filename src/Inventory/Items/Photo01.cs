/*
 * An inventory item whose constructor loads two icons, an examine texture, its display text and
 * its ID.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Inventory.Items
{
    public class Photo01 : Item
    {
        public const string ID = "Photo01";


        public Photo01(Game game, ContentManager CM)
            : base(game)
        {
            m_icon_large = CM.Load<Texture2D>("Inventory/Items/Photo01/photo");
            m_icon_medium = CM.Load<Texture2D>("Inventory/Items/Photo01/photo_medium");

            // The examine image is a flat texture taken from the Floor3 office puzzle content;
            // unlike Crank03 and Key01, this item loads no examine model.
            m_examine_image = CM.Load<Texture2D>("World/Floor3/MW_Office/Puzzle01/photo_with_text");

            m_name = "Family Photo";
            m_desc = "It's a family photo with the names written on it.";

            m_id = ID;
        }
    }
}
