/*
 * Shows a close-up of roof brickwork where the player can take a crank. Scene 0 shows the crank
 * and scene 1 shows the spot empty. A saved state of "2" for Floor4.Roof.Crank01 marks the crank
 * as taken, so both Setup and the pickup event switch to scene 1 and turn off the crank hotspot.
 * Picking the crank up also sets the elevator's show-hands state and raises its event.
 */
using SGSCore;

namespace Game.World.Views.Floor4
{
    class Roof_1_2 : View
    {
        public Roof_1_2(Game game, Area room)
            :
            base(game, room)
        {
            m_name = "Roof_1_2";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Roof/brick_zoom_crank"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Roof/brick_zoom_nocrank"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            // The navigator is off, so the back button is the way out of this close-up.
            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;
        }

        public override void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Roof_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            CursorTrigger trigger = new CursorTrigger(m_game, new Microsoft.Xna.Framework.Rectangle(590, 240, 90, 60),
                        "Crank01", Trigger.TRIGGER_TYPE.USE_SMALL);
            trigger.m_activate_own = true;
            m_triggers.Add(trigger);

            if (m_game.m_game_data.GetState("Floor4.Roof.Crank01") == "2")
            {
                HandleCrank01();
            }
        }

        private void HandleCrank01()
        {
            // Index 0 is the crank hotspot because Setup adds it first, so adding triggers in a
            // different order would break this.
            m_triggers[0].m_enabled = false;
            ChangeScene(1);
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Crank01":
                    // Clicking the crank only asks about pickup, and the item itself is added in
                    // the PickupCrank01 case.
                    m_game.m_inventory.AskPickup(s_event);
                    break;
                case "PickupCrank01":
                    m_game.m_inventory.AddItem("Crank01");
                    m_game.m_game_data.SetState("Floor4.Roof.Crank01", "2");
                    m_game.m_game_data.SetState("Elevator.ShowHands", "1");
                    m_game.HandleEvent("Elevator.onShowHands");
                    HandleCrank01();
                    FadeFromScene(0);
                    m_game.onCursorOut();
                    break;
            }

            // The base handler runs for every event, including the two handled above.
            base.HandleEvent(s_event);
        }
    }
}
