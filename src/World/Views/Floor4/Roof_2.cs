/*
 * The rooftop door view: a single door image, a down exit back to Roof_1, and a use hotspot over
 * the door. The hotspot activates a fade-to-black transition to Entrance_2 that plays the game's
 * door-open sound.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;

namespace Game.World.Views.Floor4
{
  class Roof_2 : View
  {
    public Roof_2(Game game, Area room) : base(game, room)
    {
      m_name = "Roof_2";
      m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Roof/door"));      
      
      m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
    }    

    public override void Setup()
    {
      m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Roof_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

      ViewTrigger VT = new ViewTrigger(m_game, this, m_room.GetView("Entrance_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
      VT.m_sound = m_game.m_door_open;
      // The view trigger is kept in m_triggers as well as being wrapped by the cursor trigger
      // below.
      m_triggers.Add(VT);

      // The door hotspot covers x 440 to 790 and y 70 to 720; using it fires the view trigger
      // above.
      CursorTrigger CT = new CursorTrigger(m_game, new Rectangle(440, 70, 350, 650), VT, Trigger.TRIGGER_TYPE.USE);
      m_triggers.Add(CT);      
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
    }
  }
}
