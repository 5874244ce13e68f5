/*
 * A reception back-room view with three backgrounds: plain desk, desk with a symbol, and desk with
 * symbol and crank. Setup sets up left, right and down navigation. It also adds a boxes hotspot
 * that shows a message and a zoom into Reception_3_1 that starts disabled. The symbol and crank
 * game states later switch the scene and enable that zoom.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;
using Game.Inventory.Items;

namespace Game.World.Views.Floor1
{
  class Reception_3 : View
  {
    public Reception_3(Game game, Area room) : base(game,room)
    {
      m_name = "Reception_3";

      m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "/Reception/backroom_desk"));
      m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "/Reception/backroom_desk_symbol"));
      m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "/Reception/backroom_desk_symbol_crank"));

      m_fade_animation = new AlphaAnimation(m_game, 25, false, m_scenes[m_current_scene]);
    }

    public override void Clear()
    {
      base.Clear();
    }

    public override void Setup()
    {
      // Left, right and down lead to Reception_1, Reception_4 and Reception_2, each with a
      // fade-out.
      m_left_trigger = new ViewTrigger(m_game, this, m_room.GetView("Reception_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

      m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("Reception_4"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

      m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Reception_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

      // The first trigger added, at index 0. It raises "Reception_3.onBoxes" in HandleEvent.
      CursorTrigger CT = new CursorTrigger(m_game, new Rectangle(98, 408, 352, 230), "Reception_3.onBoxes", Trigger.TRIGGER_TYPE.ZOOM);
      CT.m_activate_own = true;
      m_triggers.Add(CT);

      ViewTrigger VT = new ViewTrigger(m_game, this, m_room.GetView("Reception_3_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

      // The second trigger, at index 1, which HandleShowSymbol and HandleCrank02 enable by index.
      // It stays disabled until the symbol is showing.
      CT = new CursorTrigger(m_game, new Rectangle(580, 380, 210, 60), VT, Trigger.TRIGGER_TYPE.ZOOM);
      CT.m_enabled = false;
      m_triggers.Add(CT);      

      // Both checks can succeed; the crank check runs second, so its scene 2 wins over scene 1.
      if (m_game.m_game_data.GetState("Floor1.Reception.ShowSymbol") == "1")
        HandleShowSymbol();

      if (m_game.m_game_data.GetState("Floor1.Reception.Crank02") == "1")
        HandleCrank02();
    }

    private void HandleShowSymbol()
    {
      ChangeScene(1);
      m_triggers[1].m_enabled = true;
    }

    private void HandleCrank02()
    {
      ChangeScene(2);
      m_triggers[1].m_enabled = true;
    }

    public override bool HandleUseEvent(string s_event)
    {
      return base.HandleUseEvent(s_event);
    }

    public override void HandleEvent(string s_event)
    {

      switch (s_event)
      {
        case "Reception_3.onBoxes":
          m_game.m_hud.ShowText("These boxes are all empty.");
          break;

        case "PickupCrank02":
          // Picking up Crank02 shows scene 1 and enables the zoom, without changing any game state
          // here.
          HandleShowSymbol();
          break;

        default:
          break;
      }

      base.HandleEvent(s_event);
    }
  }
}
