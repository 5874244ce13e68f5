/*
 * Shows a zoomed card reader that unlocks the office only for the third access card. Clicking the
 * reader just shows a hint, and the first two cards are refused with a message. Using card 03
 * stores the office as unlocked, raises an event and fires the unlock trigger back to Room2_1_2
 * with the lock sound.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;


namespace Game.World.Views.Floor3
{
    class Room2_1_2_1 : View
    {
        public Room2_1_2_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "Room2_1_2_1";

            m_scenes.Add(m_room.m_CL.LoadTexture("World/Floor3/Room2/room2_vinkel2_cardreader_zoom"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            m_enable_navigator = false;

            m_hud_state = HUD.HUD_STATE.BACK;

            this.m_lock_sound = m_room.m_CL.LoadSound("Sound/door_lock_opens");
        }

        public override void Clear()
        {
            m_lock_sound = null;
            base.Clear();
        }

        /// <summary>
        /// Played by the unlock trigger. It is loaded in the constructor, so Setup must run after
        /// construction for the trigger to receive it.
        /// </summary>
        SoundEffect m_lock_sound;

        public override void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // Both triggers return to Room2_1_2; the unlock trigger fades to black and plays the
            // lock sound.
            ViewTrigger unlock_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            unlock_trigger.m_sound = m_lock_sound;
            // HandleUseEvent reaches this trigger as m_triggers[0], so it must stay the first
            // entry in the list.
            m_triggers.Add(unlock_trigger);

            CursorTrigger ct = new CursorTrigger(m_game, Game.VIEW_RECT, "Room2_1_2_1.onCardReader01", Trigger.TRIGGER_TYPE.ZOOM);
            ct.m_activate_own = true;
            m_triggers.Add(ct);
        }

        /// <summary>
        /// Returning true marks the item use as handled here; any other item goes to the base view.
        /// </summary>
        public override bool HandleUseEvent(string s_event)
        {
            switch( s_event )
            {
                case "UseAccessCard01":
                case "UseAccessCard02":
                    m_game.m_hud.ShowText("It's not working. I need another access card.");
                    return true;

                case "UseAccessCard03":
                        
                    // Stores the office as unlocked before the trigger and event run, so anything
                    // reacting to them already sees the new state.
                    m_game.m_game_data.SetState( "Floor3.OW_Office.Unlocked", "1" );
                    m_game.ActivateTrigger( m_triggers[0] );

                    m_game.HandleEvent("Floor3.OW_Office.onUnlocked");
                    return true;
           }
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Room2_1_2_1.onCardReader01":

                    m_game.m_hud.ShowText("I need an access card to enter this room.");
                    break;
            }

            base.HandleEvent(s_event);
        }

    }
}
