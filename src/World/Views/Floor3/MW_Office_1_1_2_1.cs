/*
 * A zoomed phone keypad on Floor3 where the player presses keys by clicking, or by moving the
 * cursor with the keyboard or a gamepad. HandleEvent appends each pressed key to m_dial_number.
 * After six keys it either starts a one-time phone sequence or plays a wrong-number sound and
 * returns to MW_Office_1_1_2. The sequence is a small state machine: HandleEvent sets FADE_OUT and
 * starts a fade, onFadeFromSceneFinished moves it to BREATH, and Update times BREATH (4 s) and END
 * (2 s) before it sets a game-data flag that blocks replays and leaves the view.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Game.World.Views.Floor3
{
	class MW_Office_1_1_2_1 : View
	{
		/// <summary>
		/// OFF is the idle keypad; the other states are entered only after the matching entry is
		/// dialled, and they run in the order listed.
		/// </summary>
		enum PHONE_SEQ_STATE { OFF, FADE_OUT, BREATH, END };

		SoundEffect m_button_sound;
		SoundEffect m_wrong_number_sound;
		SoundEffect m_breath_sound;
		SoundEffect m_line_dead_sound;
		/// <summary>
		/// These are instances because Update must stop the breath loop and the dead-line tone, and
		/// VolumeChanged rescales them.
		/// </summary>
		SoundEffectInstance m_breath_inst;
		SoundEffectInstance m_line_dead_inst;

		float m_phone_seq_timer = 0.0f;
		PHONE_SEQ_STATE m_phone_seq_state = PHONE_SEQ_STATE.OFF;

		string m_dial_number = "";

		public MW_Office_1_1_2_1(Game game, Area room)
			: base(game, room)
		{
			m_name = "MW_Office_1_1_2_1";

			m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_phone_zoom"));
			// Scene 1 is the HUD fade texture, which is shown during the phone sequence.
			m_scenes.Add(m_game.m_hud.m_fade);

			m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

			m_enable_navigator = false;
			m_hud_state = HUD.HUD_STATE.CANCEL;

			// Load sound
			m_button_sound = m_room.m_CL.LoadSound("Sound/phone_button");
			m_wrong_number_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "MW_Office/Sound/phone_wrong_number");
			m_breath_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "MW_Office/Sound/phone_breath");
			m_line_dead_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "MW_Office/Sound/phone_upptaget");

			// Is played during scene
			m_breath_inst = m_breath_sound.CreateInstance();
			// The volume scales the sound setting by 0.1 and then by 0.7, so a setting of 10 gives
			// 0.7 and a setting of 5 gives 0.35.
			m_breath_inst.Volume = (m_game.m_game_settings.m_sound_volume * 0.1f) * 0.7f;
			m_breath_inst.IsLooped = true;

			m_line_dead_inst = m_line_dead_sound.CreateInstance();
			m_line_dead_inst.Volume = (m_game.m_game_settings.m_sound_volume * 0.1f) * 0.7f;
		}

		public override void Clear()
		{
			m_button_sound = null;
			m_wrong_number_sound = null;
			m_breath_sound = null;
			m_line_dead_sound = null;

			if (m_breath_inst != null) {
				m_breath_inst.Dispose();
				m_breath_inst = null;
			}

			if (m_line_dead_inst != null) {
				m_line_dead_inst.Dispose();
				m_line_dead_inst = null;
			}

			base.Clear();
		}

		public override void Setup()
		{
			m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1_1_2"),
				ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);

			// Twelve 60x60 key areas in a 3-column grid, with columns at x 592, 662, 732 and rows
			// at y 186, 264, 342, 418. Each one raises its own event name ending in the key's
			// character.
			CursorTrigger ct = new CursorTrigger(m_game,
				new Rectangle(592, 186, 60, 60),
				"MW_Office_1_1_2_1.Dial1", Trigger.TRIGGER_TYPE.UNKNOWN);
			ct.m_activate_own = true;
			m_triggers.Add(ct);

			ct = new CursorTrigger(m_game,
				new Rectangle(662, 186, 60, 60),
				"MW_Office_1_1_2_1.Dial2", Trigger.TRIGGER_TYPE.UNKNOWN);
			ct.m_activate_own = true;
			m_triggers.Add(ct);

			ct = new CursorTrigger(m_game,
				new Rectangle(732, 186, 60, 60),
				"MW_Office_1_1_2_1.Dial3", Trigger.TRIGGER_TYPE.UNKNOWN);
			ct.m_activate_own = true;
			m_triggers.Add(ct);


			ct = new CursorTrigger(m_game,
				new Rectangle(592, 264, 60, 60),
				"MW_Office_1_1_2_1.Dial4", Trigger.TRIGGER_TYPE.UNKNOWN);
			ct.m_activate_own = true;
			m_triggers.Add(ct);

			ct = new CursorTrigger(m_game,
				new Rectangle(662, 264, 60, 60),
				"MW_Office_1_1_2_1.Dial5", Trigger.TRIGGER_TYPE.UNKNOWN);
			ct.m_activate_own = true;
			m_triggers.Add(ct);

			ct = new CursorTrigger(m_game,
				new Rectangle(732, 264, 60, 60),
				"MW_Office_1_1_2_1.Dial6", Trigger.TRIGGER_TYPE.UNKNOWN);
			ct.m_activate_own = true;
			m_triggers.Add(ct);


			ct = new CursorTrigger(m_game,
				new Rectangle(592, 342, 60, 60),
				"MW_Office_1_1_2_1.Dial7", Trigger.TRIGGER_TYPE.UNKNOWN);
			ct.m_activate_own = true;
			m_triggers.Add(ct);

			ct = new CursorTrigger(m_game,
				new Rectangle(662, 342, 60, 60),
				"MW_Office_1_1_2_1.Dial8", Trigger.TRIGGER_TYPE.UNKNOWN);
			ct.m_activate_own = true;
			m_triggers.Add(ct);

			ct = new CursorTrigger(m_game,
				new Rectangle(732, 342, 60, 60),
				"MW_Office_1_1_2_1.Dial9", Trigger.TRIGGER_TYPE.UNKNOWN);
			ct.m_activate_own = true;
			m_triggers.Add(ct);


			ct = new CursorTrigger(m_game,
				new Rectangle(592, 418, 60, 60),
				"MW_Office_1_1_2_1.Dial*", Trigger.TRIGGER_TYPE.UNKNOWN);
			ct.m_activate_own = true;
			m_triggers.Add(ct);

			ct = new CursorTrigger(m_game,
				new Rectangle(662, 418, 60, 60),
				"MW_Office_1_1_2_1.Dial0", Trigger.TRIGGER_TYPE.UNKNOWN);
			ct.m_activate_own = true;
			m_triggers.Add(ct);

			ct = new CursorTrigger(m_game,
				new Rectangle(732, 418, 60, 60),
				"MW_Office_1_1_2_1.Dial#", Trigger.TRIGGER_TYPE.UNKNOWN);
			ct.m_activate_own = true;
			m_triggers.Add(ct);
		}

		public override void Reset()
		{
			// Records MW_Office_1_1_2 as the current view in game data instead of this zoom view.
			m_game.m_game_data.m_view = "MW_Office_1_1_2";

			m_game.m_inventory_enabled = false;
			m_game.m_update_cursor = false;

			m_game.m_cursor.m_state = Cursor.CURSOR_STATE.IDLE;
			m_game.m_inventory.m_state = Inventory.Inventory.INVENTORY_STATE.DISABLED;

			// Starts the cursor at (692, 294), which is the centre of the 5 key (662 + 30, 264 +
			// 30).
			m_game.m_cursor.m_pos.X = 692;
			m_game.m_cursor.m_pos.Y = 294;

			m_dial_number = "";

			base.Reset();
		}

		public override bool HandleUseEvent(string s_event)
		{
			return base.HandleUseEvent(s_event);
		}

		public override void HandleEvent(string s_event)
		{
			if (s_event.IndexOf("MW_Office_1_1_2_1.Dial") == 0)
			{
				// Index 22 is the first character after the 22-character prefix
				// "MW_Office_1_1_2_1.Dial", so "MW_Office_1_1_2_1.Dial7" appends '7'. The * and #
				// keys are appended the same way and count toward the six keys.
				m_dial_number += s_event[22];

				m_game.PlaySound(m_button_sound, 0.7f);

				// Number was found
				if (m_dial_number.Length == 6)
				{
					Console.WriteLine("Dial number: " + m_dial_number);

					// The sequence plays only for this exact entry and only while the DialNumber
					// flag is not yet "1". Once it has played, the same entry falls to the
					// wrong-number branch.
					if (m_dial_number == "541599" &&
						m_game.m_game_data.GetState("Floor3.MW_Office.DialNumber") != "1")
					{
						Console.WriteLine("*** play voice sequence ***");

						m_game.m_input_enabled = false;
						m_game.m_show_cursor = false;
						m_game.m_inventory_enabled = false;

						// Scene 1 (the fade texture) becomes current and the view fades from scene
						// 0. When that fade ends, onFadeFromSceneFinished picks up the FADE_OUT
						// state.
						m_game.m_hud.FadeOut();
						ChangeScene(1);
						FadeFromScene(0);

						m_phone_seq_state = PHONE_SEQ_STATE.FADE_OUT;
					}
					else
					{
						// Play wrong number sound
						m_game.PlaySound(m_wrong_number_sound, 0.5f, 0.0f, 0.3f);

						// Return to MW_Office_1_1_2
						m_game.ActivateTrigger(m_back_trigger);
					}
				}
			}
			else
			switch (s_event)
			{
				// Restores the phone image, since the sequence leaves scene 1 current.
				case "MW_Office_1_1_2_1.onReset":
					ChangeScene(0);
					break;

				case "VolumeChanged":
					m_breath_inst.Volume = (m_game.m_game_settings.m_sound_volume * 0.1f) * 0.7f;
					m_line_dead_inst.Volume = (m_game.m_game_settings.m_sound_volume * 0.1f) * 0.7f;
					break;
			}

			base.HandleEvent(s_event);
		}

		protected override void onFadeFromSceneFinished()
		{
			base.onFadeFromSceneFinished();

			m_game.m_input_enabled = false;

			if (m_phone_seq_state == PHONE_SEQ_STATE.FADE_OUT)
			{
				m_phone_seq_state = PHONE_SEQ_STATE.BREATH;
				// The breath loops for 4 seconds of Update time before the dead-line tone starts.
				m_phone_seq_timer = 4.0f;

				// Play breath sound
				m_breath_inst.Play();
			}
		}

		public override void Update(TimeSpan elapsed)
		{
			base.Update(elapsed);

			// While any sequence state is active, Update returns before the navigation code, so
			// the cursor cannot move.
			switch (m_phone_seq_state)
			{
				case PHONE_SEQ_STATE.FADE_OUT:
					return;

				case PHONE_SEQ_STATE.BREATH:
					m_phone_seq_timer -= (float)elapsed.TotalSeconds;

					if (m_phone_seq_timer <= 0.0f)
					{
						// Stop breath sound and play dead line sound
						m_breath_inst.Stop();
						m_line_dead_inst.Play();
						m_phone_seq_timer = 2.0f;
						m_phone_seq_state = PHONE_SEQ_STATE.END;
					}
					return;

				case PHONE_SEQ_STATE.END:
					m_phone_seq_timer -= (float)elapsed.TotalSeconds;

					if (m_phone_seq_timer <= 0.0f)
					{
						// Marks the call as heard, so the matching entry will not start the
						// sequence again.
						m_game.m_game_data.SetState("Floor3.MW_Office.DialNumber", "1");

						// Stop dead line sound
						m_line_dead_inst.Stop();

						m_phone_seq_state = PHONE_SEQ_STATE.OFF;

						// Return to MW_Office_1_1_2
						m_game.ActivateTrigger(m_back_trigger);
					}
					return;
			}

			// Keyboard support
			KeyboardState keyboard_state = Keyboard.GetState();
			GamePadState gamepad_state = GamePad.GetState(Game.PLAYER_INDEX);

			// Each direction moves one key per press, because the *_pressed flags on m_game block
			// repeats until the input is released.
			if (keyboard_state.IsKeyDown(Keys.Left) ||
				gamepad_state.ThumbSticks.Left.X < -0.2f ||
				GamePad.GetState(Game.PLAYER_INDEX).DPad.Left == ButtonState.Pressed)
			{
				if (!m_game.m_left_pressed)
				{
					m_game.m_left_pressed = true;

					m_game.m_cursor.m_pos.X -= 70; // -x
					m_game.m_cursor.m_pos.Y += 1;

					// From the left column (x 622 after a step), one more Left gives 552, which is
					// below 592, so the cursor jumps to 762 in the right column. The small Y
					// nudges add +1 per step and -3 on a wrap.
					if (m_game.m_cursor.m_pos.X < 592)
					{
						m_game.m_cursor.m_pos.X = 592 + 170;
						m_game.m_cursor.m_pos.Y -= 3;
					}
				}
			}
			else m_game.m_left_pressed = false;

			if (keyboard_state.IsKeyDown(Keys.Right) ||
				gamepad_state.ThumbSticks.Left.X > 0.2f ||
				GamePad.GetState(Game.PLAYER_INDEX).DPad.Right == ButtonState.Pressed)
			{
				if (!m_game.m_right_pressed)
				{
					m_game.m_right_pressed = true;

					m_game.m_cursor.m_pos.X += 70; // +x
					m_game.m_cursor.m_pos.Y -= 1;

					// From 762, Right gives 832, which is above 792, so the cursor wraps to 622 in
					// the left column.
					if (m_game.m_cursor.m_pos.X > 792)
					{
						m_game.m_cursor.m_pos.X = 792 - 170;
						m_game.m_cursor.m_pos.Y += 3;
					}
				}
			}
			else m_game.m_right_pressed = false;

			if (keyboard_state.IsKeyDown(Keys.Down) ||
				gamepad_state.ThumbSticks.Left.Y < -0.2f ||
				GamePad.GetState(Game.PLAYER_INDEX).DPad.Down == ButtonState.Pressed)
			{
				if (!m_game.m_down_pressed)
				{
					m_game.m_down_pressed = true;

					m_game.m_cursor.m_pos.Y += 77; // +y
					m_game.m_cursor.m_pos.X += 1;

					// The cursor moves 77 between rows. From 294, Down gives 371, then 448 (the
					// bottom row), then 525, which is above 478 and wraps to 216 in the top row.
					if (m_game.m_cursor.m_pos.Y > 402 + 76)
					{
                        m_game.m_cursor.m_pos.Y = 186 + 30;
						m_game.m_cursor.m_pos.X -= 3;
					}
				}
			}
			else m_game.m_down_pressed = false;

			if (keyboard_state.IsKeyDown(Keys.Up) ||
				gamepad_state.ThumbSticks.Left.Y > 0.2f ||
				GamePad.GetState(Game.PLAYER_INDEX).DPad.Up == ButtonState.Pressed)
			{
				if (!m_game.m_up_pressed)
				{
					m_game.m_up_pressed = true;

					m_game.m_cursor.m_pos.Y -= 77; // -y
					m_game.m_cursor.m_pos.X -= 1;

					// From 216, Up gives 139, which is below 186, so the cursor wraps to 448 in
					// the bottom row.
					if (m_game.m_cursor.m_pos.Y < 186)
					{
						m_game.m_cursor.m_pos.Y = 418 + 30;
						m_game.m_cursor.m_pos.X += 3;
					}
				}
			}
			else m_game.m_up_pressed = false;
		}

		public override void Draw(SpriteBatch SB)
		{
			base.Draw(SB);
		}
	}
}
