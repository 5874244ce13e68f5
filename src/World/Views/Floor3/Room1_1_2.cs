/*
 * Shows a zoomed-in view of a vent in Room 1, with scene 0 showing the grid in place and scene 1
 * showing it removed. Setup adds three triggers, and later code reaches them by index: 0 shows the
 * zoom text, 1 is the hole and stays disabled until the grid is gone, and 2 moves to MW_Office_1.
 * Using the screwdriver switches the scene and triggers and saves "Floor3.Room1.GridRemoved", and
 * Setup replays that saved state. In trial mode, clicking the hole opens a message box whose
 * callback only sets a flag, which Update then acts on.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Game.GameData;

namespace Game.World.Views.Floor3
{
    class Room1_1_2 : View
    {
		public Room1_1_2(Game game, Area room) : base(game, room)
		{
			// Starting Area View (display correct background, hide inventory that has been used)
			m_name = "Room1_1_2";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/anne_room_vent_zoom"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/anne_room_vent_zoom2"));
            // The fade animation starts on the texture of the current scene, which is scene 0 when
            // the view is constructed.
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            m_enable_navigator = false;

            m_hud_state = HUD.HUD_STATE.BACK;
		}

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Set by the message box callback, which runs asynchronously; Update reads and clears it,
        /// so the marketplace is opened from the game loop.
        /// </summary>
        bool m_goto_store;

		public override void Setup()
		{
            // Triggers
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // Index 0 covers the whole VIEW_RECT, so while the grid is in place a click anywhere
            // shows the zoom text.
            CursorTrigger tr = new CursorTrigger(m_game, Game.VIEW_RECT, "Room1_1_2.onGridZoom", Trigger.TRIGGER_TYPE.ZOOM);
            tr.m_activate_own = true;
            m_triggers.Add(tr);

            // Index 1 is off until HandleGridRemoved turns it on.
            tr = new CursorTrigger(m_game, new Rectangle(420, 150, 400, 490), "Room1_1_2.onHole", Trigger.TRIGGER_TYPE.USE);
            tr.m_activate_own = true;
            tr.m_enabled = false;
            m_triggers.Add(tr);

            // Index 2 has no cursor area and is only fired from onHole, so the order of the three
            // Add calls must stay as it is.
            ViewTrigger tr2 = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            m_triggers.Add(tr2);

            // Items
            if (m_game.m_game_data.GetState("Floor3.Room1.GridRemoved") == "1")
                HandleGridRemoved();

		}

        private void HandleGridRemoved()
        {
            // Setup calls this to restore saved progress, and the screwdriver use calls it when
            // the grid is first removed.
            ChangeScene(1);
            m_triggers[0].m_enabled = false;
            m_triggers[1].m_enabled = true;
        }

        public override bool HandleUseEvent(string s_event)
        {
            switch (s_event)
            {
                case "UseScrewdriver01":
                    // If the grid is already removed, the event is still reported as handled by
                    // returning true, but nothing is repeated.
                    if (m_game.m_game_data.GetState("Floor3.Room1.GridRemoved") != "1")
                    {
                        HandleGridRemoved();
                        m_game.m_game_data.SetState("Floor3.Room1.GridRemoved", "1");
                        m_game.HandleEvent("Room1_1_2.onGridRemoved");

                        m_game.onCursorOut();
                        // This runs after HandleGridRemoved has already switched to scene 1, so
                        // the fade starts from the grid scene.
                        FadeFromScene(0);

                        
                    }
                    return true;
            }

            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Room1_1_2.onGridZoom":
                    m_game.m_hud.ShowText("I can see the other room from here.");
                    break;
                case "Room1_1_2.onHole":
                    // The buttons are "Unlock full game" at index 0 and "Continue" at index 1, and
                    // Continue is the default.
                    if (Guide.IsTrialMode == true)
                    {
                        Guide.BeginShowMessageBox(Game.PLAYER_INDEX, "Message", "This area is only available in the full version.",
                            new string[] { "Unlock full game", "Continue" }, 1, MessageBoxIcon.None,
                            onMessageFinished, object.Equals(0, 0));

                    }
                    else
                        m_game.ActivateTrigger(m_triggers[2]);
                    break;
            }

            base.HandleEvent(s_event);
        }

        protected void onMessageFinished(IAsyncResult res)
        {
            try
            {
                int? result = Guide.EndShowMessageBox(res);
                // EndShowMessageBox returns null when the box is dismissed, and null == 0 is
                // false, so only the unlock button sets the flag.
                if (result == 0)
                {
                    m_goto_store = true;
                }
            }
            catch
            {}
        }

        protected void onMessage2Finished(IAsyncResult res)
        {
            try
            {
                Guide.EndShowMessageBox(res);
            }
            catch
            {}
        }

        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);

            // Waits until the message box is no longer visible; the flag is cleared before the
            // call so a failure is not retried on every frame.
            if (m_goto_store == true && Guide.IsVisible == false)
            {
                m_goto_store = false;
                try
                {
                    Guide.ShowMarketplace(Game.PLAYER_INDEX);
                }
                catch (Exception ex)
                {
                    // The failure text is shown in a one-button box, and its callback only ends
                    // that box.
                    Console.WriteLine(ex.Message);
                    Guide.BeginShowMessageBox(Game.PLAYER_INDEX, "Message", ex.Message,
                            new string[] { "Ok" }, 0, MessageBoxIcon.None,
                            onMessage2Finished, object.Equals(0, 0));
                }
            }
        }
    }
}
