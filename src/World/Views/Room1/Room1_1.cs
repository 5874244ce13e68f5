/*
 * Single-scene view that turns right to Room1_2 with a transition animation and has a bathtub zoom
 * trigger that shows two text lines in turn. Once Note01 is held, either at Setup or on
 * PickupNote01, the right-turn animation is swapped for the "empty" variant. While a tutorial is
 * running, the bathtub trigger starts disabled and is re-enabled by onTutorialFinished.
 */
using System;
using Microsoft.Xna.Framework;

namespace Game.World.Views.Room1
{
	class Room1_1 : View
	{
		public Room1_1(Game game, Area room) : base(game, room)
		{
			m_name = "Room1_1";
			m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "view1"));		// 0
			m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

			m_right_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Animations/View1to2/");
		}

		public override void Clear()
		{
			base.Clear();
		}

		public override void Setup()
		{
			m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.RIGHT_REVERSE);

			CursorTrigger cursor_trigger = new CursorTrigger(m_game, m_room.m_CL, m_room.m_content_path + "collision_bathtub", "Room1_1.onBathtub", Trigger.TRIGGER_TYPE.ZOOM);
			cursor_trigger.m_activate_own = true;
			m_triggers.Add(cursor_trigger);

			if (m_game.m_inventory.FindItem("Note01"))
			{
				HandleNote01();
			}

			if (m_game.m_tutorial_state != Game.TUTORIAL_STATE.NONE)
			{
				// Index 0 is the bathtub trigger, the only entry added to m_triggers here, because
				// the right trigger is kept in its own field.
				m_triggers[0].m_enabled = false;
			}
		}

		private void HandleNote01()
		{
			m_right_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Animations/View1to2_empty/");
		}

		public override Boolean HandleUseEvent(String s_event)
		{
			return base.HandleUseEvent(s_event);
		}

		public override void HandleEvent(String s_event)
		{
			switch (s_event)
			{
				case "Room1_1.onBathtub":
					// Passes Room1_1.onBathtub2 so that the follow-up line is handled by the next
					// case.
					m_game.m_hud.ShowText("This black water is where I came from.", "Room1_1.onBathtub2");
					break;
				case "Room1_1.onBathtub2":
					m_game.m_hud.ShowText("I can't go back. There must be some kind of purpose to why I'm here.");
					break;
				case "PickupNote01":
					HandleNote01();
					break;
				case "onTutorialFinished":
					m_triggers[0].m_enabled = true;
					break;
			}
			base.HandleEvent(s_event);
		}
	}
}
