/*
 * Shows the opened piano in the reception backroom as a close-up whose back trigger leads to
 * Reception_1, and handles picking up AccessCard02 from it. Scene 0 shows the card and scene 1 the
 * empty piano. Setup adds the pickup trigger and, if the inventory already holds the card,
 * switches to the empty scene at once. Clicking the card asks for pickup, and the
 * PickupAccessCard02 event adds the item and makes the same switch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SGSCore;
using Game.World.Areas;

namespace Game.World.Views.Floor1
{
    class Reception_1_Piano_2 : View
    {
        // CONSTRUCTOR
        public Reception_1_Piano_2(Game game, Area room) : base(game, room)
        {
            m_name = "Reception_1_Piano_2";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "/Reception/backroom_piano_open"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "/Reception/backroom_piano_open_empty"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            // With no navigator and a BACK HUD state, the back trigger is how the player leaves
            // this close-up.
            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;
        }

        // METHODS
        public override void Clear()
        {
            base.Clear();
        }
        public override void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Reception_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            CursorTrigger t_cursor;

            // ADD ACCESSCARD02 PICKUP
            t_cursor = new CursorTrigger(m_game, new Rectangle(550, 380, 160, 80), "AccessCard02", Trigger.TRIGGER_TYPE.USE);
            t_cursor.m_activate_own = true;
            m_triggers.Add(t_cursor);

            // CHECK FOR KEY
            if (m_game.m_inventory.FindItem("AccessCard02"))
            {
                HandleAccessCard02();
            }

        }
        public override void Reset()
        {
            base.Reset();

            m_game.m_update_cursor = true;
        }
        void HandleAccessCard02()
        {
            // Index 0 is the pickup trigger, the only one Setup adds, so disabling it stops a
            // second pickup.
            ChangeScene(1);

            m_triggers[0].m_enabled = false;
        }

        // EVENT INPUT
        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }
        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                //  CURSOR CLICKS
                case "AccessCard02":
                    m_game.m_inventory.AskPickup(s_event);
                    break;

                // HUD EVENT
                case "PickupAccessCard02":
                    m_game.m_inventory.AddItem("AccessCard02");
                    HandleAccessCard02();

                    // After the item is added, the cursor is reset and FadeFromScene receives
                    // scene 0, the image that still held the card.
                    m_game.onCursorOut();
                    FadeFromScene(0);
                    break;
            }

            base.HandleEvent(s_event);
        }
    }
}
