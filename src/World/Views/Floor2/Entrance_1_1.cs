/*
 * A zoomed card-reader view with one scene and the navigator turned off. Both its back trigger and
 * its unlock trigger lead to Entrance_1. Setup must run before HandleUseEvent, because the unlock
 * path activates m_triggers[0], the fade-to-black trigger that Setup adds first. Using
 * AccessCard02 saves the Floor2.Unlocked state, activates the trigger that carries the lock sound
 * and raises onFloor2Unlocked; the other two cards only show a hint.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor2
{
    class Entrance_1_1 : View
    {
        private SoundEffect m_lock_sound;


        #region Construction & Destruction
        public Entrance_1_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "Entrance_1_1";
            m_scenes.Add(m_room.m_CL.LoadTexture("World/Floor2/Entrance/cardreader_zoom"));

            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

            m_enable_navigator = false;

            m_hud_state = HUD.HUD_STATE.BACK;

            m_lock_sound = m_room.m_CL.LoadSound("Sound/door_lock_opens");
        }

        /// <summary>
        /// Drops the reference to the lock sound before the base class clears the rest.
        /// </summary>
        override public void Clear()
        {
            m_lock_sound = null;

            base.Clear();
        }

        override public void Reset()
        {
            base.Reset();

            m_game.m_update_cursor = true;
        }
        #endregion


        #region Methods
        override public void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Entrance_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            // This is index 0 of m_triggers, and HandleUseEvent activates it by that index, so
            // nothing may be added to the list before it.
            ViewTrigger vt = new ViewTrigger(m_game, this, m_room.GetView("Entrance_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            vt.m_sound = m_lock_sound;
            m_triggers.Add(vt);
            
            // This trigger covers the whole view rectangle, so a click anywhere raises
            // onCardReader02, which HandleEvent answers with a hint.
            CursorTrigger ct = new CursorTrigger(m_game, Game.VIEW_RECT, "onCardReader02", Trigger.TRIGGER_TYPE.ZOOM);
            ct.m_activate_own = true;
            m_triggers.Add(ct);
        }

        override public bool HandleUseEvent(string s_event)
        {
            switch (s_event)
            {
                case "UseAccessCard01":
                case "UseAccessCard03":
                    m_game.m_hud.ShowText("It's not working. I need another access card.");
                    return true;

                case "UseAccessCard02":
                    // The state is saved before the trigger and the onFloor2Unlocked event run, so
                    // it is already set when they do.
                    m_game.m_game_data.SetState("Floor2.Unlocked", "1");
                    m_game.ActivateTrigger(m_triggers[0]);
                    m_game.HandleEvent("onFloor2Unlocked");
                    return true;
            }

            return base.HandleUseEvent(s_event);
        }

        override public void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "onCardReader02":
                    m_game.m_hud.ShowText("It's a card reader. I need an access card to enter.");
                    break;
            }

            base.HandleEvent(s_event);
        }
        #endregion

    }
}
