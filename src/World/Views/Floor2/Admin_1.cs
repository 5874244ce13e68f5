/*
 * Shows an office desk view with two pickable items, a pen and an access card, drawn as view
 * items, plus a zoom trigger that leads to the desk close-up Admin_1_1. Setup removes any item
 * already in the inventory, and the pickup events do the same at run time. Once both items are
 * held, the zoom trigger is disabled. Both pickup handlers reload the single background
 * afterwards.
 */
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor2
{
    class Admin_1 : View
    {
        public Admin_1( Game game, World.Area room )
            : base( game, room )
        {
            m_name = "Admin_1";

            // Load view backgrounds
            m_scenes.Add( m_room.m_CL.LoadTexture( m_room.m_content_path + "Admin/adminroom_empty" ) );

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene] );
        }

        // Free up memory in a controlled way
        public override void Clear()
        {
            base.Clear();
        }

        public override void Setup()
        {
            m_down_trigger = new ViewTrigger( m_game, this, m_room.GetView( "Admin_2" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            m_down_trigger.m_render_to_scene = true;

            // Add view item trigger for pen
            ViewItem vi = new ViewItem( "Pen01", m_game, m_room.m_CL, m_room.m_content_path + "Admin/adminroom_items", new Rectangle( 304, 364, 38, 20 ) );
            m_items.Add( vi );
            vi = new ViewItem( "AccessCard03", m_game, m_room.m_CL, m_room.m_content_path + "Admin/adminroom_items", new Rectangle( 348, 356, 60, 18 ) );
            m_items.Add( vi );

            // Add cursor trigger to pick up stuff from the desk
            ViewTrigger vt = new ViewTrigger( m_game, this, m_room.GetView( "Admin_1_1" ), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT );
            vt.m_render_to_scene = true;
            // This is the only trigger added here, so it is the m_triggers[0] that the item
            // handlers disable.
            CursorTrigger t = new CursorTrigger( m_game, new Rectangle( 300, 340, 110, 50 ), vt, Trigger.TRIGGER_TYPE.ZOOM );
            m_triggers.Add( t );

            // Replays earlier pickups, since Setup adds both items back each time.
            if ( m_game.m_inventory.FindItem( "Pen01" ) ) {
                HandlePen01();
            }
            if ( m_game.m_inventory.FindItem( "AccessCard03" ) ) {
                HandleAccessCard03();
            }
        }

        // Handle/Reset stuff
        private void HandlePen01()
        {
            // The zoom trigger is disabled only when the other item is also held. For example, if
            // the pen is taken while the card is still on the desk, the trigger stays enabled so
            // the card can still be reached.
            RemoveItem( "Pen01" );
            if ( m_game.m_inventory.FindItem( "AccessCard03" ) ) {
                m_triggers[0].m_enabled = false;
            }
        }

        private void HandleAccessCard03()
        {
            RemoveItem( "AccessCard03" );
            if ( m_game.m_inventory.FindItem( "Pen01" ) ) {
                m_triggers[0].m_enabled = false;
            }
        }

        public override bool HandleUseEvent( string s_event )
        {
            return base.HandleUseEvent( s_event );
        }
        public override void HandleEvent( string s_event )
        {
            switch ( s_event ) {
                case "PickupPen01":
                    HandlePen01();
                    // Scene 0 is reloaded from the same texture path it was built from.
                    m_scenes[0] = m_room.m_CL.LoadTexture( m_room.m_content_path + "Admin/adminroom_empty" );
                    break;
                case "PickupAccessCard03":
                    HandleAccessCard03();
                    m_scenes[0] = m_room.m_CL.LoadTexture( m_room.m_content_path + "Admin/adminroom_empty" );
                    break;
                default: break;
            }
            base.HandleEvent( s_event );
        }
    }
}
