/*
 * Runs a 4-row by 5-column picture puzzle in which the player picks a piece with the cursor and
 * swaps it with an orthogonal neighbour until every piece sits in its home cell, then plays a
 * two-stage photo reveal and leaves the view. The constructor builds 20 grid triggers, Setup
 * appends the photo trigger, and Reset rebuilds the scrambled piece list whenever the game data
 * does not yet mark the puzzle solved. Update steps through PUZZLE_STATE one phase at a time,
 * while Draw renders the grid with a stencil-masked overlay and also turns COMPLETED into the
 * photo fade. A swap is applied to the data at once, and the old pieces are then cross-faded on
 * top, so the grid underneath already shows the new order while the animation plays.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game.World.Views.Floor3
{
    class MW_Office_1_1_1 : View
    {
        /// <summary>
        /// Pairs a piece image with its home cell index (row * 5 + column); the list slot a part
        /// occupies is the cell where it is currently drawn.
        /// </summary>
        class PuzzlePart
		{
			public Texture2D m_texture;
			public int m_id;

			public PuzzlePart(Texture2D texture, int id)
			{
				m_texture = texture;
				m_id = id;
			}

			/// <summary>
			/// Only drops the texture reference; nothing is disposed here.
			/// </summary>
			public void Clear()
			{
				m_texture = null;
			}
		}

		/// <summary>
		/// Drawn as red arrows over larger black copies around the selected piece while in
		/// MOVE_PART.
		/// </summary>
		Texture2D m_arrow;

		/// <summary>
		/// The list index is the grid cell a piece currently shows in; the puzzle is solved when
		/// every index equals its part's m_id. Every part texture is expected to share the size of
		/// m_parts[0], which sets the whole layout.
		/// </summary>
		List<PuzzlePart> m_parts = new List<PuzzlePart>();
		PUZZLE_STATE m_puzzle_state = PUZZLE_STATE.SELECT_PART;
		/// <summary>
		/// Grid index (0–19) of the piece picked with the cursor, parsed from the trigger event
		/// name.
		/// </summary>
		int m_selected_id = 0;
		/// <summary>
		/// Grid index of the neighbour to swap with; UpdateMovePart sets it only when that
		/// neighbour exists.
		/// </summary>
		int m_move_id = 0;

		/// <summary>
		/// Snapshots of the two pieces taken before the swap, drawn on top at m_fade_alpha so the
		/// old arrangement fades away.
		/// </summary>
		PuzzlePart m_fade_part_1 = new PuzzlePart(null, 0);
		PuzzlePart m_fade_part_2 = new PuzzlePart(null, 0);
		/// <summary>
		/// Counts down from 255 at 400 per second while a swap animates.
		/// </summary>
		float m_fade_alpha = 255f;

		Texture2D m_overlay;
		/// <summary>
		/// Ramps from 0 toward 192 while the puzzle is shown and fades the overlay picture in over
		/// every piece.
		/// </summary>
		float m_overlay_alpha = 0f;

		Texture2D m_photo;
		Texture2D m_photo_text;
		AlphaAnimation m_photo_anim;
		AlphaAnimation m_photo_text_anim;
		/// <summary>
		/// Once true, Update skips all puzzle logic and Draw shows only the finished photo with
		/// text.
		/// </summary>
		bool m_photo_completed = false;

		public MW_Office_1_1_1(Game game, Area room) : base(game, room)
        {
			m_name = "MW_Office_1_1_1";

            // Both slots hold the same background; after completion Draw changes to slot 1 and
            // fades from slot 0.
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/wallace_table_bg"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/wallace_table_bg"));

			m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
			m_enable_navigator = false;
			m_hud_state = HUD.HUD_STATE.BACK;

			// Parts
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_3_4"), 19));
			// The list order is the starting scramble: position is the cell where the piece
			// appears, the second argument its home cell, which in each entry equals row * 5 +
			// column read from the texture name, e.g. MW_puzzle_1_0 gives 1 * 5 + 0 = 5. Cell 0
			// starts with piece 19 and cell 19 with piece 0.
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_1_0"), 5));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_2_2"), 12));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_0_1"), 1));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_3_2"), 17));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_0_3"), 3));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_1_4"), 9));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_3_0"), 15));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_0_4"), 4));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_1_2"), 7));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_2_3"), 13));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_1_3"), 8));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_1_1"), 6));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_3_1"), 16));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_3_3"), 18));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_2_0"), 10));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_0_2"), 2));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_2_1"), 11));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_2_4"), 14));
			m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_0_0"), 0));


			// The same layout arithmetic is repeated in Reset, UpdateSelectPart and Draw; the
			// 5-pixel gap and the first piece's size must agree everywhere or triggers, cursor and
			// drawing drift apart.
			int SPACING = 5;
			int PART_WIDTH = m_parts[0].m_texture.Width;
			int PART_HEIGHT = m_parts[0].m_texture.Height;

			// Set triggers
			Vector2 pos = new Vector2((Game.VIEW_RECT.Width - (PART_WIDTH + SPACING) * 5) / 2, (Game.VIEW_RECT.Height - (PART_HEIGHT + SPACING) * 4) / 2);
			// The grid origin centres five pitches of width plus gap, e.g. a 1280-wide view with
			// 100-pixel parts gives (1280 - 105 * 5) / 2 = 377 under integer division.
			CursorTrigger trigger = null;
			int i = 0;
			// Triggers are added row by row, so trigger i covers grid cell i and fires
			// "Puzzle01.i"; the loops elsewhere that disable m_triggers[0] to [19] treat these as
			// the first 20 entries.
			for (int row = 0; row < 4; row++)
			{
				for (int col = 0; col < 5; col++)
				{
					trigger = new CursorTrigger(m_game, new Rectangle((int)pos.X, (int)pos.Y, PART_WIDTH, PART_HEIGHT), "Puzzle01." + i, Trigger.TRIGGER_TYPE.UNKNOWN);
					trigger.m_activate_own = true;
					m_triggers.Add(trigger);

					pos.X += (PART_WIDTH + SPACING);

					i++;
				}

				// Return to the left edge before stepping down one row pitch.
				pos.X = (Game.VIEW_RECT.Width - (PART_WIDTH + SPACING) * 5) / 2;
				pos.Y += (PART_HEIGHT + SPACING);
			}

			// Load scene assets
			m_overlay = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/photo_effect");
			m_arrow = m_room.m_CL.LoadTexture("OptionsMenu/arrow_white");

			m_photo = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/photo");
			m_photo_text = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/photo_with_text");
			m_photo_anim = new AlphaAnimation(m_game, 50, true, m_photo);
			m_photo_text_anim = new AlphaAnimation(m_game, 100, true, m_photo_text);
        }

        /// <summary>
        /// Releases every reference the view holds; afterwards m_parts is null, so Reset, Update
        /// and Draw cannot run on this instance again.
        /// </summary>
        public override void Clear()
        {
			m_photo = null;
			m_photo_text = null;
			if (m_photo_anim != null)
			{
				m_photo_anim.Clear();
				m_photo_anim = null;
			}
			if (m_photo_text_anim != null)
			{
				m_photo_text_anim.Clear();
				m_photo_text_anim = null;
			}

            for (int i=0; i<m_parts.Count; i++)
            {
                if (m_parts[i] != null)
				{
					m_parts[i].Clear();
					m_parts[i] = null;
				}
            }
			m_parts.Clear();
			m_parts = null;

			if (m_fade_part_1 != null)
			{
				m_fade_part_1.Clear();
				m_fade_part_1 = null;
			}
			if (m_fade_part_2 != null)
			{
				m_fade_part_2.Clear();
				m_fade_part_2 = null;
			}

			m_overlay = null;
			m_arrow = null;

		    base.Clear();
        }

        /// <summary>
        /// Records MW_Office_1_1 as the current view in game data, then either restores an
        /// unsolved, scrambled board or, if already solved, only disables the grid triggers.
        /// m_puzzle_state is not changed here.
        /// </summary>
        public override void Reset()
        {
			base.Reset();
			m_game.m_game_data.m_view = "MW_Office_1_1";

			// If not yet completed, reset the puzzle
			if (m_game.m_game_data.GetState("Floor3.Puzzle01.Completed") != "1")
			{
				// Cursor settings
				m_game.m_update_cursor = false;
				m_game.m_inventory_enabled = false;

				int SPACING = 5;
				int PART_WIDTH = m_parts[0].m_texture.Width;
				int PART_HEIGHT = m_parts[0].m_texture.Height;

				// Set cursor in the center (part 12)
				m_game.m_cursor.m_pos.X = ((Game.VIEW_RECT.Width - (PART_WIDTH + SPACING) * 5) / 2) + PART_WIDTH / 2 + (PART_WIDTH + SPACING) * 2;
				m_game.m_cursor.m_pos.Y = ((Game.VIEW_RECT.Height - (PART_HEIGHT + SPACING) * 4) / 2) + PART_HEIGHT / 2 + (PART_HEIGHT + SPACING) * 2;

				m_overlay_alpha = 0f;

				// Marking every direction as already pressed means input held while entering the
				// view does nothing until released, because the update methods act only on the
				// press edge.
				m_game.m_up_pressed = true;
				m_game.m_down_pressed = true;
				m_game.m_left_pressed = true;
				m_game.m_right_pressed = true;

				// Enable view exit
				m_back_trigger.m_enabled = true;

				// Clear parts
				for (int i = 0; i < m_parts.Count; i++)
				{
					// Parts are discarded and reloaded rather than reordered, so each reset
					// returns to the same fixed starting scramble as the constructor.
					if (m_parts[i] != null)
					{
						m_parts[i].Clear();
						m_parts[i] = null;
					}
				}
				m_parts.Clear();

				// Add parts
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_3_4"), 19));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_1_0"), 5));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_2_2"), 12));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_0_1"), 1));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_3_2"), 17));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_0_3"), 3));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_1_4"), 9));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_3_0"), 15));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_0_4"), 4));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_1_2"), 7));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_2_3"), 13));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_1_3"), 8));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_1_1"), 6));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_3_1"), 16));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_3_3"), 18));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_2_0"), 10));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_0_2"), 2));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_2_1"), 11));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_2_4"), 14));
				m_parts.Add(new PuzzlePart(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/Puzzle01/MW_puzzle_0_0"), 0));
			}
			else
			{
				// Already solved: the grid triggers are switched off and the photo trigger keeps
				// the state Setup gave it.
				for (int i=0; i<20; i++)
				{
					if (m_triggers[i] != null)
						m_triggers[i].m_enabled = false;
				}
			}
        }

        /// <summary>
        /// The photo trigger is appended disabled after the 20 grid triggers and covers the photo's
        /// drawn position at (355, 80), sized from m_photo_text. Checking completion here lets a
        /// revisit of a solved puzzle open straight onto the photo.
        /// </summary>
        public override void Setup()
        {
			m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);

			// Create photo pickup trigger
			CursorTrigger ctrigger = new CursorTrigger(m_game, new Rectangle(355, 80, m_photo_text.Width, m_photo_text.Height), "PickupPhoto!!!", Trigger.TRIGGER_TYPE.USE);
			ctrigger.m_activate_own = true;
			ctrigger.m_enabled = false;
			m_triggers.Add(ctrigger);

			if (m_game.m_game_data.GetState("Floor3.Puzzle01.Completed") == "1")
			{
				HandlePuzzleCompleted();
			}
        }

		/// <summary>
		/// Puts the view into its final photo state: disables the grid triggers and enables the
		/// photo trigger, which it reaches by the fixed index 20.
		/// </summary>
		void HandlePuzzleCompleted()
		{
			m_photo_completed = true;
			for (int i = 0; i < 20; i++)
			{
				if (m_triggers[i] != null)
					m_triggers[i].m_enabled = false;
			}

			m_triggers[20].m_enabled = true;
		}

		public override bool HandleUseEvent(string s_event)
		{
			return base.HandleUseEvent(s_event);
		}

		public override void HandleEvent(string s_event)
		{
			// IndexOf == 0 demands the name start with the prefix, so
			// "Floor3.Puzzle01.onCompleted" is not taken as a selection; clicks are ignored unless
			// the player is choosing a piece.
			if (s_event.IndexOf("Puzzle01.") == 0 && m_puzzle_state == PUZZLE_STATE.SELECT_PART)
			{
				// The prefix is nine characters long, so "Puzzle01.12" yields 12; a non-numeric
				// suffix makes int.Parse throw FormatException.
				m_selected_id = int.Parse(s_event.Substring(9));
				m_puzzle_state = PUZZLE_STATE.MOVE_PART;
				m_game.m_hud.m_state = HUD.HUD_STATE.CANCEL;
				m_game.m_hud.FadeIn();
				// With the cursor hidden and the back exit disabled, leaving this state takes a
				// move or B in UpdateMovePart.
				m_game.m_show_cursor = false;
				m_back_trigger.m_enabled = false;
			}

			switch(s_event)
			{
				// The view reacts to its own reset event by re-running Reset.
				case ("MW_Office_1_1_1.Reset"):
					Reset();
					break;
			}

            base.HandleEvent(s_event);
		}

		/// <summary>
		/// Moves the cursor one cell pitch per press and wraps at the edges, so the cursor always
		/// rests on a cell centre. Each direction is edge-triggered through the shared m_game press
		/// flags: the action runs only while the flag is clear, and the flag clears only once the
		/// input is released. Stick input counts beyond ±0.2.
		/// </summary>
		private void UpdateSelectPart(TimeSpan elapsed)
		{
			int SPACING = 5;
			int PART_WIDTH = m_parts[0].m_texture.Width;
			int PART_HEIGHT = m_parts[0].m_texture.Height;

			KeyboardState kbs = Keyboard.GetState();

			// LEFT
			if (GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.X < -0.2f || GamePad.GetState(Game.PLAYER_INDEX).DPad.Left == ButtonState.Pressed || kbs.IsKeyDown(Keys.Left))
			{
				if (!m_game.m_left_pressed)
				{
					m_game.m_left_pressed = true;

					m_game.m_cursor.m_pos.X -= (PART_WIDTH + SPACING);
					// Adjust in case of overbounds
					if (m_game.m_cursor.m_pos.X < ((Game.VIEW_RECT.Width - (PART_WIDTH + SPACING) * 5) / 2) + PART_WIDTH / 2)
					{
						// Stepping left past column 0's centre lands on column 4's centre, four
						// pitches further right.
						m_game.m_cursor.m_pos.X = ((Game.VIEW_RECT.Width - (PART_WIDTH + SPACING) * 5) / 2) + PART_WIDTH / 2 + (PART_WIDTH + SPACING) * 4;	
					}
				}
			}
			else m_game.m_left_pressed = false;

			// RIGHT
			if (GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.X > 0.2f || GamePad.GetState(Game.PLAYER_INDEX).DPad.Right == ButtonState.Pressed || kbs.IsKeyDown(Keys.Right))
			{
				if (!m_game.m_right_pressed)
				{
					m_game.m_right_pressed = true;

					m_game.m_cursor.m_pos.X += (PART_WIDTH + SPACING);
					// Adjust in case of overbounds
					if (m_game.m_cursor.m_pos.X > ((Game.VIEW_RECT.Width - (PART_WIDTH + SPACING) * 5) / 2) + PART_WIDTH / 2 + (PART_WIDTH + SPACING) * 4)
					{
						// Stepping right past column 4's centre wraps back to column 0.
						m_game.m_cursor.m_pos.X = ((Game.VIEW_RECT.Width - (PART_WIDTH + SPACING) * 5) / 2) + PART_WIDTH / 2;	
					}
				}
			}
			else m_game.m_right_pressed = false;

			// DOWN
			if (GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.Y < -0.2f || GamePad.GetState(Game.PLAYER_INDEX).DPad.Down == ButtonState.Pressed || kbs.IsKeyDown(Keys.Down))
			{
				if (!m_game.m_down_pressed)
				{
					m_game.m_down_pressed = true;

					// Thumbstick Y is positive upward while screen Y grows downward, so the
					// negative stick test moves the cursor down.
					m_game.m_cursor.m_pos.Y += (PART_HEIGHT + SPACING);
					// Adjust in case of overbounds
					if (m_game.m_cursor.m_pos.Y > ((Game.VIEW_RECT.Height - (PART_HEIGHT + SPACING) * 4) / 2) + PART_HEIGHT / 2 + (PART_HEIGHT + SPACING) * 3)
					{
						// Below row 3 wraps back to row 0.
						m_game.m_cursor.m_pos.Y = ((Game.VIEW_RECT.Height - (PART_HEIGHT + SPACING) * 4) / 2) + PART_HEIGHT / 2;		
					}
				}
			}
			else m_game.m_down_pressed = false;

			// UP
			if (GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.Y > 0.2f || GamePad.GetState(Game.PLAYER_INDEX).DPad.Up == ButtonState.Pressed || kbs.IsKeyDown(Keys.Up))
			{
				if (!m_game.m_up_pressed)
				{
					m_game.m_up_pressed = true;

					m_game.m_cursor.m_pos.Y -= (PART_HEIGHT + SPACING);
					// Adjust in case of overbounds
					if (m_game.m_cursor.m_pos.Y < ((Game.VIEW_RECT.Height - (PART_HEIGHT + SPACING) * 4) / 2) + PART_HEIGHT / 2)
					{
						// Above row 0 wraps to row 3, three pitches down.
						m_game.m_cursor.m_pos.Y = ((Game.VIEW_RECT.Height - (PART_HEIGHT + SPACING) * 4) / 2) + PART_HEIGHT / 2 + (PART_HEIGHT + SPACING) * 3;
					}
				}
			}
			else m_game.m_up_pressed = false;
		}
		
		/// <summary>
		/// Picks the swap partner from the selected index: ±1 for left and right, ±5 for up and
		/// down, refusing moves that would leave the grid. A valid direction only records m_move_id
		/// and switches to SETUP_FADE_PARTS; the swap itself happens in the next Update. If several
		/// directions fire in one frame, the last one checked overwrites m_move_id.
		/// </summary>
		private void UpdateMovePart(TimeSpan elapsed)
		{
			KeyboardState kbs = Keyboard.GetState();

			// LEFT
			if (GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.X < -0.2f || GamePad.GetState(Game.PLAYER_INDEX).DPad.Left == ButtonState.Pressed || kbs.IsKeyDown(Keys.Left))
			{
				if (!m_game.m_left_pressed)
				{
					m_game.m_left_pressed = true;
					// Cells 0, 5, 10 and 15 form column 0 and have no left neighbour; e.g. 7 moves
					// to 6.
					if (m_selected_id != 0 && m_selected_id != 5 && m_selected_id != 10 && m_selected_id != 15)
					{
						m_move_id = m_selected_id - 1;
						m_puzzle_state = PUZZLE_STATE.SETUP_FADE_PARTS;
					}
				}
			}
			else m_game.m_left_pressed = false;

			// RIGHT
			if (GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.X > 0.2f || GamePad.GetState(Game.PLAYER_INDEX).DPad.Right == ButtonState.Pressed || kbs.IsKeyDown(Keys.Right))
			{
				if (!m_game.m_right_pressed)
				{
					m_game.m_right_pressed = true;
					// Column 4 cells 4, 9, 14 and 19 have no right neighbour; e.g. 7 moves to 8.
					if (m_selected_id != 4 && m_selected_id != 9 && m_selected_id != 14 && m_selected_id != 19)
					{
						m_move_id = m_selected_id + 1;
						m_puzzle_state = PUZZLE_STATE.SETUP_FADE_PARTS;
					}
				}
			}
			else m_game.m_right_pressed = false;
			
			// DOWN
			if (GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.Y < -0.2f || GamePad.GetState(Game.PLAYER_INDEX).DPad.Down == ButtonState.Pressed || kbs.IsKeyDown(Keys.Down))
			{
				if (!m_game.m_down_pressed)
				{
					m_game.m_down_pressed = true;
					// Indices 15–19 are the bottom row; e.g. 12 moves to 17.
					if (m_selected_id < 15)
					{
						m_move_id = m_selected_id + 5;
						m_puzzle_state = PUZZLE_STATE.SETUP_FADE_PARTS;
					}
				}
			}
			else m_game.m_down_pressed = false;

			// UP
			if (GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.Y > 0.2f || GamePad.GetState(Game.PLAYER_INDEX).DPad.Up == ButtonState.Pressed || kbs.IsKeyDown(Keys.Up))
			{
				if (!m_game.m_up_pressed)
				{
					m_game.m_up_pressed = true;
					// Indices 0–4 are the top row; e.g. 12 moves to 7.
					if (m_selected_id > 4)
					{
						m_move_id = m_selected_id - 5;
						m_puzzle_state = PUZZLE_STATE.SETUP_FADE_PARTS;
					}
				}
			}
			else m_game.m_up_pressed = false;

			// B-BUTTON OR B-KEY
			if (GamePad.GetState(Game.PLAYER_INDEX).Buttons.B == ButtonState.Pressed || kbs.IsKeyDown(Keys.B))
			{
				if (!m_game.m_b_pressed)
				{
					m_game.m_b_pressed = true;
					// B cancels the selection without swapping and restores the cursor, the back
					// exit and the Back HUD.
					m_puzzle_state = PUZZLE_STATE.SELECT_PART;
					 m_game.m_show_cursor = true;
					m_back_trigger.m_enabled = true;
					m_game.m_hud.m_state = HUD.HUD_STATE.BACK;
					m_game.m_hud.FadeIn();
				}
			}
				else m_game.m_b_pressed = false;
		}

        public override void Update(TimeSpan elapsed)
        {
			base.Update(elapsed);

			// Solved view: nothing else to update.
			if (m_photo_completed)
				return;

			if (m_puzzle_state == PUZZLE_STATE.FADE_PHOTO)
			{
				// The photo fades in first; when its animation stops the text version starts, and
				// each phase returns early so nothing below runs meanwhile.
				m_photo_anim.Update(elapsed);
				if (m_photo_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
				{
					m_photo_text_anim.Play();
					m_puzzle_state = PUZZLE_STATE.FADE_PHOTO_TEXT;
				}
				return;
			}
			else if (m_puzzle_state == PUZZLE_STATE.FADE_PHOTO_TEXT)
			{
				m_photo_text_anim.Update(elapsed);
				if (m_photo_text_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
				{
					// After the text reveal the view marks itself finished, re-enables the exit
					// and fires the back trigger at once to leave.
					HandlePuzzleCompleted();
					m_back_trigger.m_enabled = true;
					m_game.m_hud.m_state = HUD.HUD_STATE.NONE;
					m_game.ActivateTrigger(m_back_trigger);
				}
				return;
			}

			if (m_overlay_alpha < 192)
			{
				// The overlay gains 255 / 300 = 0.85 alpha per second, so it needs about 226
				// seconds to reach the 192 cap; it only advances in puzzle states, since the photo
				// states return above.
				m_overlay_alpha += ((float)elapsed.TotalSeconds * 255) / 300;
			}
			else
			{
				m_overlay_alpha = 192;
			}
			
			switch (m_puzzle_state)
			{
				case (PUZZLE_STATE.SELECT_PART):
				{
					UpdateSelectPart(elapsed);
					break;
				}
				case (PUZZLE_STATE.MOVE_PART):
				{
					UpdateMovePart(elapsed);
					break;
				}
				case (PUZZLE_STATE.SETUP_FADE_PARTS):
				{
					// Setup parts
					m_fade_part_1.m_texture = m_parts[m_selected_id].m_texture;
					m_fade_part_1.m_id = m_parts[m_selected_id].m_id;
					m_fade_part_2.m_texture = m_parts[m_move_id].m_texture;
					m_fade_part_2.m_id = m_parts[m_move_id].m_id;
					m_fade_alpha = 255f;
					// Swap ids
					m_parts[m_selected_id].m_texture = m_fade_part_2.m_texture;
					m_parts[m_selected_id].m_id = m_fade_part_2.m_id;
					m_parts[m_move_id].m_texture = m_fade_part_1.m_texture;
					m_parts[m_move_id].m_id = m_fade_part_1.m_id;
		
					m_puzzle_state = PUZZLE_STATE.FADE_PARTS;

					// Hide hud
					m_game.m_hud.FadeOut();
					break;
				}
				case (PUZZLE_STATE.FADE_PARTS):
				{
					// 255 falls below zero after about 0.64 s at 400 per second, roughly 39 frames
					// at 60 fps. Completion is checked only when the fade ends, and the state
					// always leaves FADE_PARTS in that same step, so Draw never sees a negative
					// m_fade_alpha.
					m_fade_alpha -= (float)elapsed.TotalSeconds * 400;
					if (m_fade_alpha < 0)
					{
						if (!CheckCompleted())
						{
							m_puzzle_state = PUZZLE_STATE.SELECT_PART;
							m_game.m_show_cursor = true;
							m_back_trigger.m_enabled = true;
							m_game.m_hud.m_state = HUD.HUD_STATE.BACK;
							m_game.m_hud.FadeIn();
						}
						else
						{
							Console.WriteLine("*** Puzzle Completed ***");
							// Persisting the flag makes later Reset and Setup treat the puzzle as
							// solved; COMPLETED is then picked up by Draw, which starts the photo
							// fade.
							m_game.m_game_data.SetState("Floor3.Puzzle01.Completed", "1");
							m_game.m_input_enabled = false;
							m_puzzle_state = PUZZLE_STATE.COMPLETED;
							
							// Run the event
							m_game.HandleEvent("Floor3.Puzzle01.onCompleted");

							// Remove puzzle part triggers
							for (int i=0; i<20; i++)
							{
								if (m_triggers[i] != null)
									m_triggers[i].m_enabled = false;
							}
						}
					}
					break;
				}
			}
        }

		/// <summary>
		/// Checks if the puzzle is completed
		/// </summary>
		bool CheckCompleted()
		{
			// Returns false at the first piece away from its home cell; one full pass with no
			// mismatch means the board is solved.
			for (int i=0; i<m_parts.Count; i++)
			{
				if (i != m_parts[i].m_id)
					return false;
			}
			return true;
		}

        /// <summary>
        /// Draws either a photo stage or the puzzle grid; in the grid each cell is drawn three
        /// times: the piece, a stencil stamp of its shape, and the overlay section clipped to that
        /// stamp.
        /// </summary>
        public override void Draw(SpriteBatch SB)
        {
			base.Draw(SB);

			// Draw the photo (no puzzle)
			if (m_photo_completed)
			{
				// Solved: only the text photo, at the same (355, 80) as the pickup trigger's hit
				// box.
				SB.Begin(SpriteBlendMode.AlphaBlend);
				SB.Draw(m_photo_text, new Vector2(355, 80), Color.White);
				SB.End();
				return;
			}
			else if (m_puzzle_state == PUZZLE_STATE.FADE_PHOTO)
			{
				m_photo_anim.Draw(SB, new Vector2(355, 80));
				return;
			}
			else if (m_puzzle_state == PUZZLE_STATE.FADE_PHOTO_TEXT)
			{
				// The base photo
				SB.Begin(SpriteBlendMode.AlphaBlend);
				// During the text fade the plain photo stays fully opaque underneath.
				SB.Draw(m_photo, new Vector2(355, 80), Color.White);
				SB.End();

				m_photo_text_anim.Draw(SB, new Vector2(355, 80));
				return;
			}

			int PART_WIDTH = m_parts[0].m_texture.Width;
			int PART_HEIGHT = m_parts[0].m_texture.Height;
			int SPACING = 5;

			// Same origin as the trigger grid built in the constructor, so each drawn piece lines
			// up with its trigger.
			Vector2 pos = new Vector2((Game.VIEW_RECT.Width - (PART_WIDTH + SPACING) * 5) / 2, (Game.VIEW_RECT.Height - (PART_HEIGHT + SPACING) * 4) / 2);
			int row, col;

			// Draw parts
			for (int y = 0; y < 4; y++)
			{
				for (int x = 0; x < 5; x++)
				{
					// Draw part image
					SB.Begin(SpriteBlendMode.AlphaBlend);
					// Index x + y * 5 reads the list row by row, matching the trigger numbering.
					SB.Draw(m_parts[x + y * 5].m_texture, pos, Color.White);
					SB.End();
	
					// Stencil texture-shaped edges
					SB.Begin(SpriteBlendMode.AlphaBlend);
					// With colour writes off, this pass only writes stencil value 1 where the
					// piece's pixels pass the alpha test against reference 0, stamping its
					// outline.
					SB.GraphicsDevice.RenderState.AlphaTestEnable = true;
					SB.GraphicsDevice.RenderState.ReferenceAlpha = 0;
					SB.GraphicsDevice.RenderState.ColorWriteChannels = ColorWriteChannels.None;
					SB.GraphicsDevice.RenderState.StencilEnable = true;
					SB.GraphicsDevice.RenderState.StencilFunction = CompareFunction.GreaterEqual;
					SB.GraphicsDevice.RenderState.StencilPass = StencilOperation.Replace;
					SB.GraphicsDevice.RenderState.ReferenceStencil = 1;
					SB.Draw(m_parts[x + y * 5].m_texture, pos, Color.White);
					SB.End();

					// Draw the overlay to the stenciled edge-shape
					SB.GraphicsDevice.RenderState.ColorWriteChannels = ColorWriteChannels.All;
					SB.GraphicsDevice.RenderState.StencilEnable = true;
					// LessEqual with reference 1 passes where 1 <= stencil, so the overlay appears
					// only inside stamped shapes and not in the gaps between pieces.
					SB.GraphicsDevice.RenderState.StencilFunction = CompareFunction.LessEqual;
					SB.GraphicsDevice.RenderState.StencilPass = StencilOperation.Keep;
					SB.GraphicsDevice.RenderState.ReferenceStencil = 1;
					SB.Begin(SpriteBlendMode.AlphaBlend);
					Vector2 cell = Vector2.Zero;
					// The overlay region comes from the piece's home cell, not its current cell,
					// so the overlay image travels with the piece; e.g. id 13 gives row 2, column
					// 3 and source corner (342, 280). Integer division already yields the row, so
					// Floor leaves it unchanged.
					cell.Y = (int)Math.Floor((float)(m_parts[x + y * 5].m_id / 5));
					cell.X = m_parts[x + y * 5].m_id - cell.Y * 5;
					cell.X *= 114;
					cell.Y *= 140;
					SB.Draw(m_overlay, pos, new Rectangle((int)cell.X, (int)cell.Y, m_parts[x + y * 5].m_texture.Width, m_parts[x + y * 5].m_texture.Height), new Color(255, 255, 255, (byte)m_overlay_alpha));
					SB.End();
					// Stencil is switched off again so the next piece's first draw is not masked.
					SB.GraphicsDevice.RenderState.ColorWriteChannels = ColorWriteChannels.All;
					SB.GraphicsDevice.RenderState.StencilEnable = false;

					// Increment position
					pos.X += (PART_WIDTH + SPACING);
				}

				// Rewind five pitches to the left edge for the next row.
				pos.X -= (PART_WIDTH + SPACING) * 5;
				pos.Y += (PART_HEIGHT + SPACING);
			}

			switch (m_puzzle_state)
			{
				case PUZZLE_STATE.MOVE_PART:
				{
					SB.Begin(SpriteBlendMode.AlphaBlend);

					// Rotating about the arrow's centre points it right (0), left (π), up (−π/2)
					// or down (π/2).
					Vector2 origin = new Vector2(m_arrow.Width / 2, m_arrow.Height / 2);

					pos.X = ((Game.VIEW_RECT.Width - (PART_WIDTH + SPACING) * 5) / 2);
					pos.Y = ((Game.VIEW_RECT.Height - (PART_HEIGHT + SPACING) * 4) / 2);

					// Calculate cursor position
					row = (int)Math.Floor((float)(m_selected_id / 5));
					col = m_selected_id - row * 5;

					// Right
					if (m_selected_id != 4 && m_selected_id != 9 && m_selected_id != 14 && m_selected_id != 19)
					{
						// A black copy at 1.5× scale is drawn first and the red copy at native
						// size over it, giving a dark rim; each arrow sits SPACING * 3 = 15 pixels
						// beyond the piece edge.
						SB.Draw(m_arrow, new Vector2(pos.X + (PART_WIDTH + SPACING) * col + PART_WIDTH + SPACING * 3, pos.Y + (PART_HEIGHT + SPACING) * row + PART_HEIGHT / 2), null, Color.Black, 0, origin, 1.5f, SpriteEffects.None, 0f);
						SB.Draw(m_arrow, new Rectangle((int)pos.X + (PART_WIDTH + SPACING) * col + PART_WIDTH + SPACING * 3, (int)pos.Y + (PART_HEIGHT + SPACING) * row + PART_HEIGHT / 2, m_arrow.Width, m_arrow.Height), null, Color.Red, 0, origin, SpriteEffects.None, 0f);
					}
					// Left
					if (m_selected_id != 0 && m_selected_id != 5 && m_selected_id != 10 && m_selected_id != 15)
					{
						SB.Draw(m_arrow, new Vector2(pos.X + (PART_WIDTH + SPACING) * col - SPACING * 3, pos.Y + (PART_HEIGHT + SPACING) * row + PART_HEIGHT / 2), null, Color.Black, (float)Math.PI, origin, 1.5f, SpriteEffects.None, 0f);
						SB.Draw(m_arrow, new Rectangle((int)pos.X + (PART_WIDTH + SPACING) * col - SPACING * 3, (int)pos.Y + (PART_HEIGHT + SPACING) * row + PART_HEIGHT / 2, m_arrow.Width, m_arrow.Height), null, Color.Red, (float)Math.PI, origin, SpriteEffects.None, 0f);
					}
					// Up
					if (m_selected_id > 4)
					{
						SB.Draw(m_arrow, new Vector2(pos.X + (PART_WIDTH + SPACING) * col + PART_WIDTH / 2, pos.Y + (PART_HEIGHT + SPACING) * row - SPACING * 3), null, Color.Black, -(float)Math.PI / 2, origin, 1.5f, SpriteEffects.None, 0f);
						SB.Draw(m_arrow, new Rectangle((int)pos.X + (PART_WIDTH + SPACING) * col + PART_WIDTH / 2, (int)pos.Y + (PART_HEIGHT + SPACING) * row - SPACING * 3, m_arrow.Width, m_arrow.Height), null, Color.Red, -(float)Math.PI / 2, origin, SpriteEffects.None, 0f);
					}
					// Down
					if (m_selected_id < 15)
					{
						SB.Draw(m_arrow, new Vector2(pos.X + (PART_WIDTH + SPACING) * col + PART_WIDTH / 2, pos.Y + (PART_HEIGHT + SPACING) * row + PART_HEIGHT + SPACING * 3), null, Color.Black, (float)Math.PI / 2, origin, 1.5f, SpriteEffects.None, 0f);
						SB.Draw(m_arrow, new Rectangle((int)pos.X + (PART_WIDTH + SPACING) * col + PART_WIDTH / 2, (int)pos.Y + (PART_HEIGHT + SPACING) * row + PART_HEIGHT + SPACING * 3, m_arrow.Width, m_arrow.Height), null, Color.Red, (float)Math.PI / 2, origin, SpriteEffects.None, 0f);
					}

					SB.End();
					break;
				}
				case PUZZLE_STATE.FADE_PARTS:
				{
					// Draw transition for part one
					SB.Begin(SpriteBlendMode.AlphaBlend);
					pos.X = ((Game.VIEW_RECT.Width - (PART_WIDTH + SPACING) * 5) / 2);
					pos.Y = ((Game.VIEW_RECT.Height - (PART_HEIGHT + SPACING) * 4) / 2);
					row = (int)Math.Floor((float)(m_selected_id / 5));
					col = m_selected_id - row * 5;
					SB.Draw(m_fade_part_1.m_texture, new Vector2(pos.X + (PART_WIDTH + SPACING) * col, pos.Y + (PART_HEIGHT + SPACING) * row), new Color(255, 255, 255, (byte)m_fade_alpha));
					SB.End();

					// Stencil texture-shaped edges
					SB.Begin(SpriteBlendMode.AlphaBlend);
					SB.GraphicsDevice.RenderState.AlphaTestEnable = true;
					SB.GraphicsDevice.RenderState.ReferenceAlpha = 0;
					SB.GraphicsDevice.RenderState.ColorWriteChannels = ColorWriteChannels.None;
					SB.GraphicsDevice.RenderState.StencilEnable = true;
					SB.GraphicsDevice.RenderState.StencilFunction = CompareFunction.GreaterEqual;
					SB.GraphicsDevice.RenderState.StencilPass = StencilOperation.Replace;
					// Stencil references 2 and 3 sit above the grid's 1, so the LessEqual test
					// that follows limits each overlay to this fading piece's own shape.
					SB.GraphicsDevice.RenderState.ReferenceStencil = 2;
					SB.Draw(m_fade_part_1.m_texture, new Vector2(pos.X + (PART_WIDTH + SPACING) * col, pos.Y + (PART_HEIGHT + SPACING) * row), Color.White);
					SB.End();

					// Draw the overlay to the stenciled edge-shape
					SB.GraphicsDevice.RenderState.ColorWriteChannels = ColorWriteChannels.All;
					SB.GraphicsDevice.RenderState.StencilEnable = true;
					SB.GraphicsDevice.RenderState.StencilFunction = CompareFunction.LessEqual;
					SB.GraphicsDevice.RenderState.StencilPass = StencilOperation.Keep;
					SB.GraphicsDevice.RenderState.ReferenceStencil = 2;
					SB.Begin(SpriteBlendMode.AlphaBlend);
					Vector2 cell = Vector2.Zero;
					cell.Y = (int)Math.Floor((float)(m_fade_part_1.m_id / 5));
					cell.X = m_fade_part_1.m_id - cell.Y * 5;
					cell.X *= 114;
					cell.Y *= 140;
					// The overlay fades faster than the piece: with overlay 192 and fade 200 it is
					// 192 - 55 = 137; at fade 60 it is 192 - 195 = -3, clamped to 0. The upper
					// clamp keeps it at the grid's overlay strength.
					float alpha = m_overlay_alpha - (255 - m_fade_alpha);
					if (alpha > m_overlay_alpha)
						alpha = m_overlay_alpha;
					if (alpha < 0)
						alpha = 0;
					SB.Draw(m_overlay, new Vector2(pos.X + (PART_WIDTH + SPACING) * col, pos.Y + (PART_HEIGHT + SPACING) * row), new Rectangle((int)cell.X, (int)cell.Y, m_fade_part_1.m_texture.Width, m_fade_part_1.m_texture.Height), new Color(255, 255, 255, (byte)alpha));
					SB.End();
					SB.GraphicsDevice.RenderState.ColorWriteChannels = ColorWriteChannels.All;
					SB.GraphicsDevice.RenderState.StencilEnable = false;
					
					// Draw transition for part two
					row = (int)Math.Floor((float)(m_move_id / 5));
					col = m_move_id - row * 5;
					SB.Begin(SpriteBlendMode.AlphaBlend);
					SB.Draw(m_fade_part_2.m_texture, new Vector2(pos.X + (PART_WIDTH + SPACING) * col, pos.Y + (PART_HEIGHT + SPACING) * row), new Color(255, 255, 255, (byte)m_fade_alpha));
					SB.End();

					// Stencil texture-shaped edges
					SB.Begin(SpriteBlendMode.AlphaBlend);
					SB.GraphicsDevice.RenderState.AlphaTestEnable = true;
					SB.GraphicsDevice.RenderState.ReferenceAlpha = 0;
					SB.GraphicsDevice.RenderState.ColorWriteChannels = ColorWriteChannels.None;
					SB.GraphicsDevice.RenderState.StencilEnable = true;
					SB.GraphicsDevice.RenderState.StencilFunction = CompareFunction.GreaterEqual;
					SB.GraphicsDevice.RenderState.StencilPass = StencilOperation.Replace;
					SB.GraphicsDevice.RenderState.ReferenceStencil = 3;
					SB.Draw(m_fade_part_2.m_texture, new Vector2(pos.X + (PART_WIDTH + SPACING) * col, pos.Y + (PART_HEIGHT + SPACING) * row), Color.White);
					SB.End();

					// Draw the overlay to the stenciled edge-shape
					SB.GraphicsDevice.RenderState.ColorWriteChannels = ColorWriteChannels.All;
					SB.GraphicsDevice.RenderState.StencilEnable = true;
					SB.GraphicsDevice.RenderState.StencilFunction = CompareFunction.LessEqual;
					SB.GraphicsDevice.RenderState.StencilPass = StencilOperation.Keep;
					SB.GraphicsDevice.RenderState.ReferenceStencil = 3;
					SB.Begin(SpriteBlendMode.AlphaBlend);
					cell = Vector2.Zero;
					cell.Y = (int)Math.Floor((float)(m_fade_part_2.m_id / 5));
					cell.X = m_fade_part_2.m_id - cell.Y * 5;
					cell.X *= 114;
					cell.Y *= 140;
					SB.Draw(m_overlay, new Vector2(pos.X + (PART_WIDTH + SPACING) * col, pos.Y + (PART_HEIGHT + SPACING) * row), new Rectangle((int)cell.X, (int)cell.Y, m_fade_part_2.m_texture.Width, m_fade_part_2.m_texture.Height), new Color(255, 255, 255, (byte)alpha));
					SB.End();
					SB.GraphicsDevice.RenderState.ColorWriteChannels = ColorWriteChannels.All;
					SB.GraphicsDevice.RenderState.StencilEnable = false;

					break;
				}
			}
			// Runs once: the flag is set before the nested Draw call, so that call cannot re-enter
			// this block, and since the state is already FADE_PHOTO it takes the photo branch. The
			// order is capture to scene, switch state, change scene, clear, redraw, then start the
			// photo animation for Update.
			if (!m_render_to_scene)
			{
				if (m_puzzle_state == PUZZLE_STATE.COMPLETED)
				{
					m_render_to_scene = true;
					RenderToScene(SB);
					m_puzzle_state = PUZZLE_STATE.FADE_PHOTO;
					ChangeScene(1);
					FadeFromScene(0);
					SB.GraphicsDevice.Clear(Color.Black);
					Draw(SB);
					m_photo_anim.Play();
				}
			}
		}

		/// <summary>
		/// Listed in the order the puzzle moves through: the select and swap loop, then COMPLETED
		/// set by Update, turned into FADE_PHOTO by Draw, then FADE_PHOTO_TEXT.
		/// </summary>
		enum PUZZLE_STATE
		{
			SELECT_PART,
			MOVE_PART,
			SETUP_FADE_PARTS,
			FADE_PARTS,
			COMPLETED,
			FADE_PHOTO,
			FADE_PHOTO_TEXT
		}
    }
}
