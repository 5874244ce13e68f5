using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Game.World.Views;


namespace Game.World.Views.Floor3
{
    class MW_Office_2_1 : View
    {
        #region member

        SoundEffect m_drawer_sound;

        #endregion

        #region Constructors / Destructors

        /// <summary>
        /// Constructor for the MW_Office_2_1 View
        /// </summary>
        /// <param name="game">The game instance</param>
        /// <param name="room">The room this view belongs to</param>
        public MW_Office_2_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "MW_Office_2_1";

            // Load all scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_drawer"));

            // Create animations
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
            // This is a close-up view, so the navigator is off and the HUD offers only Back.
            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;
            // The sound is loaded once here and attached to the drawer trigger in Setup, so Setup
            // must run after the constructor and before Clear.
            m_drawer_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "MW_Office/Sound/drawer");
        }

        /// <summary>
        /// Clears all content of this view.
        /// </summary>
        public override void Clear()
        {
            // After Clear this field is null. A Setup call made after Clear would give the drawer
            // trigger no sound.
            m_drawer_sound = null;
            base.Clear();
        }
        #endregion

        /// <summary>
        /// Setup all objects for this View
        /// </summary>
        public override void Setup()
        {
            // Areas and triggers

            // Back trigger
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            
           // Drawer trigger
            ViewTrigger drawer_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_2_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            drawer_trigger.m_sound = m_drawer_sound;
            // The drawer area is a zoom trigger. It plays the drawer sound and fades into the
            // MW_Office_2_1_1 close-up.
            CursorTrigger trigger = new CursorTrigger(m_game, new Rectangle(530, 330, 170, 100), drawer_trigger, CursorTrigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(trigger);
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
            base.HandleEvent(s_event);
        }
    }
}
