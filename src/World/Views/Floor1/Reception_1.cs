/*
 * Shows the reception backroom facing the piano, with two backgrounds: the closed piano and the
 * open piano. Setup wires three navigation triggers to the other reception views and places two
 * cursor triggers over the same piano area, with only one enabled at a time. Before the piano is
 * completed, clicking it raises "Reception_1.onPiano", which hides the cursor, resets the piano
 * close-up and then moves to it. Completion comes either from saved state when Setup runs or from
 * an event, and it switches the background and swaps which piano trigger is live.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor1
{
    class Reception_1 : View
    {
        public Reception_1( Game game, World.Area room )
            : base( game, room )
        {
            m_name = "Reception_1";

            // Load view backgrounds
            m_scenes.Add( m_room.m_CL.LoadTexture( m_room.m_content_path + "/Reception/backroom_view1" ) );
            // Scene index 1 is the open-piano background that HandlePianoCompleted switches to.
            m_scenes.Add( m_room.m_CL.LoadTexture( m_room.m_content_path + "/Reception/backroom_view1_pianoopen" ) );
            m_fade_animation = new AlphaAnimation( game, 25, false, m_scenes[m_current_scene] );
        }

        // Free up memory in a controlled way
        public override void Clear()
        {
            m_piano_trigger = null;
            base.Clear();
        }

        public override void Setup()
        {
            m_left_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Reception_2" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            m_right_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Reception_3" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            m_down_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Reception_4" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );

            // Add view trigger for opening the piano
            m_piano_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Reception_1_Piano" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            // This USE trigger is the first one added here, and HandlePianoCompleted addresses it
            // as m_triggers[0], so adding a trigger before it would break that index.
            CursorTrigger c = new CursorTrigger( m_game, new Rectangle( 740, 330, 180, 140 ), "Reception_1.onPiano", Trigger.TRIGGER_TYPE.USE );
            c.m_activate_own = true;
            m_triggers.Add( c );

            // Add view trigger for opening completed piano
            ViewTrigger vt = new ViewTrigger( m_game, this, m_room.GetView( "Reception_1_Piano_2" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            // The ZOOM trigger is m_triggers[1]. It starts disabled, so before completion only the
            // USE trigger answers clicks on this 180x140 area at (740, 330).
            c = new CursorTrigger( m_game, new Rectangle( 740, 330, 180, 140 ), vt, Trigger.TRIGGER_TYPE.ZOOM );
            c.m_enabled = false;
            m_triggers.Add( c );

            // Restores a completion that was saved earlier, because Setup builds every trigger in
            // its default state.
            if ( m_game.m_game_data.GetState( "Floor1.PianoCompleted" ) == "1" ) {
                HandlePianoCompleted();
            }
        }

        public override void Reset()
        {
            base.Reset();
            m_game.m_update_cursor = true;
        }

        // Handle/Reset stuff
        private void HandlePianoCompleted()
        {
            // Switches from the closed-piano background to the open-piano one, then swaps which of
            // the two overlapping triggers is enabled.
            ChangeScene( 1 );
            m_triggers[0].m_enabled = false;
            m_triggers[1].m_enabled = true;
        }

        public override bool HandleUseEvent( string s_event )
        {
            return base.HandleUseEvent( s_event );
        }
        public override void HandleEvent( string s_event )
        {
            switch ( s_event ) {
                case "Reception_1.onPiano":
                    m_game.m_show_cursor = false;
                    // The piano close-up is reset before the trigger moves to it, so it opens in
                    // its starting state each time.
                    m_game.HandleEvent( "Reception_1_Piano.Reset" );
                    m_game.ActivateTrigger( m_piano_trigger );
                    break;
                case "Floo1.onPianoCompleted":
                    HandlePianoCompleted();
                    break;
                default: break;
            }
            // The base handler runs for every event, including the two handled above.
            base.HandleEvent( s_event );
        }

        ViewTrigger m_piano_trigger;
    }
}
