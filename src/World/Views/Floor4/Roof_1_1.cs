/*
 * Shows a zoom of the roof cipher panel with three scenes: card present, card taken, and bricks.
 * Trigger 0 picks up the access card, and trigger 1 zooms to Roof_1_2. Setup restores the scene
 * from the inventory and the "Floor4.Roof.Crank01" state. HandleCrank01 runs after
 * HandleAccessCard01, so when both apply the bricks scene wins.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Game.GameData;

namespace Game.World.Views.Floor4
{
    class Roof_1_1 : View
    {
		public Roof_1_1(Game game, Area room) : base(game, room)
		{
			// Starting Area View (display correct background, hide inventory that has been used)
			m_name = "Roof_1_1";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Roof/cipher_zoom_card"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Roof/cipher_zoom_nocard"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Roof/cipher_zoom_bricks"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
            m_enable_navigator = false;

            m_hud_state = HUD.HUD_STATE.BACK;
		}

		public override void Setup()
		{
            // Triggers
			
            // back
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Roof_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            
            // Index 0's event name equals the item name, so a click sends "AccessCard01" to
            // HandleEvent, which asks the player to pick it up.
            CursorTrigger tr = new CursorTrigger(m_game, new Rectangle(360, 300, 90, 40), "AccessCard01", Trigger.TRIGGER_TYPE.USE_SMALL);
            tr.m_activate_own = true;
            m_triggers.Add(tr);

            ViewTrigger bricks_trigger = new ViewTrigger(m_game, this, m_room.GetView("Roof_1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            // Index 1 starts disabled; HandleCrank01 enables it only when the crank state is "1".
            tr = new CursorTrigger(m_game, new Rectangle(630, 100, 170, 80), bricks_trigger, Trigger.TRIGGER_TYPE.ZOOM);
            tr.m_enabled = false;
            m_triggers.Add(tr);

            // items
            if (m_game.m_inventory.FindItem("AccessCard01"))
                HandleAccessCard01();

            // Any non-empty crank state shows the bricks scene, but only the value "1" enables the
            // zoom.
            if (m_game.m_game_data.GetState("Floor4.Roof.Crank01") != "")
                HandleCrank01();
		}

        private void HandleAccessCard01()
        {
            ChangeScene(1);
            m_triggers[0].m_enabled = false;
        }

        private void HandleCrank01()
        {
            ChangeScene(2);

            if (m_game.m_game_data.GetState("Floor4.Roof.Crank01") == "1")
                m_triggers[1].m_enabled = true;
            else
                m_triggers[1].m_enabled = false;
        }

        public override bool HandleUseEvent(string s_event)
        {

            return base.HandleUseEvent(s_event);
        }

		public override void HandleEvent(string s_event)
		{
            switch (s_event)
            {
                case "AccessCard01":
                    m_game.m_inventory.AskPickup(s_event);
                    break;
                case "PickupAccessCard01":
            
                    // After the player confirms the pickup, the card is added to the inventory,
                    // two elevator flags are saved, and the game-wide Elevator.onShowHands event
                    // is raised.
                    m_game.m_inventory.AddItem("AccessCard01");
                    m_game.m_game_data.SetState("Elevator.ShowHands", "1");
                    m_game.m_game_data.SetState("Elevator.PlayHandsSound", "1");
                    m_game.HandleEvent("Elevator.onShowHands");
                    HandleAccessCard01();
                    // Fades from the card scene to scene 1, which HandleAccessCard01 set.
                    FadeFromScene(0);

                    m_game.onCursorOut();
                    break;
                case"PickupCrank01":
                    m_triggers[1].m_enabled = false;
                    break;

            }

            base.HandleEvent(s_event);
		}
    }
}
