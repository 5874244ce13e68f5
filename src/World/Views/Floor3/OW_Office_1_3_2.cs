/*
 * Shows the opened lock in the Floor3 office as a close-up with Key01 in it, and handles picking
 * the key up. Scene 0 shows the key and scene 1 the empty lock. Setup adds the key trigger and
 * switches to the empty scene if the inventory already holds Key01. The back trigger fades to
 * black into OW_Office_1_3 with the lock sound. Picking up the key adds it to the inventory,
 * raises OW_Office_1_3_2.onKey01 through the game and shows the empty lock.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SGSCore;
using Game.World.Areas;

namespace Game.World.Views.Floor3
{
    class OW_Office_1_3_2 : View
    {
        /// <summary>
        /// This sound is loaded in the constructor, assigned as the back trigger's sound in Setup
        /// and released in Clear.
        /// </summary>
        SoundEffect m_lock_open;

        // CONSTRUCTOR
        public OW_Office_1_3_2(Game game, Area room) : base(game, room)
        {
            m_name = "OW_Office_1_3_2";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/lock_open_with_key"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "OW_Office/lock_open_empty"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;

            m_lock_open = m_room.m_CL.LoadSound(m_room.m_content_path + "OW_Office/Sound/lock_open");
        }

        public override void Clear()
        {
            m_lock_open = null;

            base.Clear();
        }

        // METHODS
        public override void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("OW_Office_1_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            m_back_trigger.m_sound = m_lock_open;

            CursorTrigger t_cursor = new CursorTrigger(m_game, new Rectangle(620, 430, 130, 60), "Key01", Trigger.TRIGGER_TYPE.USE_SMALL);
            t_cursor.m_activate_own = true;
            m_triggers.Add(t_cursor);

            // This keeps the key from reappearing when the view is set up after the key was taken.
            if (m_game.m_inventory.FindItem("Key01"))
            {
                HandleKey01();
            }
        }

        void HandleKey01()
        {
            ChangeScene(1);

            // m_triggers[0] is the key trigger, the only one Setup adds, so disabling it prevents
            // a second pickup.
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
                case "Key01":
                    m_game.m_inventory.AskPickup(s_event);
                    break;

                // HUD EVENT
                case "PickupKey01":
                    m_game.m_inventory.AddItem("Key01");

                    // The game-level event is raised after AddItem and before the scene switch.
                    m_game.HandleEvent("OW_Office_1_3_2.onKey01");

                    HandleKey01();

                    m_game.onCursorOut();
                    // FadeFromScene receives scene 0, the image that still showed the key.
                    FadeFromScene(0);
                    break;
            }

            base.HandleEvent(s_event);
        }
    }
}
