/*
 * Defines the Magnifier01 inventory item, whose constructor loads its two icon sizes and examine
 * model from the content manager and sets its name, description and ID.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;


namespace Game.Inventory.Items
{
  public class Magnifier01 : Item
  {
    public const string ID = "Magnifier01";

    public Magnifier01(Game game, ContentManager CM)
      : base (game)
    {
      m_icon_large = CM.Load<Texture2D>("Inventory/Items/Magnifier01/magnifier");
      m_icon_medium = CM.Load<Texture2D>("Inventory/Items/Magnifier01/magnifier_medium");
      // The examine model is loaded from a folder path, so the path ends with a slash.
      LoadExamineModel(CM, "Inventory/Items/Magnifier01/Model/");

      m_name = "Magnifier";

      m_desc = "Magnifier";
      
      m_id = ID;
    }
  }
}
