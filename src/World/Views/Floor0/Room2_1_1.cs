/*
 * Shows the close-up valve wheel and plays a one-shot sequence when the wheel is used. The use
 * event starts the looping wheel sound and the valve animation, and locks input, inventory and
 * cursor. Update then steps a small state machine: valve animation, then a fade-out, then a
 * six-second hold on a full-screen fade. At the end it restores input, records the water state in
 * game data, raises the matching game event and fires the second trigger in m_triggers. Draw
 * follows the same state to choose which layers to render.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Game.World.Views.Floor0
{
    class Room2_1_1 : View
    {
        /// <summary>
        /// The looped instance is kept in a field so the valve sequence, Game.Pause and Clear can
        /// all stop or dispose the same playback.
        /// </summary>
        SoundEffect m_wheel_sound;
        SoundEffectInstance m_wheel_inst;

        SoundEffect m_water_sound;

        TextureAnimation m_valve_anim;
        /// <summary>
        /// Fades the HUD's fade texture. It is only updated and drawn from the FADE_OUT state
        /// onward.
        /// </summary>
        AlphaAnimation m_fade_out_anim;
        /// <summary>
        /// Runs OFF → VALVE → FADE_OUT → WAIT. Only the onValve event leaves OFF, and only Reset
        /// returns to it.
        /// </summary>
        enum ANIM_STATE { OFF, VALVE, FADE_OUT, WAIT };
        ANIM_STATE m_anim_state;
        /// <summary>
        /// Seconds left in the WAIT state. It is set to 6.0 when the fade-out finishes.
        /// </summary>
        float m_anim_timer;

        public Room2_1_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "Room2_1_1";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/wheel_zoom"));

            // The base fade animation uses the scene texture just added, so the Add must come
            // first.
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
            m_valve_anim = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Room1/Animations/Vavle/");
            m_fade_out_anim = new AlphaAnimation(game, 50, true, m_game.m_hud.m_fade);

            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;

            m_wheel_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "Room1/Sound/water_wheel");
            m_wheel_inst = m_wheel_sound.CreateInstance();
            m_wheel_inst.IsLooped = true;
            // Volume is the 0–10 style setting scaled to 0..1 and then damped: a setting of 10
            // gives 10 × 0.1 × 0.7 = 0.7.
            m_wheel_inst.Volume = (m_game.m_game_settings.m_sound_volume * 0.1f) * 0.7f;
            // XNA pitch ranges from −1 to 1, so 0.1 plays the loop slightly higher than recorded.
            m_wheel_inst.Pitch = 0.1f;

            m_water_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "Room1/Sound/pouring_water");
        }
        //------------------------------------------------
        public override void Clear()
        {
            m_wheel_sound = null; 
            // Guarded because Clear can run when the instance has already been released; the pause
            // handler checks for null for the same reason.
            if (m_wheel_inst != null)
            {
                m_wheel_inst.Dispose();
                m_wheel_inst = null;
            }

            m_water_sound = null; 
            m_valve_anim = null; 
            if (m_fade_out_anim != null)
            {
                m_fade_out_anim.Clear();
                m_fade_out_anim = null;
            }

            base.Clear();
        }
        //------------------------------------------------
        public override void Reset()
        {
            base.Reset();

            // Forces the sequence back to idle, so re-entering the view shows the static wheel and
            // the valve can be used again.
            m_anim_state = ANIM_STATE.OFF;
        }
        //------------------------------------------------
        public override void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // The clickable area covers x 480–780 and y 220–520. Using it raises
            // "Room2_1_1.onValve", which is handled in HandleEvent.
            CursorTrigger trigger = new CursorTrigger(m_game, new Rectangle(480, 220, 300, 300), "Room2_1_1.onValve", Trigger.TRIGGER_TYPE.USE);
            trigger.m_activate_own = true;
            m_triggers.Add(trigger);

            //ViewTrigger
            ViewTrigger vtrigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            // With the list starting empty, this trigger lands at index 1 after the cursor
            // trigger. Update's WAIT state activates m_triggers[1], so reordering these Adds
            // changes which trigger fires at the end of the sequence.
            m_triggers.Add(vtrigger);
        }
        //------------------------------------------------
        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }
        //------------------------------------------------
        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Room2_1_1.onValve":
                    // Sound, animation and state switch together so the next Update already
                    // advances the valve animation. Input, inventory and cursor stay off until
                    // WAIT finishes.
                    m_wheel_inst.Play();
                    m_valve_anim.Play();
                    m_anim_state = ANIM_STATE.VALVE;
                    m_game.m_input_enabled = false;
                    m_game.m_inventory_enabled = false;
                    m_game.m_show_cursor = false;
                    m_game.m_hud.FadeOut();
                    break;
                case "Game.Pause":
                    // Pausing only stops the wheel loop if it is audible. The sequence state
                    // itself is left unchanged.
                    if (m_wheel_inst != null && m_wheel_inst.State == SoundState.Playing)
                    {
                        m_wheel_inst.Stop();
                    }
                    break;
            }

            base.HandleEvent(s_event);
        }
        //------------------------------------------------
        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);

            switch (m_anim_state)
            {
                //-------------------
                case ANIM_STATE.OFF:
                    break;
                //-------------------
                case ANIM_STATE.VALVE:
                    {
                        // When the valve animation stops, it is pinned to its last frame and
                        // marked paused. That way FADE_OUT can keep drawing the final frame
                        // underneath the fade.
                        m_valve_anim.Update(elapsed);
                        if (m_valve_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                        {
                            m_valve_anim.SetFrame(m_valve_anim.m_end_frame);
                            m_valve_anim.m_state = Animation2D.ANIM_STATE.ANIM_STATE_PAUSED;
                            m_anim_state = ANIM_STATE.FADE_OUT;

                            m_fade_out_anim.Play();

                            // The wheel loop ends at the same moment the water starts.
                            m_wheel_inst.Stop(); 

                            // Three overlapping plays of the pouring sound. The outer two use
                            // mirrored extra arguments (−0.5/−0.1 and +0.5/+0.1) around a centred
                            // 0/0 copy.
                            m_game.PlaySound(m_water_sound, 0.7f, -0.5f, -0.1f);
                            m_game.PlaySound(m_water_sound, 0.7f, +0.5f, +0.1f);
                            m_game.PlaySound(m_water_sound, 0.7f, 0.0f, 0.0f);
                        }
                    }
                    break;
                //-------------------
                case ANIM_STATE.FADE_OUT:
                    {
                        m_fade_out_anim.Update(elapsed);
                        if (m_fade_out_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                        {
                            // Once fully faded, the screen is held dark for six seconds. Draw
                            // keeps painting the fade texture over the whole view during this
                            // time.
                            m_anim_state = ANIM_STATE.WAIT;
                            m_anim_timer = 6.0f;
                        }
                    }
                    break;
                //-------------------
                case ANIM_STATE.WAIT:
                    {
                        // Counts down in real seconds using the frame's elapsed time.
                        m_anim_timer -= (float)elapsed.TotalSeconds;
                        if (m_anim_timer <= 0.0f)
                        {
                            m_game.m_input_enabled = true;
                            m_game.m_inventory_enabled = true;
                            m_game.m_show_cursor = true;
                            // The water flag is written to game data before the event is raised,
                            // so handlers of "Floor0.Room1.Water" already see the new state.
                            m_game.m_game_data.SetState("Floor0.Room1.Water", "1");
                            m_game.HandleEvent("Floor0.Room1.Water");

                            // Index 1 is the fade-to-black view trigger added last in Setup, which
                            // leads back to Room2_1.
                            m_game.ActivateTrigger(m_triggers[1]);
                        }
                    }
                    break;
                //-------------------
            }
        }
        //------------------------------------------------
        public override void Draw(SpriteBatch SB)
        {
            base.Draw(SB);

            switch (m_anim_state)
            {
                //-------------------
                case ANIM_STATE.OFF:
                    break;
                //-------------------
                case ANIM_STATE.VALVE:
                    {
                        m_valve_anim.Draw(SB);
                    }
                    break;
                //-------------------
                case ANIM_STATE.FADE_OUT:
                    {
                        // The valve's held last frame is drawn first, and the fade is layered on
                        // top of it.
                        m_valve_anim.Draw(SB);
                        m_fade_out_anim.Draw(SB);
                    }
                    break;
                //-------------------
                case ANIM_STATE.WAIT:
                    {
                        // Uses its own Begin/End pair to cover Game.VIEW_RECT with the fade
                        // texture.
                        SB.Begin(SpriteBlendMode.AlphaBlend);
                        SB.Draw(m_game.m_hud.m_fade, Game.VIEW_RECT, Color.White);
                        SB.End();
                    }
                    break;
                //-------------------
            }
        }
    }
}
