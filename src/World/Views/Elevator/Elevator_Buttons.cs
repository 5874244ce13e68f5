/*
 * The elevator button panel. It draws one of six panel backgrounds and moves the cursor between
 * five fixed button positions with the D-pad, left stick or arrow keys. A or B select a button or
 * go back. Picking a floor other than the current one plays the button and door sounds and locks
 * input. It then starts a one-second timer, and when that runs out, Update calls ChangeArea with
 * the chosen area and view. Subclasses must assign m_back_view before calling Setup, because Setup
 * builds the back trigger from it. They can also preset m_position_index before calling Reset to
 * choose the starting button.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;

namespace Game.World.Views.Elevator
{
  class Elevator_Buttons : View
  {
    SoundEffect m_button_sound;
    SoundEffect m_doors_sound;

    /// <summary>
    /// The index of the highlighted button equals the floor number: 0 is the basement ("Floor0")
    /// and 4 is "Floor4".
    /// </summary>
    protected int m_position_index = 0;
    /// <summary>
    /// Five cursor positions at x 610, in index order from the lowest button (y 520) to the highest
    /// (y 154).
    /// </summary>
    private List<Vector2> m_positions = new List<Vector2>();

    private String m_elevator_area = "";
    private String m_elevator_view = "";

    /// <summary>
    /// Seconds left before the area change. Any positive value means a ride is pending and button
    /// input is ignored.
    /// </summary>
    float m_area_timer;

    /// <summary>
    /// Set once Key01 is used on the panel. It unlocks the basement button and is cleared again on
    /// Reset and on backing out.
    /// </summary>
    protected bool m_key_used = false;

    protected View m_back_view = null;
    protected ViewTrigger m_back_VT = null;

    public Elevator_Buttons(Game game, Area room) : base(game, room)
    {
      // Scenes 0 to 2 are the Floor1 panel (plain, hands, hands with key). Scene 3 is the unlit
      // panel used on other floors, and scenes 4 and 5 are the hand and key versions for those
      // floors.
      m_scenes.Add(m_room.m_CL.LoadTexture("World/Elevator/Reception/elevator_buttons"));
      m_scenes.Add(m_room.m_CL.LoadTexture("World/Elevator/Reception/elevator_buttons_hands"));
      m_scenes.Add(m_room.m_CL.LoadTexture("World/Elevator/Reception/elevator_buttons_hands_key"));

      m_scenes.Add(m_room.m_CL.LoadTexture("World/Elevator/elevator_buttons_nolight"));

      m_scenes.Add(m_room.m_CL.LoadTexture("World/Elevator/elevator_buttons_zoom_hands"));
      m_scenes.Add(m_room.m_CL.LoadTexture("World/Elevator/elevator_buttons_hands_key"));

      m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);

      m_positions.Add(new Vector2(610, 520));
      m_positions.Add(new Vector2(610, 438));
      m_positions.Add(new Vector2(610, 350));
      m_positions.Add(new Vector2(610, 252));
      m_positions.Add(new Vector2(610, 154));

      m_enable_navigator = false;
      m_hud_state = HUD.HUD_STATE.BACK;
            
      m_button_sound = m_room.m_CL.LoadSound("Sound/phone_button");
      m_doors_sound = m_room.m_CL.LoadSound("World/Floor1/Hallway/Sound/elevator_doors");
    }

    public override void Clear()
    {
      m_button_sound = null;
      m_doors_sound = null;

      m_positions.Clear();
      m_positions = null;

      m_back_view = null;
      if (m_back_VT != null)
      {
        m_back_VT.Clear();
        m_back_VT = null;
      }

      base.Clear();
    }

    public override void Reset()
    {
      base.Reset();

      m_game.m_update_cursor = false;
      m_game.m_show_cursor = true;

      m_game.m_cursor.m_state = Cursor.CURSOR_STATE.IDLE;
      // Places the cursor on the button for the preset index. This throws if the index is outside
      // 0 to 4.
      m_game.m_cursor.m_pos = m_positions[m_position_index];

      m_key_used = false;
    }

    public override void Setup()
    {
      base.Setup();

      SetDefaultScene();
      // m_back_view is read here, so it must already be set when Setup runs.
      m_back_VT = new ViewTrigger(m_game, this, m_back_view, ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
    }

    /// <summary>
    /// Picks the resting panel from the current area and the ShowHands state. On Floor1 this is
    /// scene 1 if hands were shown and scene 0 otherwise. On any other floor it is scene 4 or scene
    /// 3.
    /// </summary>
    private void SetDefaultScene()
    {
      if (m_game.m_world.m_current_area.m_name != "Floor1")
      {
        if (m_game.m_game_data.GetState("Elevator.ShowHands") != "")
          ChangeScene(4);
        else
          ChangeScene(3);

        return;
      }

      if (m_game.m_game_data.GetState("Elevator.ShowHands") != "")
        ChangeScene(1);
      else
        ChangeScene(0);
    }

    public override bool HandleUseEvent(string s_event)
    {
      switch (s_event)
      {
        case "UseKey01":
           if (!m_key_used)
           {
             m_key_used = true;

            // The old scene index is saved so FadeFromScene can cross-fade from it to the key
            // scene.
            int scene = m_current_scene;

            if (m_game.m_world.m_current_area.m_name == "Floor1")
              ChangeScene(2);
            else
              ChangeScene(5);
            
            FadeFromScene(scene);
          }

          // The key event counts as handled even when the key was already used, so the base view
          // never sees it.
          return true;        
      }


      return base.HandleUseEvent(s_event);
    }

    public override void HandleEvent(string s_event)
    {
      switch (s_event)
      {
        case "Elevator.onShowHands":
          SetDefaultScene();          
          break;

        default:
          break;
      }

      base.HandleEvent(s_event);
    }

    public override void Update(TimeSpan elapsed)
    {
      base.Update(elapsed);
      
      // While a ride is pending, the timer counts down and the method returns early, so no button
      // input is read. When the timer reaches zero, input, inventory and cursor are re-enabled
      // before ChangeArea.
      if (m_area_timer > 0)
      {
        m_area_timer -= (float)elapsed.TotalSeconds;

        if (m_area_timer <= 0)
        {
          m_area_timer = 0;

          m_game.m_input_enabled = true;
          m_game.m_inventory_enabled = true;
          m_game.m_show_cursor = true;

          m_game.ChangeArea(m_elevator_area, m_elevator_view);
        }

        return;
      }

      bool valid_position = false;

      KeyboardState kb = Keyboard.GetState();

      // Down moves toward the basement. The shared m_down_pressed flag makes a held input move the
      // cursor only once. At index 0, pressing Down wraps to index 4, the top button.
      if (GamePad.GetState(Game.PLAYER_INDEX).DPad.Down == ButtonState.Pressed || GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.Y < -0.2f ||
        kb.IsKeyDown(Keys.Down))
      {
        if (!m_game.m_down_pressed)
        {
          m_game.m_down_pressed = true;

          m_position_index--;
          if (m_position_index < 0)
            m_position_index = m_positions.Count - 1;

          m_game.m_cursor.m_pos = m_positions[m_position_index];
        }
      }
      else
        m_game.m_down_pressed = false;

      // Up moves toward the top floor and wraps from index 4 back to 0, using the same edge
      // detection through m_up_pressed.
      if (GamePad.GetState(Game.PLAYER_INDEX).DPad.Up == ButtonState.Pressed || GamePad.GetState(Game.PLAYER_INDEX).ThumbSticks.Left.Y > 0.2f ||
        kb.IsKeyDown(Keys.Up))
      {
        if (!m_game.m_up_pressed)
        {
          m_game.m_up_pressed = true;

          m_position_index++;
          if (m_position_index > m_positions.Count - 1)
            m_position_index = 0;

          m_game.m_cursor.m_pos = m_positions[m_position_index];
        }        
      }
      else
        m_game.m_up_pressed = false;

      if (GamePad.GetState(Game.PLAYER_INDEX).Buttons.A == ButtonState.Pressed || kb.IsKeyDown(Keys.A))
      {
        if (!m_game.m_a_pressed)
        {
          m_game.m_a_pressed = true;

          // Cleared for every press, so only a case that sets it below starts the common ride
          // sequence.
          valid_position = false;
        
          switch (m_position_index)
          {
            case 0:
              // In the basement this only reports the floor. Elsewhere the basement button needs
              // the key; with the key it takes the common path to "Floor0".
              if (m_game.m_world.m_current_area.m_name == "Floor0")
                m_game.m_hud.ShowText("This is the basement.");
              else
              {
                if (!m_key_used)
                  m_game.m_hud.ShowText("I need a key to get down to the basement.");
                else
                valid_position = true;
              }
              break;

            case 1:
              // Floor 1 is handled inside its case instead of through valid_position, because its
              // destination view is "Hallway_1" rather than "Entrance_1".
              if (m_game.m_world.m_current_area.m_name == "Floor1")
                m_game.m_hud.ShowText("This is floor 1.");
              else
              {
                m_game.m_play_door_sound = false;
                m_game.m_game_data.SetState("PlayElevatorSound", "1");

                m_game.PlaySound(m_button_sound);
                m_game.PlaySound(m_doors_sound);

                m_game.m_input_enabled = false;
                m_game.m_inventory_enabled = false;
                m_game.m_show_cursor = false;

                // One second for the button and door sounds before the area changes.
                m_area_timer = 1.0f;

                m_elevator_area = "Floor1";
                m_elevator_view = "Hallway_1";
              }
              break;

            case 2:
              if (m_game.m_world.m_current_area.m_name == "Floor2")
                m_game.m_hud.ShowText("This is floor 2.");
              else
                valid_position = true;
              break;

            case 3:
              if (m_game.m_world.m_current_area.m_name == "Floor3")
                m_game.m_hud.ShowText("This is floor 3.");
              else
                valid_position = true;
              break;

            case 4:
              if (m_game.m_world.m_current_area.m_name == "Floor4")
                m_game.m_hud.ShowText("This is floor 4.");
              else
                valid_position = true;
              break;
          }

          if (valid_position)
          {
            m_game.m_play_door_sound = false;
            m_game.m_game_data.SetState("PlayElevatorSound", "1");

            m_game.PlaySound(m_button_sound);
            m_game.PlaySound(m_doors_sound);

            m_game.m_input_enabled = false;
            m_game.m_inventory_enabled = false;
            m_game.m_show_cursor = false;

            m_area_timer = 1.0f;

            // The area name comes from the index, so index 3 leads to "Floor3" and its
            // "Entrance_1" view.
            m_elevator_area = "Floor" + m_position_index;
            m_elevator_view = "Entrance_1";
          }

        }
      }
      else
        m_game.m_a_pressed = false;

      if (GamePad.GetState(Game.PLAYER_INDEX).Buttons.B == ButtonState.Pressed || kb.IsKeyDown(Keys.B))
      {
        if (!m_game.m_b_pressed)
        {
          m_game.m_b_pressed = true;

          // Backing out restores the resting panel and forgets the key before the back trigger
          // leaves this view.
          SetDefaultScene();
          m_key_used = false;

          m_game.ActivateTrigger(m_back_VT);          
        }        
      }
      else
        m_game.m_b_pressed = false;
    }    
  }
}
