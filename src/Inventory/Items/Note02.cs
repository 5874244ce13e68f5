/*
 * Defines the note inventory item. Its constructor loads the large, medium and examine textures
 * through the given ContentManager, then sets the name "Note", an empty description and the item
 * id.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
namespace Game.Inventory.Items
{
    public class Note02 : Item
    {
        /// <summary>
        /// This is the same string that Hallway_1_3 passes to AddItem and RemoveItem.
        /// </summary>
        public const string ID = "Note02";
        
        public Note02(Game game, ContentManager CM) : base(game)
        {   
            m_icon_large = CM.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Inventory/Items/Note02/note_listen");
            m_icon_medium = CM.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Inventory/Items/Note02/note_listen_medium");
            m_examine_image = CM.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Inventory/Items/Note02/note_listen_examine");
            m_name = "Note";
            m_desc = ""; 
            m_id = ID;
        }
    }

}
