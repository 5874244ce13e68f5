/*
 * A view of the elevator that holds three backgrounds: plain, with hands, and with hands plus an
 * arrow. Setup installs a zoom trigger over most of the screen. When the "Elevator.ShowHands"
 * state has been set, it swaps in one of the two hand scenes together with its animation. The same
 * swap happens when the "Elevator.onShowHands" event arrives. Clicking the zoom area hides the
 * cursor and activates the elevator trigger.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;

namespace Game.World.Views.Elevator
{
  class Elevator : View
  {
    protected ViewTrigger m_elevator_trigger;

    public Elevator(Game game, Area room) : base(game, room)
    {
      // Scene indices are 0 for the plain elevator, 1 for hands and 2 for hands with an arrow;
      // HandleShowHands relies on this order.
      m_scenes.Add(m_room.m_CL.LoadTexture("World/Elevator/vinkel2"));
      m_scenes.Add(m_room.m_CL.LoadTexture("World/Elevator/elevator_hands_640x360"));
      m_scenes.Add(m_room.m_CL.LoadTexture("World/Elevator/elevator_hands_arrow_640x360"));

      m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
    }

    public override void Clear()
    {
      base.Clear();

      m_elevator_trigger = null;
    }

    public override void Reset()
    {
      base.Reset();

      m_game.m_update_cursor = true;
    }

    public override void Setup()
    {
      // The zoom area spans x 160 to 1180 and the full view height, and it raises
      // "Elevator.onElevator" back into HandleEvent.
      CursorTrigger CT = new CursorTrigger(m_game, new Rectangle(160, 0, 1020, Game.VIEW_RECT.Height), "Elevator.onElevator", Trigger.TRIGGER_TYPE.ZOOM);
      CT.m_activate_own = true;
      m_triggers.Add(CT);

      // An empty state means the hands were never shown, so the plain scene 0 stays.
      if (m_game.m_game_data.GetState("Elevator.ShowHands") != "")
        HandleShowHands();
    }

    /// <summary>
    /// A state of "1" selects scene 1 with the Hands animation. Any other non-empty value, for
    /// example "2", falls through to scene 2 with the HandsArrow animation. The early return keeps
    /// the second branch from overriding the first.
    /// </summary>
    protected virtual void HandleShowHands()
    {
      if (m_game.m_game_data.GetState("Elevator.ShowHands") == "1")
      {
        ChangeScene(1);
        m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Elevator/Animations/Hands/");
        return;
      }

      ChangeScene(2);
      m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Elevator/Animations/HandsArrow/");
    } 

    public override bool HandleUseEvent(string s_event)
    {
      return base.HandleUseEvent(s_event);
    }

    public override void HandleEvent(string s_event)
    {
      switch (s_event)
      {
        case "Elevator.onElevator":
          {
            // The cursor is hidden before the trigger runs so it does not show during the
            // transition.
            m_game.m_show_cursor = false;
            m_game.ActivateTrigger(m_elevator_trigger);
          }
          break;

        case "Elevator.onShowHands":
          HandleShowHands();
          break;        

        default:
          break;
      }

      // Every event, handled or not, is still passed on to the base view.
      base.HandleEvent(s_event);
    }    
  }
}
