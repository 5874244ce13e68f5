/*
 * Shows one entrance view. It loads a single scene texture, a fade animation and a default
 * down-transition animation, then Setup builds cursor triggers in a fixed order, because
 * HandleFloor2Unlocked disables the trigger at index 0. Game state read in Setup
 * ("Elevator.ShowHands", "Floor2.Unlocked") and events handled later both decide which down
 * animation plays and which triggers stay active. The door transition is kept in a field and is
 * started from the "onEntranceDoor" event once "Floor2.Unlocked" is "1".
 */
using Microsoft.Xna.Framework;

namespace Game
{
    namespace World.Views.Floor2
    {
        internal class Entrance_1 : View
        {
            /// <summary>
            /// Stored so HandleEvent can start the door transition directly; Setup creates it and
            /// Clear drops the reference.
            /// </summary>
            private ViewTrigger m_door_trigger = null;

            public Entrance_1(Game game, Area room) : base(game, room)
            {
                m_name = "Entrance_1";

                // Becomes scene index 0, and the fade animation below wraps the texture at
                // m_current_scene, so this must be added first.
                m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Entrance/vinkel1"));

                m_fade_animation = new AlphaAnimation(game, 25u, false, m_scenes[m_current_scene]);

                // Default down transition; HandleShowHands may replace it during Setup.
                m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Entrance/Animations/View1to2/");
            }

            override public void Clear()
            {
                m_door_trigger = null;

                base.Clear();
            }

            override public void Reset()
            {
                base.Reset();
                
                m_game.m_update_cursor = true;
            }

            override public void Setup()
            {
                // Down navigation leads to Entrance_2 using m_down_animation as it stands after
                // Setup.
                m_down_trigger   = new ViewTrigger(m_game, this, m_room.GetView("Entrance_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.DOWN);

                ViewTrigger  vt  = new ViewTrigger(m_game, this, m_room.GetView("Entrance_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
                // Trigger 0 is a small zoom hotspot into Entrance_1_1. HandleFloor2Unlocked
                // disables it by index, so it must stay the first entry in m_triggers.
                CursorTrigger ct = new CursorTrigger(m_game, new Rectangle(760, 310, 40, 70), vt, Trigger.TRIGGER_TYPE.ZOOM_SMALL);
                m_triggers.Add(ct);

                // Trigger 1 is the door hotspot; it raises the "onEntranceDoor" event instead of
                // switching view itself.
                ct               = new CursorTrigger(m_game, new Rectangle(570, 190, 180, 390), "onEntranceDoor", Trigger.TRIGGER_TYPE.USE);
                ct.m_activate_own = true;
                m_triggers.Add(ct);

                m_door_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
                m_door_trigger.m_sound = m_game.m_door_open;
                m_triggers.Add(m_door_trigger);

                // Any non-empty ShowHands state replaces the down animation: "1" picks Hands, any
                // other non-empty value picks HandsArrow.
                if (m_game.m_game_data.GetState("Elevator.ShowHands")  != "")           HandleShowHands();
                // Reapplies the unlock when the view is set up again, so trigger 0 starts disabled
                // just as if "onFloor2Unlocked" had arrived.
                if (m_game.m_game_data.GetState("Floor2.Unlocked")     == "1")          HandleFloor2Unlocked(); 
            }

            private void HandleShowHands()
            {
                if ((m_game.m_game_data.GetState("Elevator.ShowHands")  == "1"))
                {
                    m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Elevator/Animations/Hands/"); 
                } else
                {
                    m_down_animation = (TextureAnimation)m_room.m_CL.GetContent(m_room.m_content_path + "Elevator/Animations/HandsArrow/");
                }
            }

            private void HandleFloor2Unlocked()
            {
                // Index 0 is the Entrance_1_1 zoom trigger, which is the first one Setup adds.
                m_triggers[0].m_enabled = false;
            }

            override public bool HandleUseEvent(string s_event)
            {
                return base.HandleUseEvent(s_event);
            }
            override public void HandleEvent(string s_event)
            {
                switch (s_event)
                {
                    case "onFloor2Unlocked": HandleFloor2Unlocked(); break;

                    case "onEntranceDoor":
                        {
                            // While locked, HUD text is shown with "onEntranceDoor2" as its second
                            // argument, which this switch answers below; once unlocked, the stored
                            // door trigger is handed to the game.
                            if (m_game.m_game_data.GetState("Floor2.Unlocked") != "1") m_game.m_hud.ShowText("Bluefield Studios", "onEntranceDoor2"); 
                            else {
                                m_game.ActivateTrigger(m_door_trigger);
                            }
                        }
                        break;

                    case "onEntranceDoor2" : m_game.m_hud.ShowText("It's locked."); break;
                }
                
                // Base handling runs after the switch for every event, including the ones handled
                // here.
                base.HandleEvent(s_event);
            }
        }
    }
}
