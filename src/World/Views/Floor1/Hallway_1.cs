/*
 * The lobby hallway view. It has two backgrounds (elevator closed, elevator open), triggers to the
 * reception door, the elevator close-up and two readable signs, and a scripted footprints effect.
 * Setup re-applies the saved power and elevator flags. HandleEvent also reacts to button events
 * raised by other views. While Floor1.ShowFootsteps is 1, Reset starts a sequence in which Update
 * fades footprint slices in one at a time and out more slowly, then re-enables player control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game.World.Views.Floor1
{
	class Hallway_1 : View
	{
		/// <summary>
		/// Scene variables
		/// </summary>
		Texture2D	m_elevator_button;
		/// <summary>
		/// Set only by HandlePowerOn. It decides whether the lit elevator button is drawn and
		/// whether the elevator button event opens the elevator.
		/// </summary>
		bool		m_power_on;

        // fade in footsteps
        Texture2D   m_footsteps_texture;
        /// <summary>
        /// True while the footprints sequence runs. Reset sets it, and Update clears it once every
        /// footprint has faded out.
        /// </summary>
        bool        m_play_footsteps;
        /// <summary>
        /// Index of the footprint currently fading in. It reaches m_footsteps.Count once all of
        /// them have appeared.
        /// </summary>
        int         m_footstep_index;
        /// <summary>
        /// Fade-in rate in alpha units per second. At 400 a footprint reaches 255 in about 0.64 s.
        /// The rate is re-rolled with GetRandom( 400, 800 ) after each footprint.
        /// </summary>
        float       m_fade_speed = 400.0f;
        /// <summary>
        /// One footprint holds its source slice of the footsteps texture, its alpha on a 0–255
        /// scale, and whether it has finished fading in and is now fading out.
        /// </summary>
        private class Footstep
        {
            public Rectangle   m_rect;
            public float        m_alpha;
            public bool         m_fade_out;

            public Footstep( Rectangle r, float alpha )
            {
                m_rect = r;
                m_alpha = alpha;
                m_fade_out = false;
            }
        }
        List<Footstep> m_footsteps = new List<Footstep>();

		public Hallway_1( Game game, Area room ) : base( game, room )
		{
			m_name								= "Hallway_1";

			// Load our scenes, always add from left to right!

			//	Scene 0
			m_scenes.Add( m_room.m_CL.LoadTexture( m_room.m_content_path + "/Hallway/reception_bg" ) );

			//	Scene 1
			m_scenes.Add( m_room.m_CL.LoadTexture( m_room.m_content_path + "/Hallway/reception_bg_elevator_open" ) );

			// Load additional textures
			m_elevator_button		= m_room.m_CL.LoadTexture( m_room.m_content_path + "/Hallway/reception_bg_lysande_lampa_577_160" );
            m_footsteps_texture = m_room.m_CL.LoadTexture(m_room.m_content_path + "/Hallway/doll_footsteps");

			// make our animations

            m_fade_animation = new AlphaAnimation( game, 25, false, m_scenes[m_current_scene] );
            // create footprints
            Footstep FS = new Footstep( new Rectangle( 422, 0, m_footsteps_texture.Width - 422, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
            FS = new Footstep( new Rectangle( 391, 0, 31, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
            FS = new Footstep( new Rectangle( 356, 0, 35, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
            FS = new Footstep( new Rectangle( 317, 0, 39, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
            FS = new Footstep( new Rectangle( 271, 0, 46, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
            FS = new Footstep( new Rectangle( 236, 0, 35, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
            FS = new Footstep( new Rectangle( 193, 0, 43, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
            FS = new Footstep( new Rectangle( 147, 0, 46, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
            FS = new Footstep( new Rectangle( 105, 0, 42, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
            FS = new Footstep( new Rectangle( 73, 0, 32, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
            FS = new Footstep( new Rectangle( 45, 0, 28, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
            FS = new Footstep( new Rectangle( 21, 0, 24, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
            FS = new Footstep( new Rectangle( 0, 0, 21, m_footsteps_texture.Height ), 0.0f );
            m_footsteps.Add( FS );
        }

		public override void Clear()
		{
			m_elevator_button		= null;
            m_footsteps_texture = null;
            m_footsteps.Clear();
            m_footsteps = null;

			base.Clear();
		}

		public override void Setup()
		{
            // set down trigger
            m_down_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Hallway_2" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            m_down_trigger.m_render_to_scene = true;

			// add triggers

			//	door trigger
            ViewTrigger VTrigger = new ViewTrigger( m_game, this, m_room.GetView( "Reception_1" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK );
            // The door leads to Reception_1 with a fade to black and plays the game's door-open
            // sound.
            VTrigger.m_sound = m_game.m_door_open;

            // The clickable area comes from a collision image in the content rather than a
            // rectangle. The door uses USE while the elevator below uses ZOOM.
            CursorTrigger CTrigger = new CursorTrigger( m_game, m_room.m_CL, m_room.m_content_path + "/Hallway/collision_door_reception", VTrigger, Trigger.TRIGGER_TYPE.USE );
			m_triggers.Add( CTrigger );

			//	elevator trigger
			VTrigger									= new ViewTrigger( m_game, this, m_room.GetView( "Hallway_1_Elevator_1" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            VTrigger.m_render_to_scene = true;
			CTrigger									= new CursorTrigger( m_game, m_room.m_CL, m_room.m_content_path + "/Hallway/collision_elevator_reception", VTrigger, Trigger.TRIGGER_TYPE.ZOOM );
			m_triggers.Add( CTrigger );

			// Cursor triggers
			CTrigger									= new CursorTrigger( m_game, new Rectangle( 568, 94, 274, 76 ), "Hallway_1.onSign1", Trigger.TRIGGER_TYPE.ZOOM );
            // These rectangle triggers carry event names instead of target views. HandleEvent
            // matches those names to show the sign texts.
            CTrigger.m_activate_own = true;
            m_triggers.Add( CTrigger );

			CTrigger									= new CursorTrigger( m_game, new Rectangle( 228, 54, 104, 80 ), "Hallway_1.onSign2", Trigger.TRIGGER_TYPE.ZOOM );
            CTrigger.m_activate_own = true;
			m_triggers.Add( CTrigger );

            // The saved flags are re-applied on each Setup, so the hallway shows power and the
            // open elevator if they were reached earlier.
            if ( m_game.m_game_data.GetState( "Floor1.PowerOn" ) == "1" )
            {
                HandlePowerOn();
            }
            if ( m_game.m_game_data.GetState( "Floor1.ElevatorOpen" ) == "1" )
            {
                HandleElevatorOpen();
            }
		}

		public override void Reset()
		{
			base.Reset();

			m_game.m_update_cursor = true;

            // Entering the hallway while the flag is 1 starts the footprints. The flag itself
            // stays set until Update finishes the sequence.
            if ( m_game.m_game_data.GetState( "Floor1.ShowFootsteps" ) == "1" )
            {
                m_play_footsteps = true;
            }
		}

		private void HandlePowerOn()
		{
			m_power_on		= true;
		}

		private void HandleElevatorOpen()
		{
            // show open elevator scene
            ChangeScene( 1 );
		}

		public override bool HandleUseEvent( string s_event )
		{
			return base.HandleUseEvent( s_event );
		}

		public override void HandleEvent( string s_event )
		{
			// handle clicks on buttons
			switch ( s_event )
			{
				// Events from other views arrive here as well. The reception power button turns
				// the power on, and the close-up elevator button opens the elevator only if the
				// power is already on.
				case "Reception_2.onButton":
					HandlePowerOn();
					break;

				case "Hallway_1_Elevator_1_1.onButton":
					if ( m_power_on )
					{
						HandleElevatorOpen();
					}
					break;

				case "Hallway_1.onSign1":
					m_game.m_hud.ShowText( "Middlepad Office Park" );
					break;

				case "Hallway_1.onSign2":
					m_game.m_hud.ShowText( "\"Reception\". The letters \"e\" and \"t\" are missing." );
					break;
			}

			// The base handler runs after this view's own cases for every event, including events
			// that matched none of them.
			base.HandleEvent( s_event );
		}

		public override void Update( TimeSpan elapsed )
		{
			base.Update( elapsed );

            if ( m_play_footsteps )
            {
                if ( m_footstep_index < m_footsteps.Count )
                {
                    // Only the current footprint fades in. At a rate of 400 and a 0.016 s frame,
                    // its alpha rises by 6.4 per update.
                    m_footsteps[ m_footstep_index ].m_alpha += ( float )elapsed.TotalSeconds * m_fade_speed;
                    if ( m_footsteps[ m_footstep_index ].m_alpha >= 255.0f )
                    {
                        // Alpha is clamped to 255 so the byte cast in DrawFootstep stays in range.
                        // The footprint then switches to fading out, and the next one starts.
                        m_footsteps[ m_footstep_index ].m_alpha = 255.0f;
                        m_footsteps[ m_footstep_index ].m_fade_out = true;
                        m_footstep_index++;

                        // let random generator decided how fast the next footstep will be drawn
                        m_fade_speed = m_game.GetRandom( 400, 800 );
                    }
                }

                // fin stays true only if no footprint that has started fading out still has alpha
                // above zero.
                bool    fin = true;
                for ( int i = 0; i < m_footsteps.Count; i++ )
                {
                    // Fade-out uses the latest re-rolled rate at one fifth. At 500, a footprint
                    // loses 100 alpha per second and takes about 2.55 s to vanish.
                    if ( m_footsteps[ i ] != null && m_footsteps[ i ].m_fade_out )
                    {
                        // decrease slower than increase
                        m_footsteps[ i ].m_alpha -= ( float )elapsed.TotalSeconds * m_fade_speed * 0.2f;
                        if ( m_footsteps[ i ].m_alpha <= 0.0f )
                        {
                            // Clamping at 0 keeps the byte cast in DrawFootstep from going
                            // negative.
                            m_footsteps[ i ].m_alpha = 0.0f;
                        }
                        else
                        {
                            fin = false;
                        }
                    }
                }
                if ( m_footstep_index >= m_footsteps.Count )
                {
                    // increase counter till all footsteps have been drawn,
                    // but wait for last fade out
                    if ( fin )
                    {
                        // This undoes what Floor1.Init disabled. Setting the flag back to 0 stops
                        // the sequence from replaying on the next Reset.
                        m_play_footsteps = false;
                        m_game.m_show_cursor = true;
                        m_game.m_input_enabled = true;
                        m_game.m_inventory_enabled = true;
                        m_game.m_game_data.SetState( "Floor1.ShowFootsteps", "0" );
                        m_game.m_hud.FadeIn();
                    }
                }
            }
		}

        private void DrawFootstep( SpriteBatch SB, int index )
        {
            SB.Begin( SpriteBlendMode.AlphaBlend );
            // The texture is drawn at double size, centred horizontally and placed 150 pixels
            // below the vertical centre. Each slice lands at its own X doubled, so slice X 422
            // starts 844 pixels right of the centred texture's left edge. The footprint's alpha
            // goes into the tint's alpha channel.
            SB.Draw( m_footsteps_texture, new Rectangle( ( Game.VIEW_RECT.Width - m_footsteps_texture.Width * 2 ) / 2 + ( m_footsteps[ index ].m_rect.X * 2 ), ( Game.VIEW_RECT.Height - m_footsteps_texture.Height * 2 ) / 2 + 150, m_footsteps[ index ].m_rect.Width * 2, m_footsteps_texture.Height * 2 ), m_footsteps[ index ].m_rect, new Color( 255, 255, 255, ( byte )m_footsteps[ index ].m_alpha ) );
			SB.End();
        }

		public override void Draw( SpriteBatch SB )
		{
			base.Draw( SB );

			if ( m_power_on )
			{
				SB.Begin( SpriteBlendMode.AlphaBlend );
				// The lit button is drawn at double scale at a fixed spot over the background, and
				// only while the power is on.
				SB.Draw( m_elevator_button, new Rectangle( 1154, 320, m_elevator_button.Width * 2, m_elevator_button.Height * 2 ), Color.White );
				SB.End();
			}

            if ( m_play_footsteps )
            {
                // Every footprint is drawn each frame. Those not yet reached still have alpha 0
                // and so draw fully transparent.
                for ( int i = 0; i < m_footsteps.Count; i++ )
                {
                    DrawFootstep( SB, i );
                }
            }
		}

	}
}
