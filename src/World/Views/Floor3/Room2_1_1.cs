/*
 * Close-up of the doll in floor 3 Room2, with the navigator off and a back trigger to Room2_1.
 * Choosing the screwdriver area asks the inventory about a pickup. On "PickupScrewdriver01" the
 * item is added, "Floor3.Room2.RemoveDoll" is saved as "1", and the view switches to the scene
 * without the screwdriver. Setup checks the inventory, so the change stays on later visits.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor3
{
    class Room2_1_1 : View
    {
        public Room2_1_1(Game game, Area room) : base(game, room)
        {
            m_name = "Room2_1_1";

            // Scene 0 shows the screwdriver in place, and scene 1 shows the doll without it.
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room2/room2_doll_zoom"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room2/room2_doll_zoom_noscrewdriver"));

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
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // Triggers

            CursorTrigger t = new CursorTrigger(m_game, new Rectangle(880, 270, 60, 320), "Screwdriver01", Trigger.TRIGGER_TYPE.USE_SMALL);
            t.m_activate_own = true;
            m_triggers.Add(t);

            if (m_game.m_inventory.FindItem("Screwdriver01") == true)
            {
                HandleScrewdriver01();
            }
        }

        /// <summary>
        /// Index 0 is the screwdriver area, the only trigger Setup adds, so disabling it removes
        /// the pickup area once the item is held.
        /// </summary>
        private void HandleScrewdriver01()
        {
            ChangeScene(1);
            m_triggers[0].m_enabled = false;
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Screwdriver01":
                    m_game.m_inventory.AskPickup(s_event);
                    break;

                case "PickupScrewdriver01":
                    m_game.m_inventory.AddItem("Screwdriver01");
                    m_game.m_game_data.SetState("Floor3.Room2.RemoveDoll", "1");
                    HandleScrewdriver01();
                    m_game.onCursorOut();
                    // HandleScrewdriver01 has already switched to scene 1, so scene 0 is passed as
                    // the scene being faded from.
                    FadeFromScene(0);
                    break;
            }

            base.HandleEvent(s_event);
        }
    }
}
