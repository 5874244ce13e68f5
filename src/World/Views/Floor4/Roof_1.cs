/*
 * Shows a roof view with three backgrounds: the access card present, the card gone, and bricks.
 * Setup adds a down trigger to Roof_2 and a zoom trigger over the lower area that leads to
 * Roof_1_1. It then picks the background from the inventory and saved state. Picking up the card
 * at run time switches to the card-gone background.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor4
{
    class Roof_1 : View
    {
        public Roof_1( Game game, World.Area room )
            : base( game, room )
        {
            m_name = "Roof_1";

            // Load view backgrounds
            m_scenes.Add( m_room.m_CL.LoadTexture( m_room.m_content_path + "Roof/vinkel1_card" ) );
            // Scene indices are 0 for the card present, 1 for the card gone, and 2 for the bricks.
            m_scenes.Add( m_room.m_CL.LoadTexture( m_room.m_content_path + "Roof/vinkel1_nocard" ) );            
            m_scenes.Add( m_room.m_CL.LoadTexture( m_room.m_content_path + "Roof/vinkel1_bricks" ) );

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene] );
        }

        // Free up memory in a controlled way
        public override void Clear()
        {
            base.Clear();
        }

        public override void Setup()
        {
            m_down_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Roof_2" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );

            // Add cursor trigger for access card
            ViewTrigger vt = new ViewTrigger( m_game, this, m_room.GetView( "Roof_1_1" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            // The zoom area spans x 360–920 and y 380–480. It stays enabled whichever background
            // is showing.
            CursorTrigger t = new CursorTrigger( m_game, new Rectangle( 360, 380, 560, 100 ), vt, Trigger.TRIGGER_TYPE.ZOOM );
            m_triggers.Add( t );

            if ( m_game.m_inventory.FindItem( "AccessCard01" ) ) {
                HandleAccessCard01();
            }
            // Any stored value other than the empty string selects scene 2. Because this check
            // runs after the card check, scene 2 wins when both apply.
            if ( m_game.m_game_data.GetState( "Floor4.Roof.Crank01" ) != "" ) {
                HandleCrank01();
            }
        }

        public override void Reset()
        {
            base.Reset();
        }

        // Handle/Reset stuff
        private void HandleAccessCard01()
        {
            ChangeScene( 1 );
        }
        private void HandleCrank01()
        {
            ChangeScene( 2 );
        }

        public override bool HandleUseEvent( string s_event )
        {
            return base.HandleUseEvent( s_event );
        }
        public override void HandleEvent( string s_event )
        {
            switch ( s_event ) {
                case "PickupAccessCard01":
                    // Only the card pickup is handled here, so the bricks scene appears only
                    // through Setup.
                    HandleAccessCard01();
                    break;

                default: break;
            }
            base.HandleEvent( s_event );
        }
    }
}
