/*
 * Builds the lobby area. Load registers two frame animations with the area's content loader,
 * constructs the hallway and reception views, then calls SetupViews. After that it loads the
 * sounds and sets the Music state to 1. Game-state flags drive one-shot effects. A pending
 * elevator chime plays during Load, and Init starts the footsteps sequence with the cursor, input,
 * inventory and HUD hidden until Hallway_1 hands control back.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using SGSCore;
using Game;
using Game.World.Views.Floor1;

namespace Game.World.Areas
{
    // Lobby
    public class Floor1 : Area
    {
        // sounds
        SoundEffect     m_elevator_ring;
        SoundEffect     m_elevator_doors;

        /// <summary>
        /// This footstep sound is loaded from the Floor3 hallway content. Init plays it when the
        /// footsteps sequence is due.
        /// </summary>
        SoundEffect     m_show_fs_sound;

        public Floor1()
        {
            m_content_path                  = "World/Floor1";
            m_name                          = "Floor1";

        }
        public override void Load( Game game )
        {
            base.Load( game );

            // add animations

            TextureAnimation A      = new TextureAnimation( game, m_CL, m_content_path + "/Hallway/Animations/Elevator_open/", 5, false );
            // The elevator-door animation is five frames played at 20 fps with frame smoothing.
            // The piano animation below keeps the default rate.
            A.SetFPS( 20 );
            A.m_frame_smoothing     = true;
            A.UseCombinedFrames( 4, 4, 70 );
            m_CL.AddContent( A );

            A                       = new TextureAnimation( game, m_CL, m_content_path + "/Reception/Animations/Piano/", 13, false );
            A.UseCombinedFrames( 4, 4, 200 );
            m_CL.AddContent( A );

            // add views, this also adds them to our scene manager

            new Hallway_1( m_game, this );
            new Hallway_1_Elevator_1( m_game, this );

            new Hallway_1_Elevator_1_1( m_game, this );
            new Hallway_1_Elevator_1_2( m_game, this );
            new Hallway_2( m_game, this );

            new Reception_1( m_game, this );
            new Reception_1_Piano( m_game, this );
            new Reception_1_Piano_2( m_game, this );

            new Reception_2( m_game, this );

            new Reception_3( m_game, this );
            new Reception_3_1( m_game, this );
            new Reception_4( m_game, this );

            // Every view is constructed before SetupViews so that name lookups between views, such
            // as Hallway_1's GetView calls for Hallway_2 and Reception_1, can find their targets.
            SetupViews();

            // load sounds
            m_elevator_ring = m_CL.LoadSound( "World/Floor1/Hallway/Sound/elevator_ring" );
            m_elevator_doors = m_CL.LoadSound( "World/Floor1/Hallway/Sound/elevator_doors" );

            // The flag is reset to 0 before the sounds play, so the chime and door sounds run for
            // one Load only and not again when the area is loaded later.
            if ( m_game.m_game_data.GetState( "PlayElevatorSound" ) == "1" )
            {
                m_game.m_game_data.SetState( "PlayElevatorSound", "0" );
                m_game.PlaySound( m_elevator_ring, 0.5f );
                m_game.PlaySound( m_elevator_doors, 0.7f );
            }

            // load sounds
            m_show_fs_sound = m_CL.LoadSound( "World/Floor3/Hallway/Sound/footstep_sound" );

            m_game.m_game_data.SetState( "Music", "1" );
        }
        public override void Clear()
        {
            // free sounds
            m_elevator_ring = null;
            m_elevator_doors = null;
            m_show_fs_sound = null;

            base.Clear();
        }
        public override void HandleEvent( string s_event )
        {
            base.HandleEvent( s_event );
        }
        public override void Init()
        {
            base.Init();

            // The footsteps flag is left set here. Hallway_1.Reset sees it and starts the
            // animation, and Hallway_1.Update clears it and restores the cursor, input, inventory
            // and HUD once the last footprint has faded.
            if ( m_game.m_game_data.GetState( "Floor1.ShowFootsteps" ) == "1" )
            {
                m_game.m_show_cursor = false;
                m_game.m_input_enabled = false;
                m_game.m_inventory_enabled = false;
                m_game.m_hud.FadeOut();
                m_game.PlaySound( m_show_fs_sound, 0.7f, -1.0f );
            }
        }
        public override void Update( TimeSpan elapsed )
        {
            base.Update( elapsed );
        }
    }
}
