/*
 * A scripted phone call. It has no navigation, HUD or input, and its only scene is the HUD fade
 * texture. Reset locks input and the inventory, stops the ringing, plays the pickup click and the
 * family voice clip, and starts the sequence. Update then steps through 4 s of silence and 5 s of
 * the spoken line. After that it plays the hang-up sound and fades to black back to
 * MW_Office_1_1_2. Draw shows a caption that matches the current state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;
using Game.Inventory;

namespace Game.World.Views.Floor3
{
  class MW_Office_1_1_2_2 : View
  {
    SoundEffect m_family_sound;
    SoundEffect m_hungup_sound;

    SoundEffect m_pickup_sound;

    float m_timer;

    /// <summary>
    /// OFF is the field's default before the first Reset, and HANGUP is the final state. In both,
    /// Update and Draw do nothing extra.
    /// </summary>
    private enum SEQ_STATE
    {
      OFF,      
      SILENCE,
      FAMILY,
      HANGUP,
    }

    SEQ_STATE m_seq_state;

    public MW_Office_1_1_2_2(Game game, Area room) : base(game,room)
    {
      m_name = "MW_Office_1_1_2_2";

      // The HUD fade texture serves as the backdrop, so the screen stays dark during the call.
      m_scenes.Add(m_game.m_hud.m_fade);

      m_fade_animation = new AlphaAnimation(m_game, 25, false, m_scenes[m_current_scene]);
      m_enable_navigator = false;
      m_hud_state = HUD.HUD_STATE.NONE;
      
      m_family_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "MW_Office/Sound/family_dead");
      m_hungup_sound = m_room.m_CL.LoadSound(m_room.m_content_path + "MW_Office/Sound/phone_hangup");
      m_pickup_sound = m_room.m_CL.LoadSound("Sound/phone_button");
    }

    public override void Clear()
    {
      m_family_sound = null;
      m_hungup_sound = null;

      m_pickup_sound = null;

      base.Clear();
    }

    public override void Setup()
    {
      m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1_1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
    }

    public override void Reset()
    {
      base.Reset();

      // Records the parent view, not this one, as the current view in game data.
      m_game.m_game_data.m_view = "MW_Office_1_1_2";

      m_game.m_input_enabled = false;
      m_game.m_inventory_enabled = false;
      m_game.m_show_cursor = false;

      // The inventory is disabled both through the enabled flag and through its own state. Neither
      // is re-enabled here.
      m_game.m_inventory.m_state = Inventory.Inventory.INVENTORY_STATE.DISABLED;

      m_game.HandleEvent("MW_Office_1_1_2.StopRinging");
      m_game.PlaySound(m_pickup_sound, 1.0f, 0.0f, -0.5f);

      m_game.PlaySound(m_family_sound, 0.7f);

      m_seq_state = SEQ_STATE.SILENCE;
      // The silence phase starts at 4 seconds; the whole call lasts about 4 + 5 = 9 seconds before
      // hanging up.
      m_timer = 4.0f;
    }

    public override bool HandleUseEvent(string s_event)
    {      
      return base.HandleUseEvent(s_event);
    }

    public override void HandleEvent(string s_event)
    {
      base.HandleEvent(s_event);
    }

    public override void Update(TimeSpan elapsed)
    {
      base.Update(elapsed);

      switch (m_seq_state)
      {
        case SEQ_STATE.SILENCE:
          m_timer -= (float)elapsed.TotalSeconds;
          
          if (m_timer <= 0)
          {
            m_seq_state = SEQ_STATE.FAMILY;
            m_timer = 5.0f;
          }
          break;

        case SEQ_STATE.FAMILY:
          m_timer -= (float)elapsed.TotalSeconds;

          if (m_timer <= 0)
          {
            m_seq_state = SEQ_STATE.HANGUP;
            m_game.PlaySound(m_hungup_sound, 1.0f);
            // HANGUP is set first, so the trigger is activated only once even if Update runs again
            // during the fade.
            m_game.ActivateTrigger(m_back_trigger);
          }
          break;

        default:
          break;
      }

    }

    public override void Draw(SpriteBatch SB)
    {
      base.Draw(SB);

      switch (m_seq_state)
      {
        case SEQ_STATE.SILENCE:
        {
          String s = "...";
          Vector2 v_size = m_game.m_hud.m_font2.MeasureString(s);
          // Centers the caption horizontally and rests its bottom edge on TS_AREA.Bottom. For a
          // 1280-wide view and text 200 wide, x is (1280 - 200) / 2 = 540.
          Vector2 v_pos = new Vector2((Game.VIEW_RECT.Width - v_size.X) / 2, Game.TS_AREA.Bottom - v_size.Y);
          m_game.m_hud.DrawText2(SB, s, v_pos);

          break;
        }

      case SEQ_STATE.FAMILY:
        {
          String s = "... your ... family ... is ... dead ...";
          Vector2 v_size = m_game.m_hud.m_font2.MeasureString(s);
          Vector2 v_pos = new Vector2((Game.VIEW_RECT.Width - v_size.X) / 2, Game.TS_AREA.Bottom - v_size.Y);
          m_game.m_hud.DrawText2(SB, s, v_pos);
          break;
        }

        default:
          break;
      }

    }
  }
}
