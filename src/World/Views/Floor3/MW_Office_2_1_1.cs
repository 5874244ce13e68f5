/*
 * An open-drawer close-up in the Floor3 office that holds a magnifier the player can take. It
 * loads a full and an empty drawer scene plus a drawer sound, and the sound is given to the back
 * trigger to MW_Office_2_1. Whether the magnifier is gone is read from the inventory, not from
 * game data. Because of that, Setup shows the empty scene whenever the player holds Magnifier01.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using SGSCore;

namespace Game.World.Views.Floor3
{
    internal class MW_Office_2_1_1 : View
    {
        private SoundEffect m_drawer_sound;

        public MW_Office_2_1_1(Game game, Area room)
            : base(game, room)
        {

            m_name = "MW_Office_2_1_1";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_drawer_open"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_drawer_open_empty"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;

            m_drawer_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "MW_Office/Sound/drawer");

        }

        public override void Clear()
        {
            m_drawer_sound = null;

            base.Clear();
        }

        public override void Setup()
        {

            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            // The sound comes from the constructor, so Setup must run on a view built by that
            // constructor.
            m_back_trigger.m_sound = m_drawer_sound;
            CursorTrigger trigger = new CursorTrigger(m_game, new Rectangle(530, 330, 170, 100), "Magnifier01", Trigger.TRIGGER_TYPE.ZOOM);
            trigger.m_activate_own = true;
            m_triggers.Add(trigger);

            // FindItem returns a bool, so holding the magnifier empties the drawer no matter where
            // it was picked up.
            if (m_game.m_inventory.FindItem("Magnifier01"))
            {
                HandleMagnifier01();                
            }
        }

        private void HandleMagnifier01()
        {
            ChangeScene(1);
            // Index 0 is the magnifier trigger, the only one this Setup adds.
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
                case "Magnifier01":
                    {
                        // AskPickup only asks the player. The item is added in the
                        // PickupMagnifier01 case.
                        m_game.m_inventory.AskPickup(s_event);                        
                        break;
                    }
                case "PickupMagnifier01":
                    {                        
                        m_game.m_inventory.AddItem("Magnifier01");
                        // This switches to scene 1 and disables the trigger before FadeFromScene
                        // is called with 0, the index of the scene just left.
                        HandleMagnifier01();
                        FadeFromScene(0);                        
                        m_game.onCursorOut();
                        
                        break;
                    }
            }

            base.HandleEvent(s_event);
        }

    }
}
