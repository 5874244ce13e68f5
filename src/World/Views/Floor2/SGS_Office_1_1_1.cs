/*
 * A short cutscene view of a door button close-up, shown with no cursor, input or HUD. Reset
 * starts it with the black picture and a one-second countdown. When that runs out, Update switches
 * to the red picture and plays a button sound. After another second it raises
 * "SGS_Office_1_1.AfterShowLock" and fades back to SGS_Office_1_1.
 */
using System;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

using Game.Inventory;

namespace Game.World.Views.Floor2
{
    class SGS_Office_1_1_1 : View
    {
        SoundEffect m_pip;

        /// <summary>
        /// Which picture is on screen; it decides what happens when the countdown runs out.
        /// </summary>
        enum SCENE_STATE
        {
            BLACK,
            RED,
        }

        /// <summary>
        /// Seconds left in the current state, counted down by Update and set to 1 on each entry to
        /// a state.
        /// </summary>
        float m_scene_timer;
        SCENE_STATE m_scene_state;

        public SGS_Office_1_1_1(Game game, Area room)
            : base(game, room)
        {
            // view name
            m_name = "SGS_Office_1_1_1";

            // add scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/admindoor_button_halvzoom_black"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/admindoor_button_halvzoom_red"));

            // set up fade animation
            m_fade_animation = new AlphaAnimation(game, 25u, false, m_scenes[m_current_scene]);

            m_enable_navigator = false;

            m_hud_state = HUD.HUD_STATE.NONE;

            m_pip = m_room.m_CL.LoadSound("Sound/phone_button");
        }

        public override void Clear()
        {
            m_pip = null;
            base.Clear();
        }

        public override void Setup()
        {
            // set up back trigger
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("SGS_Office_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
        }

        public override void Reset()
        {
            base.Reset();

            m_game.m_game_data.m_view = "SGS_Office_1";

            m_scene_timer = 1.0f;
            m_scene_state = SCENE_STATE.BLACK;

            m_game.m_show_cursor = false;
            // This view never turns input or the cursor back on itself.
            m_game.m_input_enabled = false;
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            base.HandleEvent(s_event);
        }

        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);
            
            // The timer starts at 1.0; once frames totalling one second have passed it reaches 0
            // or below and the current state's case runs.
            m_scene_timer -= (float)elapsed.TotalSeconds;

            if (m_scene_timer <= 0.0f)
            {
                switch (m_scene_state)
                {
                    case SCENE_STATE.BLACK:
                        {
                            // Index 1 is the red picture, added second in the constructor.
                            ChangeScene(1);

                            m_scene_timer = 1.0f;
                            m_scene_state = SCENE_STATE.RED;

                            // phone_button
                            m_game.PlaySound(m_pip, 0.7f);

                            break;
                        }
                    // After one second on the red picture, the event is raised and then the fade
                    // back starts.
                    case SCENE_STATE.RED:
                        {
                            m_game.HandleEvent("SGS_Office_1_1.AfterShowLock");
                            m_game.ActivateTrigger(m_back_trigger);
                            break;
                        }
                }
            }
        }
    }
}
