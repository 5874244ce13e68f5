/*
 * A zoomed view of a box and a note on Floor3 that the player can pick up. Setup adds two use
 * triggers and two ViewItems over matching rectangles. It then hides either item at once if game
 * data says it was taken. Clicking an item asks the inventory to confirm the pickup, and the
 * confirmed Pickup event adds the item, stores the state and fades the item out. The lists
 * m_triggers and m_items are paired by index, with 0 for the box and 1 for the note.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using SGSCore;

namespace Game.World.Views.Floor3
{
    internal class Hallway_1_3 : View
    {
        public Hallway_1_3(Game game, Area room) : base(game, room)
        {
            m_name = "Hallway_1_3";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/vinkel1_speldosa_note_zoom_empty"));
     
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
            m_enable_navigator = false;
            m_hud_state = HUD.HUD_STATE.BACK;
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Setup()
        {
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            // The render-to-scene flag is set only on this view's back trigger, not on the other
            // close-ups' back triggers.
            m_back_trigger.m_render_to_scene = true;
            // Each trigger rectangle matches the rectangle of its ViewItem below, so clicks line
            // up with the drawn item.
            CursorTrigger trigger = new CursorTrigger(m_game, new Rectangle(770, 150, 250, 210), "Box01", Trigger.TRIGGER_TYPE.USE);
            trigger.m_activate_own = true;
            m_triggers.Add(trigger);
            trigger = new CursorTrigger(m_game, new Rectangle(280, 360, 250, 170), "Note02", Trigger.TRIGGER_TYPE.USE);
            trigger.m_activate_own = true;
            m_triggers.Add(trigger);

            
            ViewItem item = new ViewItem("Box01", m_game, m_room.m_CL, m_room.m_content_path + "Hallway/vinkel1_speldosa_note_zoom", new Rectangle(770, 150, 250, 210));
            // Items are added in the same order as the triggers. The Handle methods and pickup
            // cases depend on index 0 being the box and index 1 the note.
            m_items.Add(item);
            item = new ViewItem("Note02", m_game, m_room.m_CL, m_room.m_content_path + "Hallway/vinkel1_speldosa_note_zoom", new Rectangle(280, 360, 250, 170));
            m_items.Add(item);

            // Only "0" marks an item as taken. Any other value keeps it visible and clickable.
            if (m_game.m_game_data.GetState("Floor3.Hallway.ShowBox") == "0")
            {
                HandleBox01();
            }
            if (m_game.m_game_data.GetState("Floor3.Hallway.ShowNote") == "0")
            {
                HandleNote02();
            }
        }

        //triggers
        private void HandleBox01()
        {
            // The setup path uses RemoveItem, while the pickup path below calls FadeOutRemove on
            // the list entry.
            RemoveItem("Box01");
            m_triggers[0].m_enabled = false;
        }

        private void HandleNote02()
        {
            RemoveItem("Note02");
            m_triggers[1].m_enabled = false;
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            //remove item from view and make them "apear/disaper"

            switch (s_event)
            {
                // The trigger event names equal the item ids, so s_event is passed straight to
                // AskPickup.
                case "Box01": case "Note02":
                    {
                        // AskPickup does not add anything itself. AddItem is called only in the
                        // PickupBox01 and PickupNote02 cases.
                        m_game.m_inventory.AskPickup(s_event);
                        break;
                    }
                case "PickupBox01":
                    {
                        m_game.m_inventory.AddItem("Box01");
                        m_game.m_game_data.SetState("Floor3.Hallway.ShowBox", "0");

                        // Taking the box also sets state for other floors and the elevator. Note
                        // that Elevator.ShowHands is set to "2", not "1".
                        m_game.m_game_data.SetState("Floor3.Room2.ShadowAnim", "1");
                        m_game.m_game_data.SetState("Floor4.Roof.Crank01", "1");
                        m_game.m_game_data.SetState("Floor1.Reception.ShowSymbol", "1");
                        m_game.m_game_data.SetState("Floor1.Reception.Crank02", "1");
                        m_game.m_game_data.SetState("Elevator.ShowHands", "2");
                        m_game.m_game_data.SetState("Floor1.ShowFootsteps", "1");

                        // The elevator event is raised after its state is written, so a handler
                        // reading Elevator.ShowHands sees the new value.
                        m_game.HandleEvent("Elevator.onShowHands");
                        m_triggers[0].m_enabled = false;
                        m_game.onCursorOut();
                        m_items[0].FadeOutRemove();
                        // Scene 0 is reloaded with the same empty texture the constructor loaded,
                        // and each pickup case does the same.
                        m_scenes[0] = m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/vinkel1_speldosa_note_zoom_empty");
                       
                        break;
                    }
                case "PickupNote02":
                    {
                        m_game.m_inventory.AddItem("Note02");
                        m_game.m_game_data.SetState("Floor3.Hallway.ShowNote", "0");                                                
                        m_triggers[1].m_enabled = false;
                        m_game.onCursorOut();
                        m_items[1].FadeOutRemove();
                        m_scenes[0] = m_room.m_CL.LoadTexture(m_room.m_content_path + "Hallway/vinkel1_speldosa_note_zoom_empty");
                        break;
                    }
            }

            // Base handling runs after the switch for every event, handled or not.
            base.HandleEvent(s_event);
        }

    }
}
