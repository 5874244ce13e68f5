/*
 * Runs a floor-three hallway view that, besides navigation, reveals a hidden box and note and
 * plays two one-time events on entry. Setup builds five cursor triggers and two items in a fixed
 * order, and later code relies on those indices: triggers 3 and 4 belong to items 0 and 1. Reset
 * consumes state flags: one plays doll footsteps, and the other starts a footprint sequence.
 * Update advances that sequence each frame and Draw renders it over the scene, while player input
 * stays locked until the last print has faded. Clear disposes the sound instance and drops the
 * footstep data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.World;
using Game.World.Areas;
using Game.World.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Game.World.Views.Floor3
{
    #region Hallway_1
    class Hallway_1 : View
    {
        SoundEffect m_show_fs_sound;
        SoundEffect m_doll_steps_sound;
        /// <summary>
        /// A separate instance, so volume, pan and pitch can be set; the volume is set again on
        /// "VolumeChanged".
        /// </summary>
        SoundEffectInstance m_doll_steps_inst;
        Texture2D m_footsteps_texture;
        #region Footsteps
        /// <summary>
        /// One footprint: m_rect is its area in the footprint texture (doubled on screen), m_alpha
        /// runs from 0 up to at most 200, and m_fade_out marks that it has fully appeared and is
        /// now fading.
        /// </summary>
        class Footstep
        {
            public Rectangle m_rect;
            public float m_alpha;
            public Boolean m_fade_out;
            public Footstep(Rectangle r, float alpha)
            {
                m_rect = r;
                m_alpha = alpha;
                m_fade_out = false;
            }
        }
        List<Footstep> m_footsteps = new List<Footstep>();
        /// <summary>
        /// Set in Reset and cleared in Update once every print has appeared and faded.
        /// </summary>
        Boolean m_play_footsteps;
        /// <summary>
        /// Index of the print now fading in; prints appear one at a time in list order.
        /// </summary>
        int m_footstep_index = 0;
        /// <summary>
        /// Alpha units per second for the print fading in; fading prints use a fifth of it, and a
        /// new random value is drawn after each print.
        /// </summary>
        float m_fade_speed = 400.0f;
        #endregion

        public Hallway_1(Game game, Area room)
            : base(game, room)
        {
            m_name = "Hallway_1";
            m_scenes.Add(m_room.m_CL.LoadTexture(m_room.m_content_path + @"Hallway/vinkel1"));
            m_footsteps_texture = m_room.m_CL.LoadTexture(m_room.m_content_path + @"/Hallway/vinkel1_footsteps");
            m_fade_animation = new AlphaAnimation(game, 25, false, m_scenes[m_current_scene]);
            #region Create footsteps
            Footstep f;
            f = new Footstep(new Rectangle(334, 336, 14, 14), 0);
            m_footsteps.Add(f);
            f = new Footstep(new Rectangle(309, 328, 14, 10), 0);
            m_footsteps.Add(f);
            f = new Footstep(new Rectangle(324, 317, 12, 9), 0);
            m_footsteps.Add(f);
            f = new Footstep(new Rectangle(298, 309, 11, 9), 0);
            m_footsteps.Add(f);
            f = new Footstep(new Rectangle(316, 298, 10, 9), 0);
            m_footsteps.Add(f);
            f = new Footstep(new Rectangle(297, 290, 9, 7), 0);
            m_footsteps.Add(f);
            f = new Footstep(new Rectangle(304, 282, 8, 6), 0);
            m_footsteps.Add(f);
            f = new Footstep(new Rectangle(291, 275, 9, 7), 0);
            m_footsteps.Add(f);
            f = new Footstep(new Rectangle(270, 273, 9, 6), 0);
            m_footsteps.Add(f);
            f = new Footstep(new Rectangle(264, 267, 11, 6), 0);
            m_footsteps.Add(f);
            f = new Footstep(new Rectangle(236, 265, 10, 5), 0);
            m_footsteps.Add(f);
            f = new Footstep(new Rectangle(226, 259, 9, 6), 0);
            m_footsteps.Add(f);
            f = new Footstep(new Rectangle(202, 256, 10, 5), 0);
            m_footsteps.Add(f);
            #endregion
            m_show_fs_sound = m_room.m_CL.LoadSound(m_room.m_content_path + @"Hallway/Sound/footstep_sound");
            m_doll_steps_sound = m_room.m_CL.LoadSound(m_room.m_content_path + @"Hallway/Sound/doll_fotsteg");
            m_doll_steps_inst = m_doll_steps_sound.CreateInstance();
            // Volume is the sound setting times 0.05, so a setting of 10 gives 0.5; pan -1 is
            // fully left, and pitch 0.5 raises the sound half an octave.
            m_doll_steps_inst.Volume = m_game.m_game_settings.m_sound_volume * 0.1f * 0.5f;
            m_doll_steps_inst.Pan = -1.0f;
            m_doll_steps_inst.Pitch = 0.5f;
        }
        public override void Clear()
        {
            m_show_fs_sound = null;
            m_doll_steps_sound = null;
            if (m_doll_steps_inst != null)
            {
                // The instance was created here with CreateInstance, so it is disposed here; the
                // other references are only dropped.
                m_doll_steps_inst.Dispose();
                m_doll_steps_inst = null;
            }
            m_footsteps_texture = null;
            m_footsteps.Clear();
            m_footsteps = null;
            base.Clear();
        }
        public override void Setup()
        {
            m_right_trigger = new ViewTrigger(m_game, this, m_room.GetView("Room1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_right_trigger.m_render_to_scene = true;
            m_down_trigger = new ViewTrigger(m_game, this, m_room.GetView("Hallway_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            m_down_trigger.m_render_to_scene = true;
            // Trigger order: 0 zooms to Hallway_1_1, 1 uses the door to Room2_2, 2 zooms to
            // Hallway_1_2, 3 is the box and 4 is the note.
            ViewTrigger t = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1_1"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            t.m_render_to_scene = true;
            CursorTrigger c = new CursorTrigger(m_game, new Rectangle(910, 220, 70, 300), t, Trigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(c);
            t = new ViewTrigger(m_game, this, m_room.GetView("Room2_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_TO_BLACK);
            t.m_render_to_scene = true;
            c = new CursorTrigger(m_game, new Rectangle(390, 220, 70, 290), t, Trigger.TRIGGER_TYPE.USE);
            m_triggers.Add(c);
            t = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1_2"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            t.m_render_to_scene = true;
            c = new CursorTrigger(m_game, new Rectangle(0, 50, 370, 460), t, Trigger.TRIGGER_TYPE.ZOOM);
            m_triggers.Add(c);
            #region Create box item
            // The box and note triggers both lead to Hallway_1_3, start disabled and share their
            // rectangles with the items; each item is removed as soon as it is created, so it
            // stays hidden until revealed.
            t = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            t.m_render_to_scene = true;
            c = new CursorTrigger(m_game, new Rectangle(720, 540, 110, 90), t, Trigger.TRIGGER_TYPE.ZOOM);
            c.m_enabled = false;
            m_triggers.Add(c);
            ViewItem vi = new ViewItem("Box01", m_game, m_room.m_CL, m_room.m_content_path + @"Hallway/vinkel1_speldosa_note", new Rectangle(720, 540, 110, 90));
            vi.Remove();
            m_items.Add(vi);
            #endregion
            #region Create note item
            t = new ViewTrigger(m_game, this, m_room.GetView("Hallway_1_3"), ViewTrigger.VIEWTRIGGER_ANIM_TYPE.FADE_OUT);
            t.m_render_to_scene = true;
            c = new CursorTrigger(m_game, new Rectangle(530, 610, 110, 50), t, Trigger.TRIGGER_TYPE.ZOOM);
            c.m_enabled = false;
            m_triggers.Add(c);
            vi = new ViewItem("Note02", m_game, m_room.m_CL, m_room.m_content_path + @"Hallway/vinkel1_speldosa_note", new Rectangle(530, 610, 110, 50));
            vi.Remove();
            m_items.Add(vi);
            #endregion
            #region State check
            // Each flag is checked on its own, so each item returns to the scene with its trigger
            // enabled independently of the other.
            if (m_game.m_game_data.GetState("Floor3.Hallway.ShowBox") == "1")
            {
                m_items[0].m_state = ViewItem.VIEWITEM_STATE.SCENE;
                m_triggers[3].m_enabled = true;
            }
            if (m_game.m_game_data.GetState("Floor3.Hallway.ShowNote") == "1")
            {
                m_items[1].m_state = ViewItem.VIEWITEM_STATE.SCENE;
                m_triggers[4].m_enabled = true;
            }
            #endregion
        }
        public override void Reset()
        {
            base.Reset();
            #region State check
            //-- Dolls
            if (m_game.m_game_data.GetState("Floor3.Room2.RemoveDoll") == "1")
            {
                // A one-time request: it is cleared and turned into the lasting DollRemoved flag
                // before the event is broadcast, so the doll steps play only on the first entry
                // after it is set.
                m_game.m_game_data.SetState("Floor3.Room2.RemoveDoll", "0");
                m_game.m_game_data.SetState("Floor3.Room2.DollRemoved", "1");
                m_game.HandleEvent("Floor3.Room2.RemoveDoll");
                m_doll_steps_inst.Play();
            }
            //-- Footsteps
            if (m_game.m_game_data.GetState("Floor3.Hallway.ShowFootsteps") == "1")
            {
                // Starts the footprint sequence and locks the game (no cursor, input or inventory,
                // HUD hidden); Update undoes all of this and clears the flag once the last print
                // has faded.
                m_play_footsteps = true;
                m_game.m_show_cursor = false;
                m_game.m_input_enabled = false;
                m_game.m_inventory_enabled = false;
                m_game.m_hud.m_state = HUD.HUD_STATE.NONE;
                m_game.m_inventory.m_state = Inventory.Inventory.INVENTORY_STATE.DISABLED;
                m_game.PlaySound(m_show_fs_sound, 0.7f);
            }
            #endregion
        }
        /// <summary>
        /// Each handler removes its item from the scene and disables the matching trigger: 3 for
        /// the box, 4 for the note.
        /// </summary>
        void HandleBox01()
        {
            RemoveItem("Box01");
            m_triggers[3].m_enabled = false;
        }
        void HandleNote02()
        {
            RemoveItem("Note02");
            m_triggers[4].m_enabled = false;
        }
        public override Boolean HandleUseEvent(string s_event)
        {
            return base.HandleUseEvent(s_event);
        }
        public override void HandleEvent(string s_event)
        {
            switch (s_event)
            {
                case "PickupBox01":
                    {
                        HandleBox01();
                        m_scenes[0] = m_room.m_CL.LoadTexture(m_room.m_content_path + @"Hallway/vinkel1");
                    }
                    break;
                case "PickupNote02":
                    {
                        HandleNote02();
                        m_scenes[0] = m_room.m_CL.LoadTexture(m_room.m_content_path + @"Hallway/vinkel1");
                    }
                    break;
                case "VolumeChanged":
                    {
                        // Same formula as the constructor, so the doll steps follow the volume
                        // setting.
                        m_doll_steps_inst.Volume = m_game.m_game_settings.m_sound_volume * 0.1f * 0.5f;
                    }
                    break;
                case "Floor3.Hallway_1.onShowBox":
                    {
                        // Reveals both items and enables triggers 3 and 4 together; the ShowBox
                        // and ShowNote flags are not read here.
                        m_items[0].m_state = ViewItem.VIEWITEM_STATE.SCENE;
                        m_items[1].m_state = ViewItem.VIEWITEM_STATE.SCENE;
                        m_triggers[3].m_enabled = true;
                        m_triggers[4].m_enabled = true;
                    }
                    break;
            }
            base.HandleEvent(s_event);
        }
        public override void Update(TimeSpan elapsed)
        {
            base.Update(elapsed);
            #region Footsteps
            if (m_play_footsteps == true)
            {
                // Set false again on every frame while the sequence runs.
                m_game.m_show_cursor = false;
                //-- Show footsteps
                if (m_footstep_index < m_footsteps.Count)
                {
                    // At speed 400 a print reaches the cap of 200 after 0.5 s; it is then marked
                    // to fade, the next print starts, and GetRandom(400, 800) supplies the new
                    // speed.
                    m_footsteps[m_footstep_index].m_alpha += (float)elapsed.TotalSeconds * m_fade_speed;
                    if (m_footsteps[m_footstep_index].m_alpha >= 200)
                    {
                        m_footsteps[m_footstep_index].m_alpha = 200;
                        m_footsteps[m_footstep_index].m_fade_out = true;
                        m_footstep_index++;
                        m_fade_speed = m_game.GetRandom(400, 800);
                    }
                }
                //-- Fade footsteps
                Boolean b_footsteps_faded = true;
                for (int i = 0; i < m_footsteps.Count; i++)
                {
                    if (m_footsteps[i] != null && m_footsteps[i].m_fade_out == true)
                    {
                        // At speed 500 a print fades by 100 per second, so it takes 2 s from 200.
                        // The speed is shared, so each new value also changes how fast earlier
                        // prints fade. Prints not yet shown are skipped and do not hold up the end
                        // check.
                        m_footsteps[i].m_alpha -= (float)elapsed.TotalSeconds * m_fade_speed * 0.2f;
                        if (m_footsteps[i].m_alpha <= 0)
                        {
                            m_footsteps[i].m_alpha = 0;
                        }
                        else
                        {
                            b_footsteps_faded = false;
                        }
                    }
                }
                // Ends only when every print has appeared and every fading one has reached 0. Then
                // input returns, the flag is reset so the sequence does not replay, and the HUD
                // fades back in as the navigator.
                if (m_footstep_index >= m_footsteps.Count)
                {
                    if (b_footsteps_faded == true)
                    {
                        m_play_footsteps = false;
                        m_game.m_show_cursor = true;
                        m_game.m_input_enabled = true;
                        m_game.m_inventory_enabled = true;
                        m_game.m_game_data.SetState("Floor3.Hallway.ShowFootsteps", "0");
                        m_game.m_hud.m_state = HUD.HUD_STATE.NAVIGATOR;
                        m_game.m_hud.FadeIn();
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Copies the print's area from the footprint texture to double its position and size, e.g.
        /// (334,336,14,14) becomes (668,672,28,28). The clamping in Update keeps m_alpha within 0
        /// to 200, so it fits the byte.
        /// </summary>
        void DrawFootstep(SpriteBatch SB, int index)
        {
            SB.Begin(SpriteBlendMode.AlphaBlend);
            SB.Draw(m_footsteps_texture,
                new Rectangle(m_footsteps[index].m_rect.X * 2, m_footsteps[index].m_rect.Y * 2, m_footsteps[index].m_rect.Width * 2, m_footsteps[index].m_rect.Height * 2),
                m_footsteps[index].m_rect,
                new Color(255, 255, 255, (byte)m_footsteps[index].m_alpha));
            SB.End();
        }
        public override void Draw(SpriteBatch SB)
        {
            base.Draw(SB);
            #region Footsteps
            // Draws all thirteen prints every frame; prints not yet shown or fully faded have
            // alpha 0 and do not show.
            if (m_play_footsteps == true)
            {
                for (int i = 0; i < m_footsteps.Count; i++)
                {
                    DrawFootstep(SB, i);
                }
            }
            #endregion
        }
    }
    #endregion
}
