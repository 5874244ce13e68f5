/*
 * Shows the main office view with the phone, the paper puzzle and the vent, and draws overlays on
 * top of the scene that depend on game state. Setup builds the triggers and reads saved state and
 * the inventory to restore the puzzle answer and photo overlays. HandleEvent updates the same
 * flags as events arrive, and Update runs the stain animation after a failed puzzle attempt. Draw
 * paints whichever overlays the flags select. The paper area reaches its trigger through an event,
 * so this view can also reset the puzzle view.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game.World.Views.Floor3
{
    class MW_Office_1 : View
    {
        //triggers
        ViewTrigger m_puzzle02_trigger;

        //#puzzle02
        Texture2D m_stain;
        /// <summary>
        /// Fades in the stain texture. It is advanced and drawn only while m_draw_stain is set.
        /// </summary>
        AlphaAnimation m_stain_anim;
        bool m_draw_stain = false;

        Texture2D m_puzzle02_completed;
        /// <summary>
        /// Set once puzzle 2 is solved, either from saved state in Setup or from the completion
        /// event. No code in this class sets it back to false.
        /// </summary>
        bool m_show_puzzle02_answer = false;

        //#photo01
        Texture2D m_photo;
        /// <summary>
        /// The two photo handlers always set m_show_photo and m_hide_photo to opposite values, so
        /// at most one of the photo or empty-table overlays is drawn. Both start false, which
        /// leaves the bare scene.
        /// </summary>
        bool m_show_photo = false;

        Texture2D m_empty;
        bool m_hide_photo = false;

        public MW_Office_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "MW_Office_1";

            //#scenes
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_vinkel1"));
            
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);


            //#puzzle02
            m_stain = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_vinkel1_stain_450x20");
            m_stain_anim = new AlphaAnimation(m_game, 50, false, m_stain);

            m_puzzle02_completed = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_vinkel1_cipheranswer_460x80");


            //#photo01

            m_photo = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_table_photo_270x200");

            m_empty = m_room.m_CL.LoadTexture(m_room.m_content_path + "MW_Office/wallace_table_empty_270x200");
        }

        public override void Clear()
        {
            //#triggers
            if (m_puzzle02_trigger != null)
            {
                m_puzzle02_trigger.Clear();
                m_puzzle02_trigger = null;
            }

            //#puzzle02
            m_stain = null;
            if (m_stain_anim != null)
            {
                m_stain_anim.Clear();
                m_stain_anim = null;
            }
            m_puzzle02_completed = null;
            m_photo = null;
            m_empty = null;

            // The view's own triggers, animation and textures are released before base.Clear.
            base.Clear();
        }

        public override void Setup()
        {
            //setup triggers
            //down
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_down_trigger.m_render_to_scene = true;

            //phone
            ViewTrigger view_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            view_trigger.m_render_to_scene = true;
            CursorTrigger zoom_trigger = new CursorTrigger(m_game, new Rectangle(430, 384, 282, 70), view_trigger, Trigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(zoom_trigger);

            //paper
            m_puzzle02_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_puzzle02_trigger.m_render_to_scene = true;
            // A click here raises MW_Office_1.onPuzzle02 instead of firing a trigger. HandleEvent
            // answers that event by activating m_puzzle02_trigger.
            zoom_trigger = new CursorTrigger(m_game, new Rectangle(926, 180, 130, 130), "MW_Office_1.onPuzzle02", Trigger.TRIGGER_TYPE.ZOOM);
            zoom_trigger.m_activate_own = true;
            m_triggers.Add(zoom_trigger);

            //vent
            view_trigger = new ViewTrigger(m_game, this, m_room.GetView("MW_Office_1_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            view_trigger.m_render_to_scene = true;
            zoom_trigger = new CursorTrigger(m_game, new Rectangle(990, 500, 290, 220), view_trigger, Trigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(zoom_trigger);


            if (m_game.m_game_data.GetState("Floor3.Puzzle02.Completed") == "1")
            {
                HandlePuzzle02Completed();
            }

            if (m_game.m_game_data.GetState("Floor3.Puzzle01.Completed") == "1")
            {
                HandlePuzzle01Completed();
            }

            // The inventory check runs last, so it wins over puzzle 1. For example, with puzzle 1
            // completed and Photo01 already held, HandlePuzzle01Completed turns the photo on and
            // HandlePhoto01 then switches to the empty table.
            if (m_game.m_inventory.FindItem("Photo01"))
            {
                HandlePhoto01();
            }
        }

        private void HandlePuzzle02Completed()
        {
            m_show_puzzle02_answer = true;
        }

        private void HandlePuzzle01Completed()
        {
            m_show_photo = true;
            m_hide_photo = false;
        }

        private void HandlePhoto01()
        {
            m_show_photo = false;
            m_hide_photo = true;
        }

        public override void Reset()
        {
            base.Reset();
            m_game.m_cursor.m_visible = true;

            // While the phone flag is "1", each reset raises the ringing event again, so the phone
            // view's handler can restart the ring sound.
            if (m_game.m_game_data.GetState("Floor3.MW_Office_1_2.PhoneRinging") == "1")
            {
                m_game.HandleEvent("Floor3.MW_Office_1_2.PhoneRinging");
            }
        }

        public override bool HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }

        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "MW_Office_1.onPuzzle02":
                    m_game.ActivateTrigger(m_puzzle02_trigger);
                    // The puzzle view is told to reset through the MW_Office_1_2.Reset event,
                    // right after the paper trigger is activated.
                    m_game.HandleEvent("MW_Office_1_2.Reset");
                    break;

                case "MW_Office_1.ShowPuzzle02Failed":
                    m_draw_stain = true;
                    m_stain_anim.Play();
                    // The paper area stays off while the stain plays, and Update turns it back on.
                    // Index 1 depends on the order Setup adds the triggers: phone, paper, vent.
                    m_triggers[1].m_enabled = false; //disable paper
                    break;
                case "MW_Office_1.onPuzzle02Completed":
                    m_show_puzzle02_answer = true;
                    break;
                case "Floor3.Puzzle01.onCompleted":
                    HandlePuzzle01Completed();
                    break;
                case "PickupPhoto01":
                    HandlePhoto01();
                    break;
            }

            base.HandleEvent(s_event);
        }

        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);

            //#puzzle02
            if (m_draw_stain == true)
            {
                m_stain_anim.Update(elapsed);
                // Once the stain animation reports stopped, the stain is no longer drawn and the
                // paper is clickable again. So a failed attempt blocks retries only for the length
                // of the animation.
                if (m_stain_anim.m_state == Animation2D.ANIM_STATE.ANIM_STATE_STOPPED)
                {
                    m_draw_stain = false;
                    m_triggers[1].m_enabled = true; //enable paper
                }
            }
        }

        public override void Draw(SpriteBatch SB)
        {
            // The scene is drawn first so every overlay below lands on top of it.
            base.Draw(SB);

            //#puzzle02
            if (m_draw_stain == true)
            {
                // The stain is drawn at twice its texture size, with its top-left corner at
                // 900,40. The answer and photo overlays below also double their textures.
                m_stain_anim.Draw(SB, new Rectangle(900, 40, m_stain.Width * 2, m_stain.Height * 2), new Rectangle(0, 0, m_stain.Width, m_stain.Height), Color.White);
            }
            if (m_show_puzzle02_answer == true)
            {
                // Each overlay opens its own alpha-blended batch and ends it before the next
                // overlay begins.
                SB.Begin(SpriteBlendMode.AlphaBlend);
                SB.Draw(m_puzzle02_completed, new Rectangle(920, 160, m_puzzle02_completed.Width * 2, m_puzzle02_completed.Height * 2), new Rectangle(0, 0, m_puzzle02_completed.Width, m_puzzle02_completed.Height), Color.White);
                SB.End();
            }

            //#photo01
            if (m_show_photo == true)
            {
                SB.Begin(SpriteBlendMode.AlphaBlend);
                SB.Draw(m_photo, new Rectangle(540, 400, m_photo.Width * 2, m_photo.Height * 2), new Rectangle(0, 0, m_photo.Width, m_photo.Height), Color.White);
                SB.End();
            }
            if (m_hide_photo == true)
            {
                SB.Begin(SpriteBlendMode.AlphaBlend);
                SB.Draw(m_empty, new Rectangle(540, 400, m_empty.Width * 2, m_empty.Height * 2), new Rectangle(0, 0, m_empty.Width, m_empty.Height), Color.White);
                SB.End();
            }
        }
    }
}
