/*
 * Defines the Crank01 inventory item: its constructor loads the large and medium icon textures and
 * the examine model, sets the display name and description, and records that combining it with
 * Crank02 yields Crank03.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;

namespace Game.Inventory.Items
{
  public class Crank01 : Item
  {
    public const string ID = "Crank01";

    public Crank01(Game game, ContentManager CM)
      : base (game)
    {
      m_icon_large = CM.Load<Texture2D>("Inventory/Items/Crank01/crank1");
      m_icon_medium = CM.Load<Texture2D>("Inventory/Items/Crank01/crank1_medium");
      LoadExamineModel(CM, "Inventory/Items/Crank01/Model/");

      m_name = "Mechanical Item";

      m_desc = "It's octagonal on one end.";

      m_id = ID;

      // Combining needs the partner ID Crank02; the result is the item with ID Crank03.
      m_combine_id = "Crank02";
      m_combine_result_id = "Crank03";
    }
  }
}
