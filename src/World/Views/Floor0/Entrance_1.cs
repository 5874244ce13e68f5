/*
 * Shows the first entrance view. The constructor loads one scene and a default down-transition
 * animation. Setup builds a down trigger to Entrance_2 and a door trigger to Room1_1, then may
 * replace the down animation according to the Elevator.ShowHands state. Setup must run after
 * construction, since it can overwrite the animation the constructor loaded.
 */
using Microsoft.Xna.Framework;
using Game.World.Views.Elevator;

namespace Game.World.Views.Floor0
{
    class Entrance_1 : View
    {
        public Entrance_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "Entrance_1";

            //#scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Entrance/vinkel1"));

            // The fade animation wraps the scene at m_current_scene, so the scene has to be in
            // m_scenes before this line runs.
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Entrance/Animations/View1to2/");
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Reset()
        {
            base.Reset();
            m_game.m_update_cursor = true;
        }

        public override void Setup()
        {
            //setup triggers
            //down
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.DOWN);

            //door
            ViewTrigger view_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            view_trigger.m_sound = m_game.m_door_open;
            // Using the area from x 570 to 750 and y 190 to 580 fires the view trigger into
            // Room1_1, which carries the door-open sound and fades to black.
            CursorTrigger door_trigger = new CursorTrigger(m_game, new Rectangle(570, 190, 180, 390), view_trigger, Trigger.TRIGGER_TYPE.USE);
            m_triggers.Add(door_trigger);

            //elevator
            if (m_game.m_game_data.GetState("Elevator.ShowHands") != "")
            {
                // Any non-empty ShowHands state replaces the default down animation. An empty
                // state keeps the one loaded by the constructor.
                HandleShowHands();
            }
        }

        private void HandleShowHands()
        {
            // A value of "1" picks the plain hands animation. Every other non-empty value, for
            // example "2", picks the arrow variant.
            if (m_game.m_game_data.GetState("Elevator.ShowHands") == "1")
            {
                m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Elevator/Animations/Hands/");
            }
            else
            {
                m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Elevator/Animations/HandsArrow/");
            }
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
