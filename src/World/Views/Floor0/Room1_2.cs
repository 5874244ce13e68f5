/*
 * Shows Room1 on Floor0 from one fixed angle. The constructor loads the vinkel12 texture as the
 * only scene and wraps it in the fade animation. Setup runs after all views of the area exist and
 * links this view to its neighbours by name.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SGSCore;
using Game.World.Areas;

namespace Game.World.Views.Floor0
{
    class Room1_2 : View
    {
        // CONSTRUCTOR
        public Room1_2(Game game, Area room) : base(game, room)
        {
            m_name = "Room1_2";

            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/vinkel12"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
        }

        // METHODS
        public override void Clear()
        {
            base.Clear();
        }
        public override void Reset()
        {
            base.Reset();
        }
        public override void Setup()
        {
            // TRIGGERS
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // Using the door area, a 150 by 330 rectangle at 560,170, fades to black into
            // Entrance_2 with the game's door-opening sound. The down trigger instead fades back
            // to Room1_1.
            ViewTrigger t_view = new ViewTrigger(m_game, this, m_room.GetView("Entrance_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            t_view.m_sound = m_game.m_door_open;
            CursorTrigger t_cursor = new CursorTrigger(m_game, new Rectangle(560, 170, 150, 330), t_view, Trigger.TRIGGER_TYPE.USE);
            m_triggers.Add(t_cursor);
        }

        // EVENT INPUT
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
