/*
 * Defines the wound-up music box item and its examine sequence. Using it while it is examined
 * moves a state machine from IDLE to CRANK, fading out the game music and looping a crank sound.
 * When the crank animation stops, Update advances to OPEN and plays an open sound. When the
 * opening animation stops, Update advances to ROTATE: it plays the rotation animation with the
 * melody looping, sets Floor1.PianoReady to "1" and fires Reception_1_Piano.onReady. Closing the
 * examine view stops both loops, and the game menu pauses and resumes them; Reset returns to IDLE.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Inventory.Items
{
   /* -----------------------------------------------------------------
	 *	!Box02 class - extends Item class
	 * -----------------------------------------------------------------
	 */
    public class Box02 : Item
    {
        public const string ID = "Box02";

        /// <summary>
        /// ROTATE is the last state; nothing leaves it except Reset.
        /// </summary>
        private enum ANIM_STATE { IDLE, CRANK, OPEN, ROTATE }
        private ANIM_STATE m_anim_state;

        private SoundEffect m_melody;
        private SoundEffectInstance m_melody_instance;

        private SoundEffect m_open_sound;

        private SoundEffect m_crank_sound;
        private SoundEffectInstance m_crank_inst;

        public Box02(Game game, ContentManager CM) : base(game)
        {
            m_icon_large = CM.Load<Texture2D>("Inventory/Items/Box02/speldosa_vev");
            m_icon_medium = CM.Load<Texture2D>("Inventory/Items/Box02/speldosa_vev_medium");
            LoadExamineModel(CM, "Inventory/Items/Box02/Model/");

            m_melody = m_game.m_CL.LoadSound("Sound/speldosa_melody");
            m_melody_instance = m_melody.CreateInstance();
            m_melody_instance.IsLooped = true;
            // The volume setting is scaled by 0.1 and then 0.4, so a setting of 10 gives 0.4; the
            // crank below uses 0.7, giving 0.7 at the same setting.
            m_melody_instance.Volume = m_game.m_game_settings.m_sound_volume * 0.1f * 0.4f;

            m_open_sound = m_game.m_CL.LoadSound("Sound/open_box");

            m_crank_sound = m_game.m_CL.LoadSound("World/Floor3/OW_Office/Sound/lock_open");
            m_crank_inst = m_crank_sound.CreateInstance();
            m_crank_inst.IsLooped = true;
            m_crank_inst.Pitch = 1.0f;
            m_crank_inst.Volume = m_game.m_game_settings.m_sound_volume * 0.1f * 0.7f;

            m_name = "Wooden Box";
            m_desc = "";
            m_id = ID;
        }

        public override void Clear()
        {
            m_melody = null;
            if (m_melody_instance != null)
            {
                m_melody_instance.Dispose();
                m_melody_instance = null;
            }
            if (m_crank_inst != null)
            {
                m_crank_inst.Dispose();
                m_crank_inst = null;
            }
            m_open_sound = null;

            base.Clear();
        }

        public override void Reset()
        {
            base.Reset();
            m_anim_state = ANIM_STATE.IDLE;
            // Starting and then stopping the first animation leaves the player STOPPED while in
            // IDLE; Update has no IDLE case, so nothing advances until onExamineUse.
            m_model.PlayAnimation("speldosa_animation1");
            m_model.StopAnimation();
            // The use prompt is emptied once the sequence starts, so it is only offered in IDLE.
            m_examine_use_text = "USE";
        }

        public override void onExamineUse()
        {
            base.onExamineUse();
            // Only IDLE starts the sequence, so later uses do nothing.
            if (m_anim_state == ANIM_STATE.IDLE)
            {
                m_anim_state = ANIM_STATE.CRANK;
                m_model.PlayAnimation("speldosa_animation1");
                m_game.FadeOutMusic();
                m_examine_use_text = "";
                m_crank_inst.Play();
            }
        }

        public override void onCloseExamine()
        {
            base.onCloseExamine();

            if (m_melody_instance != null)
                m_melody_instance.Stop();
            if (m_crank_inst != null)
                m_crank_inst.Stop();

            // Music was faded out only when leaving IDLE, so it is faded back in only then. The
            // state is not reset here, so reopening the examine view after use does not replay the
            // sequence.
            if (m_anim_state != ANIM_STATE.IDLE)
                m_game.FadeInMusic();
        }

        public override void onExamineGameMenu()
        {
            if (m_melody_instance != null)
            {
                if (m_melody_instance.State == SoundState.Playing)
                    m_melody_instance.Pause();
            }
            if (m_crank_inst != null)
            {
                if (m_crank_inst.State == SoundState.Playing)
                    m_crank_inst.Pause();
            }
        }

        public override void onExamineGameMenuClosed()
        {
            if (m_melody_instance != null)
            {
                // Volumes are recomputed from the current setting before resuming, with the same
                // scales the constructor uses.
                m_melody_instance.Volume = m_game.m_game_settings.m_sound_volume * 0.1f * 0.4f;
                if (m_melody_instance.State == SoundState.Paused)
                    m_melody_instance.Resume();
            }
            if (m_crank_inst != null)
            {
                m_crank_inst.Volume = m_game.m_game_settings.m_sound_volume * 0.1f * 0.7f;
                if (m_crank_inst.State == SoundState.Paused)
                    m_crank_inst.Resume();
            }
        }

        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);

            // ROTATE is excluded so the last state is never re-run; each earlier state advances
            // once, when its animation reports STOPPED.
            if (m_anim_state != ANIM_STATE.ROTATE && m_model.m_animation_player.m_state == AnimationPlayer.ANIMATION_STATE.STOPPED)
            {
                switch (m_anim_state)
                {
                    case ANIM_STATE.CRANK:
                        m_anim_state = ANIM_STATE.OPEN;
                        m_model.PlayAnimation("speldosa_animation2");
                        // The crank loop ends as the opening animation begins.
                        m_crank_inst.Stop();
                        m_game.PlaySound(m_open_sound, 1.0f, 0.5f);
                        break;
                    case ANIM_STATE.OPEN:
                        m_anim_state = ANIM_STATE.ROTATE;
                        m_model.PlayAnimation("speldosa_animation3", true);
                        m_melody_instance.Play();
                        // Runs once, on entering ROTATE; the stored flag and the event let the
                        // piano view react.
                        m_game.m_game_data.SetState("Floor1.PianoReady", "1");
                        m_game.HandleEvent("Reception_1_Piano.onReady");
                        break;
                }
            }

        }
    }
}
