/*
 * Defines an inventory item whose constructor loads its two icons and examine model from content,
 * then sets its name, description, ID and combination IDs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Inventory.Items
{
	public class Crank02 : Item
	{
		public const String ID = "Crank02";

		public Crank02(Game game, ContentManager CM) : base(game)
		{
			m_icon_large = CM.Load<Texture2D>("Inventory/Items/Crank02/crank2");
			m_icon_medium = CM.Load<Texture2D>("Inventory/Items/Crank02/crank2_medium");
			LoadExamineModel(CM, "Inventory/Items/Crank02/Model/");
			m_name = "Mechanical Item";
			m_desc = "It has an octagonal mouth on one end, and gear teeth at the other end.";
			m_id = ID;
			// Names Crank01 as the partner item and Crank03 as the resulting item ID for
			// combining.
			m_combine_id = "Crank01";
			m_combine_result_id = "Crank03";
		}
	}
}
