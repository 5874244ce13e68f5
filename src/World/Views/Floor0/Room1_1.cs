/*
 * A room view with two backgrounds, a plain one and one showing water. It links down to Room1_2
 * and, through a zoom area, to Room2_1. Setup wires the triggers and switches to the water picture
 * if the saved state "Floor0.Room1.Water" is "1". The same switch happens when that event arrives
 * while the view is active.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor0
{
    class Room1_1 : View
    {
        public Room1_1(Game game, Area room)
            : base(game, room)
        {
            // view name
            m_name = "Room1_1";

            // add scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/vinkel1"));
            // Scene index 1, which HandleWater selects.
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/vinkel1_water"));

            // set up fade animation
            m_fade_animation = new AlphaAnimation(game, 25u, false, m_scenes[m_current_scene]);
        }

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
            // set up arrow triggers
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // Not stored in a field; it is only reached through the cursor trigger below.
            ViewTrigger room2_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            // cursor trigger for zoom in
            CursorTrigger trigger = new CursorTrigger(m_game, new Rectangle(310, 0, 660, 600), room2_trigger, Trigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(trigger);

            // handle state
            if (m_game.m_game_data.GetState("Floor0.Room1.Water") == "1")
            {
                HandleWater();
            }
        }

        void HandleWater()
        {
            // Index 1 is the water picture, added second in the constructor.
            ChangeScene(1);
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }
        
        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Floor0.Room1.Water":
                    {
                        HandleWater();
                        break;
                    }
            }

            // Base handling runs for every event, including the water event after the scene
            // switch.
            base.HandleEvent(s_event);
        }
    }
}
