/*
 * Shows a still close-up with one background, no navigator and a HUD back button that returns to
 * Room1_1_1. It adds no other triggers, and its Clear, HandleUseEvent and HandleEvent only pass
 * through to the base view.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor3
{
    class Room1_1_1_1 : View
    {
        public Room1_1_1_1( Game game, World.Area room )
            : base( game, room )
        {
            m_name = "Room1_1_1_1";

            // Load view backgrounds
            m_scenes.Add( m_room.m_CL.LoadTexture( m_room.m_content_path + "Room1/anne_frame_zoom" ) );

            m_fade_animation = new AlphaAnimation( game, 25, false, m_scenes[m_current_scene] );

            // With the navigator off, the back trigger set in Setup is the only way out of this
            // view.
            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;
        }

        // Free up memory in a controlled way
        public override void Clear()
        {
            base.Clear();
        }

        public override void Setup()
        {
            m_back_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Room1_1_1" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
        }

        public override bool HandleUseEvent( string s_event )
        {
            return base.HandleUseEvent( s_event );
        }
        public override void HandleEvent( string s_event )
        {
            base.HandleEvent( s_event );
        }
    }
}
