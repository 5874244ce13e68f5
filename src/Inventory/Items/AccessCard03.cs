/*
 * Defines the administrator access card inventory item. The constructor loads its large and medium
 * icon textures and its examine model through the given ContentManager, then fills in the display
 * name, description and identifier.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game.Inventory.Items
{
    public class AccessCard03 : Item
    {
        /// <summary>
        /// Single source for the item identifier; the constructor copies it into m_id.
        /// </summary>
        public const string ID = "AccessCard03";

        public AccessCard03(Game game, ContentManager CM)
            : base(game)
        {
            // NOTE: start of definition part
            //-----------------------------------//

            // Textures
            m_icon_large = CM.Load<Texture2D>("Inventory/Items/AccessCard03/admincard");
            m_icon_medium = CM.Load<Texture2D>("Inventory/Items/AccessCard03/admincard_medium");

            // 3D Model
            LoadExamineModel(CM, @"Inventory/Items/AccessCard03/Model/");

            // Description
            m_name = "Access Card";
            m_desc = "Administrator access card.";

            m_id = ID;

            //-----------------------------------//
            // NOTE: end of definition part
        }
    }
}
