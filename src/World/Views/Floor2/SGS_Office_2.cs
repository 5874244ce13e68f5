/*
 * Shows the second floor office door in one of two scenes. Scene 1 replaces scene 0 once the
 * office game is completed. This is checked from saved state in Setup and also on the completion
 * event while the view is live. A USE click on the door returns to the hallway.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using SGSCore;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor2
{
    class SGS_Office_2 : View
    {
        public SGS_Office_2(Game game, World.Area room)
            : base(game, room)
        {
            m_name = "SGS_Office_2";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "SGS_Office/sgs_room_door"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "SGS_Office/sgs_room_door2"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Setup()
        {
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("SGS_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            ViewTrigger viewTrigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // The clickable region spans x 570 to 820 and y 100 to 650.
            CursorTrigger trigger = new CursorTrigger(m_game, new Rectangle(570, 100, 250, 550), viewTrigger, Trigger.TRIGGER_TYPE.USE);
            m_triggers.Add(trigger);

            // Restores the completed scene when the view is set up after the game was finished
            // earlier.
            if (m_game.m_game_data.GetState("Floor2.SGS_Office.GameCompleted") == "1")
                HandleGameCompleted();
        }

        void HandleGameCompleted()
        {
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
                // Switches the scene at once when completion happens while this view exists, then
                // still forwards the event to base.
                case "Floor2.SGS_Office.GameCompleted":
                    HandleGameCompleted();
                    break;
            }
            base.HandleEvent(s_event);
        }
    }
}
