/*
 * A close-up of a Floor3 room with left and right exits to Hallway_1 and Hallway_2. It draws two
 * removable sprites, a greeting card and a grid, from one sheet. It also has two zoom hotspots
 * that lead into Room1_1_1 and Room1_1_2. A sprite is removed when its item is already in the
 * inventory or its game state is set. The same happens when the matching pick-up or removal event
 * arrives.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Game.Inventory.Items;
using SGSCore;

namespace Game.World.Views.Floor3
{
  class Room1_1 : View
  {
    public Room1_1(Game game, Area room) : base(game,room)
    {
      m_name = "Room1_1";
            
      // The background is the "zoom2" image, while the removable sprites come from the separate
      // "anne_room_zoom" sheet used below.
      m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/anne_room_zoom2"));

      m_fade_animation = new AlphaAnimation(m_game, 25, false, m_scenes[m_current_scene]);
    }

    public override void Clear()
    {
      base.Clear();
    }

    public override void Setup()
    {
      m_left_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
      m_left_trigger.m_render_to_scene = true;

      m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
      m_right_trigger.m_render_to_scene = true;

      // The card's rectangle, 796,252 at 46x32, lies inside the Room1_1_1 zoom area (x 600 to 940,
      // y 180 to 290).
      ViewItem VI = new ViewItem("GreetingCard01", m_game, m_room.m_CL, m_room.m_content_path + "Room1/anne_room_zoom",
        new Rectangle(796, 252, 46, 32));

      m_items.Add(VI);

      // The grid's area (x 100 to 332, y 260 to 720) contains the Room1_1_2 zoom area (x 220 to
      // 320, y 360 to 610).
      VI = new ViewItem("Floor3.Room1.Grid", m_game, m_room.m_CL, m_room.m_content_path + "Room1/anne_room_zoom",
        new Rectangle(100, 260, 232, 460));

      m_items.Add(VI);

      ViewTrigger VT = new ViewTrigger(m_game, this, m_room.GetView("Room1_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
      VT.m_render_to_scene = true;

      // These zoom triggers never get disabled, so they still work after the sprites are gone.
      CursorTrigger CT = new CursorTrigger(m_game, new Rectangle(600, 180, 340, 110), VT, Trigger.TRIGGER_TYPE.ZOOM);
      m_triggers.Add(CT);

      VT = new ViewTrigger(m_game, this, m_room.GetView("Room1_1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
      VT.m_render_to_scene = true;

      CT = new CursorTrigger(m_game, new Rectangle(220, 360, 100, 250), VT, Trigger.TRIGGER_TYPE.ZOOM);
      m_triggers.Add(CT);      

      if (m_game.m_inventory.FindItem("GreetingCard01"))
        HandleGreetingCard01();
      
      // The grid is tracked through a game state rather than the inventory, so it stays removed on
      // later visits.
      if (m_game.m_game_data.GetState("Floor3.Room1.GridRemoved") == "1")
        HandleGridRemoved();
    }    

    private void HandleGreetingCard01()
    {
      RemoveItem("GreetingCard01");
    }

    private void HandleGridRemoved()
    {
      RemoveItem("Floor3.Room1.Grid");
    }

    public override bool HandleUseEvent(string s_event)
    {
      return base.HandleUseEvent(s_event);
    }

    public override void HandleEvent(string s_event)
    {
      switch (s_event)
      {
        case "PickupGreetingCard01":
          HandleGreetingCard01();
          // Only the sprite is removed here; adding the card to the inventory is not done in this
          // view.
          m_scenes[0] = m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/anne_room_zoom2");
          break;

        case "Room1_1_2.onGridRemoved":
          HandleGridRemoved();
          m_scenes[0] = m_room.m_CL.LoadTexture(m_room.m_content_path + "Room1/anne_room_zoom2");
          break;

        default:
          break;
      }
               

      base.HandleEvent(s_event);
    }
  }
}
