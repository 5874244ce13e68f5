/*
 * Zoomed phone view. Normally the player can dial from here, but while
 * Floor3.MW_Office_1_2.PhoneRinging is "1" a looped ring sound plays and the player can answer it.
 * The three triggers stay in a fixed order: the dial area at index 0, the ring view trigger at 1
 * and the answer area at 2. The ringing and stop-ringing events switch indexes 0 and 2 on and off.
 * Setup only switches the triggers, while the event that Reset raises again also starts the sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Game.World.Views.Floor3
{
    class MW_Office_1_1_2 : View
    {
        //sound
        SoundEffect m_ring_sound;
        SoundEffectInstance m_ring_inst;

        public MW_Office_1_1_2(Game game, Area room)
            : base(game, room)
        {
            m_name = "MW_Office_1_1_2";

            //#scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_phone_zoom"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            //disable navigator
            m_enable_navigator = false;

            //set hud state
            m_hud_state = HUD.HUD_STATE.BACK;

            //sound
            m_ring_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "MW_Office/Sound/phone_ringing");
            m_ring_inst = m_ring_sound.CreateInstance();
            // The volume is the sound setting scaled by 0.1 and then 0.7, so a setting of 10 gives
            // 0.7. VolumeChanged applies the same formula again.
            m_ring_inst.Volume = m_game.m_game_settings.m_sound_volume * 0.1f * 0.7f;
            // Looping keeps the ring going until StopRinging stops it.
            m_ring_inst.IsLooped = true;
        }

        public override void Clear()
        {
            m_ring_sound = null;
            
            if (m_ring_inst != null)
            {
                // The instance was created by this view through CreateInstance, so it is disposed
                // here.
                m_ring_inst.Dispose();
                m_ring_inst = null;
            }

            base.Clear();
        }

        public override void Setup()
        {
            //setup triggers
            //back
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            
            //phone
            CursorTrigger dialog_trigger = new CursorTrigger(m_game, new Rectangle(580, 180, 220, 310), "MW_Office_1_1_2.onPhone", Trigger.TRIGGER_TYPE.USE);
            dialog_trigger.m_activate_own = true;
            m_triggers.Add(dialog_trigger);

            //ring phone
            ViewTrigger ring_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1_1_2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            // This trigger has no cursor area. onDial activates it directly at index 1.
            m_triggers.Add(ring_trigger);
        
            //pick call
            ViewTrigger view_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1_1_2_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            CursorTrigger answer_trigger = new CursorTrigger(m_game, new Rectangle(400, 110, 430, 510), view_trigger, Trigger.TRIGGER_TYPE.USE);
            // Starts disabled and is enabled only by HandlePhoneRinging.
            answer_trigger.m_enabled = false;
            m_triggers.Add(answer_trigger);
                       
            //if phone is already ringing
            if (m_game.m_game_data.GetState("Floor3.MW_Office_1_2.PhoneRinging") == "1")
            {
                HandlePhoneRinging();
            }
        }

        public override void Reset()
        {
            base.Reset();
            m_game.m_inventory_enabled = m_game.m_input_enabled = m_game.m_show_cursor = true;
            m_game.m_update_cursor = true;

            if (m_game.m_game_data.GetState("Floor3.MW_Office_1_2.PhoneRinging") == "1")
            {
                m_game.HandleEvent("Floor3.MW_Office_1_2.PhoneRinging");
            }
        }

        private void HandlePhoneRinging()
        {
            //enable answer trigger
            m_triggers[0].m_enabled = false;
            m_triggers[2].m_enabled = true;
        }

        public override bool HandleUseEvent(string s_event)
        {
            

            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "MW_Office_1_1_2.onPhone":
                    // The dial and cancel answers come back as events. Only onDial is handled in
                    // this view.
                    m_game.m_hud.ShowAsk("", "DIAL NUMBER", "CANCEL", "MW_Office_1_1_2.onDial", "MW_Office_1_1_2.onDialCancel");

                    break;
                // The closer view MW_Office_1_1_2_1 is reset by event before the ring trigger at
                // index 1 moves to it.
                case "MW_Office_1_1_2.onDial":
                    //play trigger
                    //closer view
                    m_game.HandleEvent("MW_Office_1_1_2_1.onReset");
                    m_game.ActivateTrigger(m_triggers[1]);
                    break;
                
                case "Floor3.MW_Office_1_2.PhoneRinging":
                    // The Playing check stops the looped sound from restarting when Reset raises
                    // this event again during a ring that is already playing.
                    HandlePhoneRinging();

                    //play sound
                    if(m_ring_inst.State != SoundState.Playing)
                        m_ring_inst.Play();

                    break;
                case "MW_Office_1_1_2.StopRinging":
                    // The flag is cleared, so later resets of this view or the main office view
                    // stop raising the ringing event.
                    m_game.m_game_data.SetState("Floor3.MW_Office_1_2.PhoneRinging", "0");

                    //stop sound
                    m_ring_inst.Stop();

                    //enable phone trigger
                    m_triggers[0].m_enabled = true;
                    m_triggers[2].m_enabled = false;
                    break;
                case "VolumeChanged":
                    //sound
                    m_ring_inst.Volume = m_game.m_game_settings.m_sound_volume * 0.1f * 0.7f;
                    break;
            }

            base.HandleEvent(s_event);
        }
    }
}
