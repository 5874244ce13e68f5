/*
 * Draws one model on its own fixed camera and keeps clip timing beside it. A rotation set in
 * m_rot_matrix reaches the drawing only after UpdateTransform copies it into the world matrix.
 * Draw then places each mesh by its bone's absolute transform followed by that world matrix.
 * AnimationPlayer only counts time against a clip length taken from the model's Tag and switches
 * between PLAYING and STOPPED; nothing here poses bones from it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    /// <summary>
    /// The 3D model of an item on the examine screen, turned by m_rot_matrix, with its clips.
    /// </summary>
    public class ExamineModel
    {
        public Matrix m_rot_matrix = Matrix.Identity;
        public AnimationPlayer m_animation_player;

        Model m_model;
        Matrix m_world = Matrix.Identity;
        Matrix[] m_bones;

        public ExamineModel(Model model)
        {
            m_model = model;
            m_bones = new Matrix[model.Bones.Count];
            // A Tag that is not a name-to-length dictionary yields null, which the player replaces
            // with an empty one, so every clip then lasts no time.
            m_animation_player = new AnimationPlayer(model.Tag as IDictionary<string, TimeSpan>);
        }

        public void PlayAnimation(string clip)
        {
            PlayAnimation(clip, false);
        }

        public void PlayAnimation(string clip, bool loop)
        {
            m_animation_player.StartClip(clip, loop);
        }

        public void StopAnimation()
        {
            m_animation_player.Stop();
        }

        public void UpdateTransform()
        {
            m_world = m_rot_matrix;
        }

        public void Update(TimeSpan elapsed)
        {
            m_animation_player.Update(elapsed);
        }

        public void Draw(GraphicsDevice device)
        {
            // The absolute transforms are recopied on every draw, so bone changes made to the
            // model between frames show up.
            m_model.CopyAbsoluteBoneTransformsTo(m_bones);
            foreach (ModelMesh mesh in m_model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    // The bone transform comes first and the rotation second, so the whole model
                    // turns about the origin as one piece.
                    effect.World = m_bones[mesh.ParentBone.Index] * m_world;
                    effect.View = Matrix.CreateLookAt(new Vector3(0, 0, 5), Vector3.Zero, Vector3.Up);
                    // The camera sits five units along the z axis looking at the origin, with a 45
                    // degree field of view and the view's aspect ratio, 1280 / 720 ≈ 1.78.
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, Game.VIEW_RECT.Width / (float)Game.VIEW_RECT.Height, 0.1f, 100.0f);
                }
                mesh.Draw();
            }
        }
    }

    /// <summary>
    /// Times a model's clips, whose lengths come with the model; a clip the model lacks lasts no
    /// time.
    /// </summary>
    public class AnimationPlayer
    {
        public enum ANIMATION_STATE
        {
            PLAYING,
            STOPPED,
        };

        public ANIMATION_STATE m_state = ANIMATION_STATE.STOPPED;

        IDictionary<string, TimeSpan> m_clips;
        TimeSpan m_length;
        TimeSpan m_time;
        bool m_loop;

        public AnimationPlayer(IDictionary<string, TimeSpan> clips)
        {
            m_clips = clips ?? new Dictionary<string, TimeSpan>();
        }

        public void StartClip(string clip, bool loop)
        {
            // A missing clip leaves m_length at zero: without looping the next Update stops it,
            // and with looping it stays PLAYING and never wraps.
            m_clips.TryGetValue(clip, out m_length);
            m_time = TimeSpan.Zero;
            m_loop = loop;
            m_state = ANIMATION_STATE.PLAYING;
        }

        // Back to the first pose.
        public void Stop()
        {
            m_time = TimeSpan.Zero;
            m_state = ANIMATION_STATE.STOPPED;
        }

        public void Update(TimeSpan elapsed)
        {
            if (m_state != ANIMATION_STATE.PLAYING)
                return;
            m_time += elapsed;
            // Looping wraps by remainder: with a 2 s clip, a time of 2.5 s becomes 0.5 s.
            if (m_time < m_length)
                return;
            if (!m_loop)
                m_state = ANIMATION_STATE.STOPPED;
            else if (m_length > TimeSpan.Zero)
                m_time = TimeSpan.FromTicks(m_time.Ticks % m_length.Ticks);
        }
    }
}
