/*
 * The main SGS office view on Floor2, with two backgrounds: scene 1 replaces scene 0 once the
 * office game is completed. Setup adds three triggers: a use trigger on the CPU, a view trigger to
 * SGS_Office_1_1 that has no cursor area and is fired from code, and a zoom trigger onto
 * SGS_Office_1_2. Completion is read from game data during Setup and can also arrive later as an
 * event. Both paths call HandleGameCompleted.
 */
using Microsoft.Xna.Framework;
using SGSCore;

namespace Game.World.Views.Floor2
{
    internal class SGS_Office_1 : View
    {
        public SGS_Office_1(Game game, Area room) : base(game, room)
        {
            m_name = "SGS_Office_1";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "SGS_Office/sgs_room_bg1"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "SGS_Office/sgs_room_bg2"));            
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Setup()
        {
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("SGS_Office_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            CursorTrigger trigger = new CursorTrigger(m_game, new Rectangle(810, 360, 104, 70), "SGS_Office_1.onCPU", Trigger.TRIGGER_TYPE.USE);
            trigger.m_activate_own = true;
            m_triggers.Add(trigger);
            // This trigger has no rectangle. It sits at index 1 so the onCPU case can fire it
            // through ActivateTrigger.
            ViewTrigger view_trigger = new ViewTrigger(m_game, this, m_room.GetView("SGS_Office_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);            
            m_triggers.Add(view_trigger);

            view_trigger = new ViewTrigger(m_game, this, m_room.GetView("SGS_Office_1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            // The zoom trigger wraps a ViewTrigger instead of an event name, so the fade to the
            // posters view runs without passing through HandleEvent.
            trigger = new CursorTrigger(m_game, new Rectangle(980, 220, 300, 220), view_trigger, Trigger.TRIGGER_TYPE.ZOOM);

            m_triggers.Add(trigger);

            // Only the exact string "1" counts as completed. Any other value leaves scene 0
            // showing and the CPU trigger enabled.
            if (m_game.m_game_data.GetState("Floor2.SGS_Office.GameCompleted") == "1")
            {
                HandleGameCompleted();
            }
        }

        public override void Reset()
        {
            base.Reset();

            // Each entry turns the cursor, input and inventory back on.
            m_game.m_input_enabled = true;
            m_game.m_update_cursor = true;
            m_game.m_show_cursor = true;
            m_game.m_inventory_enabled = true;
        }
        
        private void HandleGameCompleted()
        {
            ChangeScene(1);
            // Index 0 is the CPU trigger only while it is the first entry Setup adds. Disabling it
            // stops the CPU from sending the reset and opening SGS_Office_1_1 again.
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
                case "Floor2.SGS_Office.GameCompleted":
                    {
                        HandleGameCompleted();
                        break;
                    }

                case "SGS_Office_1.onCPU":
                    {
                        // The reset event goes out through the game before the transition trigger
                        // is activated, so the order is reset first, then the view change.
                        m_game.HandleEvent("SGS_Office_1_1.onReset");
                        m_game.ActivateTrigger(m_triggers[1]);
                        break;
                    }
            }

            base.HandleEvent(s_event);
        }

    }
}
