/*
 * An inventory item that opens once when used from the examine view. On use it plays the model's
 * take animation and turns the model about its Y axis over about one second. The turn runs from
 * the rotation captured at Reset to one about 54 degrees further on. onExamineUse sets the start
 * and end matrices and blocks rotation input; Update then blends between them each frame and turns
 * rotation input back on once the blend reaches 1. Reset must run before the first use so that the
 * starting rotation comes from the model.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Inventory.Items
{
    public class GreetingCard01 : Item
    {
        public const string ID = "GreetingCard01";

        /// <summary>
        /// True once the card has been opened; further uses do nothing until Reset clears it.
        /// </summary>
        bool m_open;
        bool m_rotate_open;
        /// <summary>
        /// Blend fraction from closed to open, advanced by elapsed seconds, so the turn lasts about
        /// one second.
        /// </summary>
        float m_rot_delta;
        Matrix m_start_rot = Matrix.Identity;
        Matrix m_close_rot = Matrix.Identity;
        Matrix m_open_rot = Matrix.Identity;

        public GreetingCard01(Game game, ContentManager CM)
            : base(game)
        {
            m_icon_large = CM.Load<Texture2D>("Inventory/Items/GreetingCard01/farewell_massage");
            m_icon_medium = CM.Load<Texture2D>("Inventory/Items/GreetingCard01/farewell_massage_medium");
            LoadExamineModel(CM, "Inventory/Items/GreetingCard01/Model/");
            m_name = "Farewell Message";
            m_desc = "A farewell message, found on the third floor.";
            m_id = ID;
        }

        public override void Reset()
        {
            m_open = false;
            m_model.PlayAnimation("Default Take");
            m_model.StopAnimation();

            // The model's current rotation becomes the closed pose that every later opening starts
            // from.
            m_start_rot = m_model.m_rot_matrix;

            m_rotate_open = false;
            // Label for the examine use action; onExamineUse empties it once the card is open.
            m_examine_use_text = "OPEN";
        }

        public override void onExamineUse()
        {
            if (m_open == false)
            {
                m_open = true;

                m_model.PlayAnimation("Default Take");

                m_close_rot = m_start_rot;
                m_model.m_rot_matrix = m_start_rot;

                // Angle is -1.5π/5 = -0.3π, about -54 degrees.
                m_open_rot = m_start_rot * Matrix.CreateRotationY((float)(-1.5f * Math.PI / 5.0f));
                m_rot_delta = 0.0f;
                m_rotate_open = true;

                // Player rotation of the examined model is blocked while the card turns, so input
                // cannot overwrite the matrix set each frame; Update restores it when the turn
                // ends.
                m_game.m_inventory.m_rotation_input = false;

                m_examine_use_text = "";
            }
        }

        public override void Update(TimeSpan elapsed)
        {
            // rotation
            if (m_rotate_open)
            {
                // At 60 frames per second each step adds about 0.0167, so the fraction passes 1
                // after about 60 frames.
                m_rot_delta += (float)elapsed.TotalSeconds * 1;
                if (m_rot_delta >= 1.0f)
                {
                    // The flag is cleared before this frame's blend, so the final pose is still
                    // written below.
                    m_rotate_open = false;
                    m_game.m_inventory.m_rotation_input = true;
                }

                // Matrix.Lerp blends entries rather than angles, so mid-turn axes are shorter than
                // unit length; they are normalized back into the matrix.
                m_model.m_rot_matrix = Matrix.Lerp(m_close_rot, m_open_rot, m_rot_delta);
                Vector3 B = m_model.m_rot_matrix.Backward; B.Normalize();
                Vector3 F = m_model.m_rot_matrix.Forward; F.Normalize();
                Vector3 L = m_model.m_rot_matrix.Left; L.Normalize();
                Vector3 R = m_model.m_rot_matrix.Right; R.Normalize();
                Vector3 U = m_model.m_rot_matrix.Up; U.Normalize();
                Vector3 D = m_model.m_rot_matrix.Down; D.Normalize();
                m_model.m_rot_matrix.Backward = B; m_model.m_rot_matrix.Right = R; m_model.m_rot_matrix.Up = U;
                m_model.UpdateTransform();
            }
        }
    }
}
