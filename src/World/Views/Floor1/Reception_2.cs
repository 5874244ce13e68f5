/*
 * Holds two views that share the floor's power state. Reception_2 shows a power panel: clicking
 * its button saves "Floor1.PowerOn", swaps to the powered background, and once the scene crossfade
 * ends runs a scripted sequence. That sequence fades to black, shows the elevator button unlit and
 * then lit, and fades back, with input, cursor, inventory and HUD disabled throughout.
 * Hallway_1_Elevator_1_1 is the elevator call-button close-up. It learns of power from the same
 * saved state, or from the same button event name, draws the lit button overlay, and on a press
 * plays the elevator-open animation before moving to Hallway_1.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor1
{
    class Reception_2 : View
    {
        public Reception_2( Game game, World.Area room ) : base( game, room )
        {
            m_name = "Reception_2";

            // Load view backgrounds
            m_scenes.Add( m_room.m_CL.LoadTexture( m_room.m_content_path + "/Reception/backroom_elskap" ) );
            // Scene 1 is the powered panel that HandlePowerOn switches to.
            m_scenes.Add( m_room.m_CL.LoadTexture( m_room.m_content_path + "/Reception/backroom_elskap2" ) );

            // These two textures are used only by the scripted sequence: the unlit panel fills the
            // view, and the lit button is laid over it.
            m_elevator_button_off = m_room.m_CL.LoadTexture( m_room.m_content_path + "/Hallway/elevator_button_zoom" );
            m_elevator_button_on = m_room.m_CL.LoadTexture( m_room.m_content_path + "/Hallway/elevator_button_active_zoom" );

            m_fade_animation = new AlphaAnimation( game, 25, false, m_scenes[m_current_scene] );
            // A single overlay on the game's fade texture is replayed four times by Update, with
            // m_reverse switched between plays to change its direction.
            m_black_anim = new AlphaAnimation( m_game, 25, true, m_game.m_fade_texture );

            m_button_sound = m_room.m_CL.LoadSound( "Sound/phone_button" );
        }

        // Free up memory in a controlled way
        public override void Clear()
        {
            m_button_sound = null;
            m_black_anim = null;
            m_elevator_button_off = null;
            m_elevator_button_on = null;

            base.Clear();
        }

        public override void Setup()
        {
            m_left_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Reception_4" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            m_right_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Reception_1" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            m_down_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Reception_3" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );

            // Add view trigger for putting power on
            CursorTrigger trigger = new CursorTrigger( m_game, new Rectangle( 730, 250, 50, 90 ), "Reception_2.onButton", Trigger.TRIGGER_TYPE.USE_SMALL );
            trigger.m_activate_own = true;
            m_triggers.Add( trigger );

            // Restores a saved power-on state, which leaves the button disabled and the powered
            // background showing.
            if ( m_game.m_game_data.GetState( "Floor1.PowerOn" ) == "1" ) {
                HandlePowerOn();
            }
        }

        private void HandlePowerOn()
        {
            ChangeScene( 1 );
            // Disables the power button, the only trigger added in Setup, so the switch can only
            // be thrown once.
            m_triggers[0].m_enabled = false;
        }

        public override bool HandleUseEvent( string s_event )
        {
            return base.HandleUseEvent( s_event );
        }
        public override void HandleEvent( string s_event )
        {
            switch ( s_event ) {
                case "Reception_2.onButton":
                    // Steps run in order: the scene changes to 1, the state is saved, a fade from
                    // scene 0 starts (its completion starts the sequence in
                    // onFadeFromSceneFinished), the cursor leaves the now-disabled trigger, and
                    // the sound plays.
                    HandlePowerOn();
                    m_game.m_game_data.SetState( "Floor1.PowerOn", "1" );
                    this.FadeFromScene( 0 );
                    m_game.onCursorOut();
                    m_game.PlaySound( m_button_sound, 0.7f );
                    break;
                default: break;
            }
            base.HandleEvent( s_event );
        }

        /// <summary>
        /// Runs once the crossfade from the unpowered panel ends, and hands the screen over to the
        /// scripted sequence at FADE_OUT.
        /// </summary>
        protected override void onFadeFromSceneFinished()
        {
            base.onFadeFromSceneFinished();

            // These flags stay off until the FADE_IN state finishes, so the player cannot act
            // during the sequence.
            m_game.m_input_enabled = false;
            m_game.m_show_cursor = false;
            m_game.m_inventory_enabled = false;

            m_game.m_hud.FadeOut();

            m_play_anim = true;
            m_anim_state = ANIM_STATE.FADE_OUT;

            m_black_anim.Play();
        }

        /// <summary>
        /// While the sequence plays, each state waits for the overlay to stop or for its timer to
        /// run out, then sets up the next state. The order is FADE_OUT, FADE_IN_BUTTON,
        /// ACTIVATE_BUTTON (2 s), SHOW_BUTTON (2 s), FADE_OUT_BUTTON, FADE_IN. base.Update is
        /// skipped for the whole sequence.
        /// </summary>
        public override void Update( TimeSpan elapsed )
        {
            if ( m_play_anim ) {
                switch ( m_anim_state ) {
                    case ANIM_STATE.FADE_OUT:
                        m_black_anim.Update( elapsed );
                        if ( m_black_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED ) {
                            m_anim_state = ANIM_STATE.FADE_IN_BUTTON;
                            // The same overlay is replayed in the other direction to uncover the
                            // unlit button close-up.
                            m_black_anim.m_reverse = false;
                            m_black_anim.Play();
                        }
                        break;

                    case ANIM_STATE.FADE_IN_BUTTON:
                        m_black_anim.Update( elapsed );
                        if ( m_black_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED ) {
                            m_anim_state = ANIM_STATE.ACTIVATE_BUTTON;
                            // Starts the first 2-second hold, counted down in real seconds rather
                            // than frames.
                            m_timer = 2;
                        }
                        break;

                    // The unlit panel is held for the 2 seconds set when its fade-in ended.
                    case ANIM_STATE.ACTIVATE_BUTTON:
                        // For example, with elapsed at 0.5 s per update the timer reads 1.5, 1.0,
                        // 0.5, 0, and the state changes on the fourth update.
                        m_timer -= (float)elapsed.TotalSeconds;
                        if ( m_timer <= 0 ) {
                            m_anim_state = ANIM_STATE.SHOW_BUTTON;
                            // The timer is re-armed for 2 more seconds, during which Draw adds the
                            // lit button.
                            m_timer = 2;
                        }
                        break;

                    case ANIM_STATE.SHOW_BUTTON:
                        m_timer -= (float)elapsed.TotalSeconds;
                        if ( m_timer <= 0 ) {
                            m_anim_state = ANIM_STATE.FADE_OUT_BUTTON;
                            // The overlay now runs back toward black over the lit button.
                            m_black_anim.m_reverse = true;
                            m_black_anim.Play();
                        }
                        break;

                    case ANIM_STATE.FADE_OUT_BUTTON:
                        m_black_anim.Update( elapsed );
                        if ( m_black_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED ) {
                            m_anim_state = ANIM_STATE.FADE_IN;
                            m_black_anim.m_reverse = false;
                            m_black_anim.Play();
                        }
                        break;

                    case ANIM_STATE.FADE_IN:
                        m_black_anim.Update( elapsed );
                        if ( m_black_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED ) {
                            // Only this branch restores input, cursor, inventory and HUD, so they
                            // stay off until the final overlay play reports stopped.
                            m_play_anim = false;
                            m_game.m_input_enabled = true;
                            m_game.m_show_cursor = true;
                            m_game.m_inventory_enabled = true;
                            m_game.m_hud.FadeIn();
                        }
                        break;

                    default: break;
                }
                // Returning here keeps base.Update from running during the sequence.
                return;
            }
            base.Update( elapsed );
        }

        /// <summary>
        /// Draw follows the same states as Update. The fade states show the normal scene under the
        /// overlay, the button states replace it with the full-view unlit panel, and the last two
        /// states add the lit button. The overlay is drawn last in every state.
        /// </summary>
        public override void Draw( SpriteBatch SB )
        {
            if ( m_play_anim ) {
                switch ( m_anim_state ) {
                    case ANIM_STATE.FADE_OUT:
                    case ANIM_STATE.FADE_IN:
                        base.Draw( SB );
                        m_black_anim.Draw( SB );
                        break;

                    case ANIM_STATE.FADE_IN_BUTTON:
                    case ANIM_STATE.ACTIVATE_BUTTON:
                        SB.Begin( SpriteBlendMode.AlphaBlend );
                        SB.Draw( m_elevator_button_off, Game.VIEW_RECT, Color.White );
                        SB.End();
                        m_black_anim.Draw( SB );
                        break;

                    case ANIM_STATE.SHOW_BUTTON:
                    case ANIM_STATE.FADE_OUT_BUTTON:
                        SB.Begin( SpriteBlendMode.AlphaBlend );
                        SB.Draw( m_elevator_button_off, Game.VIEW_RECT, Color.White );
                        // The lit button is drawn at twice its texture size with its top-left
                        // corner at (540, 200); a 40x40 texture, for instance, would cover 80x80.
                        SB.Draw( m_elevator_button_on, new Rectangle( 540, 200, m_elevator_button_on.Width * 2, m_elevator_button_on.Height * 2 ), Color.White );
                        SB.End();
                        m_black_anim.Draw( SB );
                        break;
                    default: break;
                }
                return;
            }
            base.Draw( SB );
        }

        /// <summary>
        /// Values are listed in the order Update steps through them.
        /// </summary>
        private enum ANIM_STATE
        {
            FADE_OUT = 0,
            FADE_IN_BUTTON = 1,
            ACTIVATE_BUTTON = 2,
            SHOW_BUTTON = 3,
            FADE_OUT_BUTTON = 4,
            FADE_IN = 5,
        }

        SoundEffect m_button_sound;
        ANIM_STATE m_anim_state;

        /// <summary>
        /// Gates both Update and Draw. It is set in onFadeFromSceneFinished and cleared when
        /// FADE_IN ends.
        /// </summary>
        bool m_play_anim;
        AlphaAnimation m_black_anim;
        Texture2D m_elevator_button_off;
        Texture2D m_elevator_button_on;

        /// <summary>
        /// Seconds left in the current hold state.
        /// </summary>
        float m_timer;
    }

    /// <summary>
    /// The elevator call-button close-up. It has no navigator and a HUD back button that leads to
    /// Hallway_1_Elevator_1.
    /// </summary>
    class Hallway_1_Elevator_1_1 : View
    {
        public Hallway_1_Elevator_1_1( Game game, World.Area room )
            : base( game, room )
        {
            m_name = "Hallway_1_Elevator_1_1";

            // Load view backgrounds
            m_scenes.Add( m_room.m_CL.LoadTexture( m_room.m_content_path + "/Hallway/elevator_button_zoom" ) );

            // The lit-button overlay, drawn only once power is on.
            m_elevator_button = m_room.m_CL.LoadTexture( m_room.m_content_path + "/Hallway/elevator_button_active_zoom" );
            m_fade_animation = new AlphaAnimation( game, 25, false, m_scenes[m_current_scene] );

            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;

            m_elevator_ring = m_room.m_CL.LoadSound( m_room.m_content_path + "/Hallway/Sound/elevator_ring" );
            m_elevator_doors = m_room.m_CL.LoadSound( m_room.m_content_path + "/Hallway/Sound/elevator_doors" );
        }

        // Free up memory in a controlled way
        public override void Clear()
        {
            m_elevator_ring = null;
            m_elevator_doors = null;
            m_elevator_button = null;
            m_elevator_anim_trigger = null;
            base.Clear();
        }

        public override void Setup()
        {
            m_back_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Hallway_1_Elevator_1" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            m_back_trigger.m_render_to_scene = true;

            // Add cursor trigger for the elevator button
            CursorTrigger trigger = new CursorTrigger( m_game, new Rectangle( 576, 260, 44, 44 ), "Hallway_1_Elevator_1_1.onButton", Trigger.TRIGGER_TYPE.USE_SMALL );
            trigger.m_activate_own = true;
            m_triggers.Add( trigger );

            // Kept in a field so the "onElevatorOpenFinished" case can activate it once the door
            // animation ends.
            m_elevator_anim_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Hallway_1" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            m_elevator_anim_trigger.m_render_to_scene = true;
            m_triggers.Add( m_elevator_anim_trigger );

            // Power restored from saved state only sets the flag that Draw and the button press
            // check.
            if ( m_game.m_game_data.GetState( "Floor1.PowerOn" ) == "1" ) {
                HandlePowerOn();
            }
        }

        private void HandlePowerOn()
        {
            m_power_on = true;
        }

        public override bool HandleUseEvent( string s_event )
        {
            return base.HandleUseEvent( s_event );
        }
        public override void HandleEvent( string s_event )
        {
            switch ( s_event ) {
                // Matches the same event name as the power panel, so if this view receives it the
                // overlay appears without Setup running again.
                case "Reception_2.onButton":
                    HandlePowerOn();
                    break;
                case "Hallway_1_Elevator_1_1.onButton":
                    // Without power, a press only shows text, and no state changes.
                    if ( !m_power_on ) {
                        m_game.m_hud.ShowText( "Nothing happens. There is no power to the elevator." );
                    }
                    else {
                        // The elevator state and the saved current view are both set before the
                        // animation starts, so the saved view already names Hallway_1 while the
                        // doors open.
                        m_game.m_game_data.SetState( "Floor1.ElevatorOpen", "1" );
                        m_game.m_game_data.m_view = "Hallway_1";
                        // The animation is handed the event name "onElevatorOpenFinished", which
                        // matches the case below that moves on to Hallway_1.
                        m_room.PlayAnimation( (Animation2D)m_room.m_CL.GetContent( m_room.m_content_path + "/Hallway/Animations/Elevator_open/" ), "onElevatorOpenFinished" );
                        m_game.PlaySound( m_elevator_ring, 0.5f );
                        m_game.PlaySound( m_elevator_doors, 0.7f );
                    }
                    break;
                case "onElevatorOpenFinished":
                    m_game.ActivateTrigger( m_elevator_anim_trigger );
                    break;
                default: break;
            }
            base.HandleEvent( s_event );
        }

        public override void Draw( SpriteBatch SB )
        {
            base.Draw( SB );

            // The overlay is drawn after the base scene so the lit button sits on top of it.
            if ( m_power_on ) {
                SB.Begin( SpriteBlendMode.AlphaBlend );
                SB.Draw( m_elevator_button, new Rectangle( 540, 200, m_elevator_button.Width * 2, m_elevator_button.Height * 2 ), Color.White );
                SB.End();
            }
        }

        Texture2D m_elevator_button;

        /// <summary>
        /// Starts false, is set only by HandlePowerOn, and is not reset by Clear.
        /// </summary>
        bool m_power_on;

        ViewTrigger m_elevator_anim_trigger;
        SoundEffect m_elevator_ring;
        SoundEffect m_elevator_doors;
    }
}
