using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Game.World.Views;

namespace Game.World.Views.Floor4
{
    internal class Entrance_1 : View
    {
        #region Constructors / Destructors

        /// <summary>
        /// Constructor for the Entrance_1 View
        /// </summary>
        /// <param name="game">The game instance</param>
        /// <param name="room">The room this view belongs to</param>
        public Entrance_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "Entrance_1";

            // Load all scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Entrance/vinkel1"));

            // Create animations
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            // Down Animation
           m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Entrance/Animations/View1to2/");
        }

        /// <summary>
        /// Clears all content of this view.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }
        #endregion

        /// <summary>
        /// Resets this View.
        /// </summary>
        public override void Reset()
        {
            base.Reset();


            // Reset cursor name
            m_game.m_update_cursor = true;
        }

        /// <summary>
        /// Setup all objects for this View
        /// </summary>
        public override void Setup()
        {


            // Areas and triggers

            // Down trigger
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.DOWN);
           
            // Elevator trigger
            ViewTrigger elevator_trigger = new ViewTrigger(m_game, this, m_room.GetView("Roof_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            elevator_trigger.m_sound = m_game.m_door_open;
            // This area covers the elevator door; using it plays the door sound and fades to black
            // onto the roof view.
            CursorTrigger trigger = new CursorTrigger(m_game, new Rectangle(568, 194, 172, 386), elevator_trigger, CursorTrigger.TRIGGER_TYPE.USE);
            m_triggers.Add(trigger);

            // An empty state means the hands hint was never enabled, so the default down animation
            // is kept.
            if (m_game.m_game_data.GetState("Elevator.ShowHands") != "")
            {
                HandleShowHands();
            }
        }

        private void HandleShowHands()
        {
            // "1" shows the hands hint; any other non-empty value shows the hands-with-arrow
            // variant.
            if (m_game.m_game_data.GetState("Elevator.ShowHands") == "1")
            {
                m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Elevator/Animations/Hands/");
            }
            else
            {
                m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Elevator/Animations/HandsArrow/");
            }
        }
        /// <summary>
        /// Handle use events
        /// </summary>
        /// <param name="s_event">The event</param>
        /// <returns>Was the event handled?</returns>
        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        /// <summary>
        /// Handle actions on this View
        /// </summary>
        /// <param name="s_event">The event</param>
        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                // The same swap runs when the hint is enabled while this view is already set up.
                case "Elevator.onShowHands":
                    HandleShowHands();
                    break;
            }
            base.HandleEvent(s_event);
        }
    }
}
