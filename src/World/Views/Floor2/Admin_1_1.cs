/*
 * A close-up of the admin room that offers two pick-ups, Pen01 and AccessCard03. Each is drawn as
 * a ViewItem and has a matching use trigger over the same rectangle. Clicking one asks the
 * inventory to confirm the pick-up. The confirmed "Pickup…" event adds the item, removes its
 * sprite and disables its trigger. Setup repeats that removal for any item already in the
 * inventory, so the item does not reappear when the view is rebuilt.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;
using Game.Inventory.Items;
using Game.World;

namespace Game.World.Views.Floor2
{
  class Admin_1_1 : View
  {
    public Admin_1_1(Game game, Area room) : base(game,room)
    {
      m_name = "Admin_1_1";

      m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Admin/adminroom_zoom"));

      m_fade_animation = new AlphaAnimation(m_game, 25, false, m_scenes[m_current_scene]);
      // The navigator is off and the HUD is in back-only mode, so the only way out is the back
      // trigger to Admin_1.
      m_enable_navigator = false;
      m_hud_state = HUD.HUD_STATE.BACK;
    }

    public override void Clear()
    {
      base.Clear();
    }

    public override void Setup()
    {
      m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Admin_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
      m_back_trigger.m_render_to_scene = true;

      // Both item sprites come from one sheet. Each rectangle matches its trigger below, for
      // example 450,370,140,100 for the pen.
      ViewItem VI = new ViewItem("Pen01", m_game, m_room.m_CL, m_room.m_content_path + "Admin/adminroom_zoom_items", new Rectangle(450, 370, 140, 100));
      m_items.Add(VI);

      VI = new ViewItem("AccessCard03", m_game, m_room.m_CL, m_room.m_content_path + "Admin/adminroom_zoom_items", new Rectangle(620, 310, 200, 70));
      m_items.Add(VI);

      // Trigger index 0 (the pen) and index 1 (the card) follow the order in which they are added;
      // HandlePen01 and HandleAccessCard03 depend on this.
      CursorTrigger CT = new CursorTrigger(m_game, new Rectangle(450, 370, 140, 100), "Pen01", Trigger.TRIGGER_TYPE.USE);
      CT.m_activate_own = true;
      m_triggers.Add(CT);      

      CT = new CursorTrigger(m_game, new Rectangle(620, 310, 200, 70), "AccessCard03", Trigger.TRIGGER_TYPE.USE);
      CT.m_activate_own = true;
      m_triggers.Add(CT);      

      // If the item is already held, its sprite and trigger are removed again each time Setup
      // runs.
      if (m_game.m_inventory.FindItem("Pen01"))
        HandlePen01();
      
      if (m_game.m_inventory.FindItem("AccessCard03"))
        HandleAccessCard03();
    }

    private void HandlePen01()
    {      
      RemoveItem("Pen01");
      m_triggers[0].m_enabled = false;
    }

     private void HandleAccessCard03()
    {
      RemoveItem("AccessCard03");
      m_triggers[1].m_enabled = false;
    }

    public override bool HandleUseEvent(string s_event)
    {
      return base.HandleUseEvent(s_event);
    }

    public override void HandleEvent(string s_event)
    {

      switch (s_event)
      {
        case "Pen01":
          // This only asks for confirmation; nothing is added until "PickupPen01" arrives.
          m_game.m_inventory.AskPickup("Pen01");
          break;

        case "AccessCard03":
          m_game.m_inventory.AskPickup("AccessCard03");
          break;

        case "PickupPen01":
          m_game.m_inventory.AddItem("Pen01");
          HandlePen01();
          // Reloads the background texture into scene slot 0 after the item's sprite is removed.
          m_scenes[0] = m_room.m_CL.LoadTexture(m_room.m_content_path + "Admin/adminroom_zoom");
          m_game.onCursorOut();
          break;

        case "PickupAccessCard03":
          m_game.m_inventory.AddItem("AccessCard03");
          HandleAccessCard03();
          m_scenes[0] = m_room.m_CL.LoadTexture(m_room.m_content_path + "Admin/adminroom_zoom");
          m_game.onCursorOut();
          break;

        default:
          break;
      }

      base.HandleEvent(s_event);
    }    
  }
}
