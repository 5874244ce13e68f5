/*
 * Close-up table view with two scenes: scene 0 shows the greeting card and scene 1 shows the table
 * without it. Setup wires a back trigger to Room1_1, a zoom trigger to the Room1_1_1_1 view, and a
 * pickup trigger for the card. If the card is already in the inventory, Setup switches to scene 1
 * and disables the pickup trigger. Clicking the card goes through AskPickup, and the
 * PickupGreetingCard01 event then changes the scene, adds the item and sets the hallway footsteps
 * flag.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game.World.Views.Floor3
{
	class Room1_1_1 : View
	{
		public Room1_1_1(Game game, Area room) : base(game, room)
		{
			m_name = "Room1_1_1";
			m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/anne_room_table_zoom"));		// 0
			m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/anne_room_table_zoom_nogreetingcard"));		// 1
			m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
			
			m_enable_navigator = false;
			m_hud_state = HUD.HUD_STATE.BACK;
		}

		public override void Clear()
		{
			base.Clear();
		}

		public override void Setup()
		{
			m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

			ViewTrigger card_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_1_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
			CursorTrigger card_cursor = new CursorTrigger(m_game, new Rectangle(290, 210, 144, 186), card_trigger, Trigger.TRIGGER_TYPE.ZOOM);
			m_triggers.Add(card_cursor);

			card_cursor = new CursorTrigger(m_game, new Rectangle(670, 440, 90, 80), "GreetingCard01", Trigger.TRIGGER_TYPE.USE_SMALL);
			card_cursor.m_activate_own = true;
			m_triggers.Add(card_cursor);

			// if already have greeting card
			if (m_game.m_inventory.FindItem("GreetingCard01"))
			{
				HandleGreetingCard01();
			}
		}

		private void HandleGreetingCard01()
		{
			ChangeScene(1);
			// Index 1 is the pickup trigger only because Setup adds the zoom trigger first, so
			// reordering those Add calls would disable the wrong trigger.
			m_triggers[1].m_enabled = false;
		}

		public override Boolean HandleUseEvent(String s_event)
		{
			return base.HandleUseEvent(s_event);
		}

		public override void HandleEvent(String s_event)
		{
			switch (s_event)
			{
				case "GreetingCard01":
					m_game.m_inventory.AskPickup(s_event);
					break;
				case "PickupGreetingCard01":
					HandleGreetingCard01();
					m_game.m_inventory.AddItem("GreetingCard01");
					m_game.m_game_data.SetState("Floor3.Hallway.ShowFootsteps", "1");
					m_game.onCursorOut();
					FadeFromScene(0);
					break;
			}
			base.HandleEvent(s_event);
		}
	}
}
