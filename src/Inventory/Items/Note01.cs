/*
 * An inventory item whose constructor loads its large icon, medium icon and examine image through
 * the given ContentManager. It then sets the display name, an empty description and the
 * identifier.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Game.Inventory;

namespace Game.Inventory.Items
{
    public class Note01 : Item
    {
        /// <summary>
        /// A public constant, so other code can name this item's identifier without an instance.
        /// The constructor also copies it into m_id.
        /// </summary>
        public const string ID = "Note01";

        public Note01( Game game, ContentManager CM ) : base( game )
        {
            m_icon_large        = CM.Load<Texture2D>( "Inventory/Items/Note01/note_hurry_up_inventory_big" );
            m_icon_medium       = CM.Load<Texture2D>( "Inventory/Items/Note01/note_hurry_up_inventory_medium" );
            m_examine_image     = CM.Load<Texture2D>( "Inventory/Items/Note01/note_hurry_up_examine" );

            m_name              = "Note";
            m_desc              = "";
            m_id                = ID;
        }
    }
}
