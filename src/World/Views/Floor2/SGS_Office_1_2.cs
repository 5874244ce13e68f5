/*
 * A close-up of the office posters with navigation off and a back-only HUD. The back trigger fades
 * to SGS_Office_1. It shows poster scene 0 until the office game is completed, then scene 1. The
 * switch happens whether the completion flag is already stored when Setup runs or arrives later as
 * the GameCompleted event. Unlike SGS_Office_1, it has no trigger to disable on completion.
 */
using Microsoft.Xna.Framework;
using SGSCore;

namespace Game.World.Views.Floor2
{
    internal class SGS_Office_1_2 : View
    {
        public SGS_Office_1_2(Game game, Area room)
            : base(game, room)
        {

            m_name = "SGS_Office_1_2";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "SGS_Office/sgs_room_posters1"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "SGS_Office/sgs_room_posters2"));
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
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("SGS_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // This is the same state key and value test SGS_Office_1 uses, so both views switch
            // scenes together.
            if (m_game.m_game_data.GetState("Floor2.SGS_Office.GameCompleted") == "1")
            {
                HandleGameCompleted();
            }
        }

        private void HandleGameCompleted()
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
                case "Floor2.SGS_Office.GameCompleted":
                    {
                        HandleGameCompleted();
                        break;
                    }
            }

            base.HandleEvent(s_event);
        }

    }
}
