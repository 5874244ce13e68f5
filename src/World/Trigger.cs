/*
 * Defines the things a view can fire. Trigger holds the game, an enabled flag and a hover type.
 * ViewTrigger describes a move between two views with its transition style, an optional sound and
 * a render flag. CursorTrigger is a hotspot tested against the cursor, either a rectangle or the
 * opaque pixels of a mask texture; when activated it either raises its own event through the game
 * or hands its view trigger to the game. Each Clear drops the references its trigger holds, and a
 * cursor trigger also clears the view trigger it carries.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;

namespace Game.World
{
    /// <summary>
    /// Something in a view that can be fired; its type picks the cursor's hover look.
    /// </summary>
    public class Trigger
    {
        public enum TRIGGER_TYPE
        {
            USE,
            USE_SMALL,
            ZOOM,
            ZOOM_SMALL,
            UNKNOWN,
        };

        public bool m_enabled = true;
        public TRIGGER_TYPE m_type;

        protected Game m_game;

        public Trigger(Game game, TRIGGER_TYPE type)
        {
            m_game = game;
            m_type = type;
        }

        public virtual void Clear()
        {
            m_game = null;
        }
    }

    /// <summary>
    /// A move from one view to another with a transition.
    /// </summary>
    public class ViewTrigger : Trigger
    {
        public enum VIEWTRIGGER_ANIM_TYPE
        {
            FADE_OUT,
            FADE_TO_BLACK,
            LEFT,
            LEFT_REVERSE,
            RIGHT,
            RIGHT_REVERSE,
            DOWN,
            DOWN_REVERSE,
        };

        public View m_from;
        public View m_to;
        public VIEWTRIGGER_ANIM_TYPE m_anim_type;
        public SoundEffect m_sound;
        public bool m_render_to_scene;

        /// <summary>
        /// View.TriggerAt only returns cursor triggers, so a view trigger is never hovered, and its
        /// type is left as UNKNOWN.
        /// </summary>
        public ViewTrigger(Game game, View from, View to, VIEWTRIGGER_ANIM_TYPE type)
            : base(game, TRIGGER_TYPE.UNKNOWN)
        {
            m_from = from;
            m_to = to;
            m_anim_type = type;
        }

        public override void Clear()
        {
            base.Clear();
            m_from = m_to = null;
            m_sound = null;
        }
    }

    /// <summary>
    /// A hotspot under the cursor: a rectangle, or the opaque pixels of a collision picture.
    /// A raises its event (m_activate_own) or fires its view trigger.
    /// </summary>
    public class CursorTrigger : Trigger
    {
        /// <summary>
        /// Defaults to false and no constructor sets it, so a trigger built with an event string
        /// raises that event only once this is set to true; otherwise Activate passes m_target,
        /// which is null for such a trigger, to the game.
        /// </summary>
        public bool m_activate_own;

        Rectangle m_area;
        string m_event;
        ViewTrigger m_target;
        Texture2D m_mask;
        Color[] m_pixels;

        public CursorTrigger(Game game, Rectangle area, string s_event, TRIGGER_TYPE type)
            : base(game, type)
        {
            m_area = area;
            m_event = s_event;
        }

        public CursorTrigger(Game game, Rectangle area, ViewTrigger target, TRIGGER_TYPE type)
            : base(game, type)
        {
            m_area = area;
            m_target = target;
        }

        /// <summary>
        /// The area is the whole view, so the rectangle test passes for any point in the view and
        /// the mask alone decides the hit.
        /// </summary>
        public CursorTrigger(Game game, SGSContentLoader CL, string collision, string s_event, TRIGGER_TYPE type)
            : this(game, Game.VIEW_RECT, s_event, type)
        {
            LoadMask(CL, collision);
        }

        public CursorTrigger(Game game, SGSContentLoader CL, string collision, ViewTrigger target, TRIGGER_TYPE type)
            : this(game, Game.VIEW_RECT, target, type)
        {
            LoadMask(CL, collision);
        }

        /// <summary>
        /// The pixels are read once here, so HitTest only indexes an array and never touches the
        /// texture.
        /// </summary>
        void LoadMask(SGSContentLoader CL, string collision)
        {
            m_mask = CL.LoadTexture(collision);
            m_pixels = new Color[m_mask.Width * m_mask.Height];
            m_mask.GetData(m_pixels);
        }

        public bool HitTest(Vector2 pos)
        {
            // The rectangle is always tested first, and for a plain rectangle trigger this test is
            // the whole hit test.
            if (!m_area.Contains((int)pos.X, (int)pos.Y))
                return false;
            if (m_mask == null)
                return true;
            // A mask smaller than the view is stretched over it.
            int x = (int)pos.X * m_mask.Width / Game.VIEW_RECT.Width;
            int y = (int)pos.Y * m_mask.Height / Game.VIEW_RECT.Height;
            // GetData fills the array row by row, hence y * Width + x. A fully transparent pixel
            // is a miss, so TriggerAt goes on to the next trigger.
            return m_pixels[y * m_mask.Width + x].A != 0;
        }

        public void Activate()
        {
            if (m_activate_own)
                m_game.HandleEvent(m_event);
            else
                m_game.ActivateTrigger(m_target);
        }

        /// <summary>
        /// A cursor trigger owns the view trigger it fires and clears it as well.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            if (m_target != null)
                m_target.Clear();
            m_target = null;
            m_mask = null;
            m_pixels = null;
        }
    }
}
