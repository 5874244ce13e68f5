/*
 * A desk close-up view with three pictures: cut-up pieces, an assembled photo and an empty desk.
 * Clicking the pieces asks whether to arrange them and, if so, opens the puzzle view
 * MW_Office_1_1_1. When the puzzle reports completion, the assembled photo shows and its pickup
 * area is enabled. Picking up the photo adds it to the inventory, sets two hallway state flags,
 * plays a melody and fades to the empty desk. Setup restores the right picture from the saved
 * puzzle state and the inventory contents.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game.World.Views.Floor3
{
    class MW_Office_1_1 : View
    {
        SoundEffect m_melody;

        /// <summary>
        /// Kept as a field, unlike the other view triggers, because the StartPuzzle event activates
        /// it later from HandleEvent; Clear releases it.
        /// </summary>
        ViewTrigger m_pieces_trigger;

        public MW_Office_1_1(Game game, Area room)
            : base(game, room)
        {
            // view name
            m_name = "MW_Office_1_1";

            // add scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_table_zoom_pieces"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_table_zoom_photo"));
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_table_zoom_empty"));

            // set up fade animation
            m_fade_animation = new AlphaAnimation(game, 25u, false, m_scenes[m_current_scene]);

            m_enable_navigator = false;

            m_hud_state = HUD.HUD_STATE.BACK;

            // load melody
            m_melody = m_room.m_CL.LoadSound(m_room.m_content_path + "MW_Office/Sound/speldosa_fromwallaceroom");
        }

        public override void Clear()
        {
            m_melody = null;

            if (m_pieces_trigger != null)
            {
                m_pieces_trigger.Clear();
                m_pieces_trigger = null;
            }

            base.Clear();
        }

        public override void Setup()
        {
            // set up back trigger
            m_back_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);

            m_pieces_trigger = new ViewTrigger(m_game, this, 
                m_room.GetView("MW_Office_1_1_1"), 
                ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);

            // set up puzzle trigger (start only, completed is handled by HandleEvent())
            CursorTrigger trigger = new CursorTrigger(m_game, new Rectangle(616, 320, 264, 220), "MW_Office_1_1.onPieces", Trigger.TRIGGER_TYPE.USE);
            trigger.m_activate_own = true;
            // HandlePuzzle01Completed and HandlePhoto01 address this trigger as m_triggers[0] and
            // the photo trigger below as m_triggers[1]. These two must therefore stay the first
            // ones added, in this order.
            m_triggers.Add(trigger);

            // set up photo pickup trigger
            trigger = new CursorTrigger(m_game, new Rectangle(680, 450, 226, 140), "Photo01", Trigger.TRIGGER_TYPE.USE);
            trigger.m_activate_own = true;
            // Off until the puzzle is complete, when HandlePuzzle01Completed enables it.
            trigger.m_enabled = false;
            m_triggers.Add(trigger);

            // cursor trigger for zoom in
            ViewTrigger view_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1_1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            trigger = new CursorTrigger(m_game, new Rectangle(320, 320, 180, 180), view_trigger, Trigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(trigger);

            // cursor trigger for Wallace's name
            trigger = new CursorTrigger(m_game, m_room.m_CL, m_room.m_content_path + "MW_Office/collision_wallace_sign", "MW_Office_1_1.onName", Trigger.TRIGGER_TYPE.ZOOM);
            trigger.m_activate_own = true;
            m_triggers.Add(trigger);

            // handle puzzle state
            if (m_game.m_game_data.GetState("Floor3.Puzzle01.Completed") == "1")
            {
                HandlePuzzle01Completed();
            }

            // handle photo01
            if (m_game.m_inventory.FindItem("Photo01"))
            {
                // Checked after the puzzle state, so when both hold, the empty desk picture and
                // two disabled triggers are the final result.
                HandlePhoto01();
            }
        }

        /// <summary>
        /// Scene 1 is the assembled photo: the pieces trigger goes off and the pickup trigger goes
        /// on.
        /// </summary>
        void HandlePuzzle01Completed()
        {
            ChangeScene(1);
            m_triggers[0].m_enabled = false;
            m_triggers[1].m_enabled = true;
        }

        /// <summary>
        /// Scene 2 is the empty desk: both triggers go off, so neither the puzzle nor the pickup
        /// can start again.
        /// </summary>
        void HandlePhoto01()
        {
            ChangeScene(2);
            m_triggers[0].m_enabled = false;
            m_triggers[1].m_enabled = false;
        }

        public override void Reset()
        {
            base.Reset();

            // make sure hud shows up
            m_game.m_input_enabled = true;
            m_game.m_inventory_enabled = true;
            m_game.m_update_cursor = true;
            m_game.m_show_cursor = true;
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "Photo01":
                    // A click here only passes the request to the inventory; the item itself is
                    // added in the PickupPhoto01 case.
                    m_game.m_inventory.AskPickup(s_event);
                    break;
                case "PickupPhoto01":
                    {
                        m_game.m_inventory.AddItem("Photo01");
                        m_game.m_game_data.SetState("Floor3.Hallway.ShowBox", "1");
                        m_game.m_game_data.SetState("Floor3.Hallway.ShowNote", "1");
                        m_game.HandleEvent("Floor3.Hallway_1.onShowBox");

                        // play melody from Wallace Room
                        m_game.PlaySound(m_melody, 0.3f, 1.0f, 0.0f);
                        // The same sound is started twice with different last two arguments, so
                        // both copies play layered.
                        m_game.PlaySound(m_melody, 0.3f, 0.75f, -0.2f);

			            // Captured before HandlePhoto01 switches to scene 2, so FadeFromScene
			            // fades out the photo picture that was showing.
			            int last_scene = m_current_scene;

                        HandlePhoto01();
                        m_game.onCursorOut();

                        FadeFromScene(last_scene);
                        break;
                    }
                case "MW_Office_1_1.onPieces":
                    m_game.m_hud.ShowAsk("It's a photo that has been cut to pieces.", "ARRANGE", "CANCEL",
                        "MW_Office_1_1.StartPuzzle", "MW_Office_1_1.CancelPuzzle");
                    break;
                case "MW_Office_1_1.StartPuzzle":
                    // activate zoom trigger for puzzle
                    m_game.ActivateTrigger(m_pieces_trigger);

                    // hide hud
                    m_game.m_hud.m_state = HUD.HUD_STATE.NONE;

                    // reset puzzle
                    m_game.HandleEvent("MW_Office_1_1_1.Reset");
                    break;
                case "Floor3.Puzzle01.onCompleted":
                    HandlePuzzle01Completed();
                    break;
                case "MW_Office_1_1.onName":
                    m_game.m_hud.ShowText("Martin Wallace ...", "MW_Office_1_1.onName2");
                    break;
                case "MW_Office_1_1.onName2":
                    m_game.m_hud.ShowText("This must be my office ... still, I can't remember any of this.");
                    break;
            }

            // Base handling runs after every case, whether or not this view recognised the event.
            base.HandleEvent(s_event);
        }
    }
}
