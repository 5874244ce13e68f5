/*
 * Room view that links down to Room2_3 and left to Room2_1 with fades. It also adds a zoom hotspot
 * over the chandelier area that leads to the close-up view Room2_2_1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Game.World.Views.Floor2;
using Game.World.Views.Floor1;
using SGSCore;
namespace Game.World.Views.Floor3
{
    class Room2_2 : View
    {
        
        #region Constructor

        public Room2_2(Game game, Area room) : base(game,room)
        {
            m_name = "Room2_2";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room2/room2_vinkel2"));
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
        }
        
        #endregion

        public override void Clear()
        {
            base.Clear();
        }
        public override void Setup()
        {
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_left_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            
               //CursorTrigger zoom
                ViewTrigger chandelier = new ViewTrigger(m_game, this, m_room.GetView("Room2_2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
                // The hotspot spans x 500 to 820 and y 110 to 470. It is the only trigger added to
                // m_triggers here; the two direction triggers are only assigned to their fields.
                CursorTrigger zoom = new CursorTrigger(m_game, new Rectangle(500, 110, 320, 360), chandelier, Trigger.TRIGGER_TYPE.ZOOM);
                m_triggers.Add(zoom);

          
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            base.HandleEvent(s_event);
        }
    }
}
