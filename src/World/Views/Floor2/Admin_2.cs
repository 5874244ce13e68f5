/*
 * A single-image view of the admin room door in the Floor2 area. Its down trigger fades back to
 * Admin_1, and using the door area opens Hallway_1 with a fade to black and the door-open sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor2
{
	class Admin_2 : View
	{
		public Admin_2(Game game, Area room)
			: base(game, room)
		{
			m_name = "Admin_2";

			m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Admin/adminroom_door"));

			m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
		}

		public override void Clear()
		{
			base.Clear();
		}

		public override void Setup()
		{
			m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Admin_1"),
				ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

			ViewTrigger t = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"),
				ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
			t.m_sound = m_game.m_door_open;

			// The door's clickable area is 190 by 470 pixels, with its top-left corner at (570,
			// 110).
			CursorTrigger ct = new CursorTrigger(m_game,
				new Rectangle(570, 110, 190, 470), t, Trigger.TRIGGER_TYPE.USE);

			m_triggers.Add(ct);
		}

		public override bool HandleUseEvent(string s_event)
		{
			return base.HandleUseEvent(s_event);
		}

		public override void HandleEvent(string s_event)
		{
			base.HandleEvent(s_event);
		}
	}
}
