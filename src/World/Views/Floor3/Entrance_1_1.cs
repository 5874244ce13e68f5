/*
 * Shows a close-up of a card reader with no navigator and a back button to Entrance_1. A click
 * anywhere in the view only shows a hint. Using AccessCard01 saves "Floor3.Unlocked", fades to
 * black back to Entrance_1 with the lock sound, and raises "onFloor3Unlocked". AccessCard02 and
 * AccessCard03 are refused with a message, and any other use falls through to the base view.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor3
{
    class Entrance_1_1 : View
    {
        /// <summary>
        /// Loaded in the constructor and attached to the unlock trigger in Setup, so the
        /// constructor must run first; it is cleared in Clear.
        /// </summary>
        SoundEffect m_lock_sound;

        public Entrance_1_1( Game game, World.Area room )
            : base( game, room )
        {
            m_name = "Entrance_1_1";

            // Load view backgrounds
            m_scenes.Add( m_room.m_CL.LoadTexture( "World/Floor2/Entrance/cardreader_zoom" ) );
            m_fade_animation = new AlphaAnimation( game, 25, false, m_scenes[m_current_scene] );

            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;

            m_lock_sound = m_room.m_CL.LoadSound( "Sound/door_lock_opens" );
        }

        // Free up memory in a controlled way
        public override void Clear()
        {
            m_lock_sound = null;
            base.Clear();
        }

        public override void Reset()
        {
            base.Reset();
            m_game.m_update_cursor = true;
        }

        public override void Setup()
        {
            m_back_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Entrance_1" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );

            // Leads to the same view as the back trigger, but with a fade to black and the lock
            // sound. It is m_triggers[0], which HandleUseEvent activates.
            ViewTrigger vt = new ViewTrigger( m_game, this, m_room.GetView( "Entrance_1" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK );
            vt.m_sound = m_lock_sound;
            m_triggers.Add( vt );

            // Add cursor trigger for card reader
            CursorTrigger ct = new CursorTrigger( m_game, Game.VIEW_RECT, "onCardReader01", Trigger.TRIGGER_TYPE.ZOOM );
            ct.m_activate_own = true;
            m_triggers.Add( ct );
        }

        public override bool HandleUseEvent( string s_event )
        {
            switch ( s_event ) {
                case "UseAccessCard01":
                    // The unlock is saved before the transition starts and before the unlock event
                    // goes out.
                    m_game.m_game_data.SetState( "Floor3.Unlocked", "1" );
                    m_game.ActivateTrigger( m_triggers[0] );
                    m_game.HandleEvent( "onFloor3Unlocked" );
                    // Returning true marks the use as handled, so the base handler is skipped for
                    // known cards.
                    return true;
                case "UseAccessCard02":
                // Both cards share the refusal message and are also reported as handled.
                case "UseAccessCard03":
                    m_game.m_hud.ShowText( "It's not working. I need another access card." );
                    return true;
                default: break;
            }
            return base.HandleUseEvent( s_event );
        }

        public override void HandleEvent( string s_event )
        {
            switch ( s_event ) {
                case "onCardReader01":
                    m_game.m_hud.ShowText( "It's a card reader. I need an access card to enter." );
                    break;
                default: break;
            }
            base.HandleEvent( s_event );
        }
    }
}
