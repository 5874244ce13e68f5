/*
 * Shows a room view with three scene textures (indices 0 to 2) picked by ChangeScene according to
 * progress. Setup builds three zoom triggers whose indices are fixed by add order. It then replays
 * progress in a set order: GreetingCard01 in the inventory, then Screwdriver01, then the
 * "Floor3.Room2.DollRemoved" state, so the last condition that holds decides the result. Pickup
 * and removal events at runtime call the same handlers, which keeps the scene and the triggers in
 * step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    namespace World.Views.Floor3
    {
        internal class Room2_1 : View
        {
            public Room2_1(Game game, Area room) : base(game, room)
            {
                m_name = "Room2_1";

                m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room2/room2_vinkel1"));
                m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room2/room2_vinkel1_doll"));
                m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Room2/room2_vinkel1_doll_noscrewdriver"));

                // Built from the scene at m_current_scene at construction time, before Setup's
                // handlers change the scene.
                m_fade_animation    = new AlphaAnimation(game, 25u, false, m_scenes[m_current_scene]);
            }

            override public void Clear()
            {
                base.Clear();
            }

            override public void Setup()
            {
                m_left_trigger  = new ViewTrigger(m_game, this, m_room.GetView("Room2_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
                m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room2_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

                ViewTrigger vt  = new ViewTrigger(m_game, this, m_room.GetView("Room2_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
                // Trigger 0 takes its hit shape from a collision asset instead of a rectangle and
                // zooms to Room2_1_1; it stays disabled until a pickup handler enables it.
                CursorTrigger ct = new CursorTrigger(m_game, m_room.m_CL, m_room.m_content_path + "Room2/collision_room2_vinkel1_doll", vt, Trigger.TRIGGER_TYPE.ZOOM);
                ct.m_enabled = false;
                m_triggers.Add(ct);

                vt = new ViewTrigger(m_game, this, m_room.GetView("Room2_1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
                // Trigger 1 is a 150x140 rectangle at (400, 300) leading to Room2_1_2, disabled at
                // start.
                ct = new CursorTrigger(m_game, new Rectangle(400, 300, 150, 140), vt, Trigger.TRIGGER_TYPE.ZOOM);
                ct.m_enabled = false;
                m_triggers.Add(ct);

                vt = new ViewTrigger(m_game, this, m_room.GetView("Room2_1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
                // Trigger 2 has the same origin and target but is 300 tall and starts enabled. The
                // pickup handlers switch to trigger 1, and HandleRemoveDoll switches back to
                // trigger 2.
                ct = new CursorTrigger(m_game, new Rectangle(400, 300, 150, 300), vt, Trigger.TRIGGER_TYPE.ZOOM);
                m_triggers.Add(ct);

                // Example: with both items held and DollRemoved "1", the scene goes to 1, then 2,
                // then 0, and only trigger 2 ends enabled.
                if (m_game.m_inventory.FindItem("GreetingCard01"))
                {
                    HandleGreetingCard01();
                }

                if (m_game.m_inventory.FindItem("Screwdriver01"))
                {
                    HandleScrewdriver01();
                }

                if (m_game.m_game_data.GetState("Floor3.Room2.DollRemoved") == "1")
                {
                    HandleRemoveDoll();
                }
            }

            private void HandleGreetingCard01()
            {
                // Each handler sets all three flags, so the result does not depend on which
                // handler ran before it.
                ChangeScene(1);

                m_triggers[0].m_enabled = true;
                m_triggers[1].m_enabled = true;
                m_triggers[2].m_enabled = false;
            }

            private void HandleScrewdriver01()
            {
                ChangeScene(2);

                m_triggers[0].m_enabled = true;
                m_triggers[1].m_enabled = true;
                m_triggers[2].m_enabled = false;
            }

            private void HandleRemoveDoll()
            {
                ChangeScene(0);

                m_triggers[0].m_enabled = false;
                m_triggers[1].m_enabled = false;
                m_triggers[2].m_enabled = true;
            }

            override public bool HandleUseEvent(string s_event)
            {
                return base.HandleUseEvent(s_event);
            }
            override public void HandleEvent(string s_event)
            {
                switch (s_event)
                {
                    case "PickupGreetingCard01": HandleGreetingCard01(); break;
                    case "PickupScrewdriver01":  HandleScrewdriver01();  break;

                    case "Floor3.Room2.RemoveDoll": HandleRemoveDoll(); break;
                }

                // Base handling runs after the switch for every event.
                base.HandleEvent(s_event);
            }
        }
    }
}
