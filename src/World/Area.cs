using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;

namespace Game.World
{
    /// <summary>
    /// A place made of views: it owns their content, shows one of them and runs the transitions
    /// between them.
    /// </summary>
    public class Area
    {
        public string m_name = "";
        public string m_content_path = "";
        public SGSContentLoader m_CL;
        public View m_current_view;

        protected Game m_game;
        protected List<View> m_views = new List<View>();

        ViewTrigger m_pending;
        ViewTrigger m_transition;
        Animation2D m_transition_anim;
        AlphaAnimation m_black;

        Animation2D m_animation;
        string m_animation_event;

        public Area()
        {
        }

        /// <summary>
        /// Runs first in every area's Load, so the content loader is ready for the rest of it.
        /// </summary>
        public virtual void Load(Game game)
        {
            m_game = game;
            m_CL = new SGSContentLoader(game);
            m_black = new AlphaAnimation(game, 25, false, game.m_fade_texture);
        }

        internal void AddView(View view)
        {
            m_views.Add(view);
        }

        // Each Setup may look other views up by name, so all of them exist by now.
        protected void SetupViews()
        {
            for (int i = 0; i < m_views.Count; i++)
                m_views[i].Setup();
        }

        public View GetView(string name)
        {
            for (int i = 0; i < m_views.Count; i++)
                if (m_views[i].m_name == name)
                    return m_views[i];
            return null;
        }

        public virtual void Init()
        {
        }

        public virtual void Clear()
        {
            for (int i = 0; i < m_views.Count; i++)
                m_views[i].Clear();
            m_views.Clear();
            m_current_view = null;
            m_pending = m_transition = null;
            m_animation = m_transition_anim = null;
            m_CL.Unload();
        }

        /// <summary>
        /// Every view of the area hears every event, not only the one shown.
        /// </summary>
        public virtual void HandleEvent(string s_event)
        {
            for (int i = 0; i < m_views.Count; i++)
                m_views[i].HandleEvent(s_event);
        }

        public bool HandleUseEvent(string s_event)
        {
            return m_current_view.HandleUseEvent(s_event);
        }

        /// <summary>
        /// Shows a view at once: it becomes the saved view, sets the HUD and is reset.
        /// </summary>
        public void EnterView(View view)
        {
            m_current_view = view;
            m_game.m_game_data.m_view = view.m_name;
            m_game.m_hud.m_state = view.m_hud_state;
            view.Reset();
        }

        /// <summary>
        /// Plays an animation over the view and raises the event once it has stopped.
        /// </summary>
        public void PlayAnimation(Animation2D animation, string s_event)
        {
            m_animation = animation;
            m_animation_event = s_event;
            animation.Play();
        }

        /// <summary>
        /// The transition starts on the next update, so a caller in the middle of an update or an
        /// event finishes first.
        /// </summary>
        public void ActivateTrigger(ViewTrigger trigger)
        {
            if (m_pending == null && m_transition == null && trigger.m_to != null)
                m_pending = trigger;
        }

        void StartTransition(ViewTrigger trigger)
        {
            m_transition = trigger;
            // A cutscene that hid the HUD may leave through a trigger; the next view shows it.
            m_game.m_hud.FadeIn();
            if (trigger.m_sound != null)
                m_game.PlaySound(trigger.m_sound);
            if (trigger.m_render_to_scene)
                trigger.m_from.RenderToScene(m_game.m_SB);

            switch (trigger.m_anim_type)
            {
                case ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT:
                    // The new view is shown under the old scene fading away.
                    m_transition_anim = trigger.m_from.StartFadeOut();
                    EnterView(trigger.m_to);
                    break;
                case ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK:
                    m_transition_anim = m_black;
                    m_black.m_reverse = true;
                    m_black.Play();
                    break;
                default:
                    // The source view's animation as it is now, played backwards for _REVERSE.
                    m_transition_anim = trigger.m_from.GetAnimation(trigger.m_anim_type);
                    if (m_transition_anim == null)
                    {
                        EndTransition();
                        return;
                    }
                    m_transition_anim.m_reverse = trigger.m_anim_type == ViewTrigger.VIEWTRIGGER_ANIM_TYPE.LEFT_REVERSE ||
                        trigger.m_anim_type == ViewTrigger.VIEWTRIGGER_ANIM_TYPE.RIGHT_REVERSE ||
                        trigger.m_anim_type == ViewTrigger.VIEWTRIGGER_ANIM_TYPE.DOWN_REVERSE;
                    m_transition_anim.Play();
                    break;
            }
        }

        void EndTransition()
        {
            if (m_current_view != m_transition.m_to)
                EnterView(m_transition.m_to);
            m_transition = null;
            m_transition_anim = null;
        }

        public virtual void Update(TimeSpan elapsed)
        {
            if (m_pending != null)
            {
                StartTransition(m_pending);
                m_pending = null;
            }

            if (m_transition != null)
            {
                m_transition_anim.Update(elapsed);
                if (m_transition_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                {
                    // Halfway through a fade to black the new view comes in under the black.
                    if (m_transition_anim == m_black && m_black.m_reverse)
                    {
                        EnterView(m_transition.m_to);
                        m_black.m_reverse = false;
                        m_black.Play();
                    }
                    else
                        EndTransition();
                }
            }
            else if (m_current_view != null)
                m_current_view.Update(elapsed);

            if (m_animation != null)
            {
                m_animation.Update(elapsed);
                if (m_animation.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                {
                    m_animation = null;
                    m_game.HandleEvent(m_animation_event);
                }
            }
        }

        public virtual void Draw(SpriteBatch SB)
        {
            bool animation_only = m_transition != null && m_transition_anim != m_black &&
                m_transition.m_anim_type != ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT;
            if (!animation_only && m_current_view != null)
                m_current_view.Draw(SB);
            if (m_transition != null)
                m_transition_anim.Draw(SB);
            if (m_animation != null)
                m_animation.Draw(SB);
        }
    }
}
