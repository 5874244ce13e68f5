/*
 * Plays an Animation2D whose frames are cells cut from sprite sheets. Each frame is a sheet
 * texture plus a cell index, held in two parallel lists that are always appended to and cleared
 * together. UseCombinedFrames loads sheets to fill the lists, and AddAnimation copies entries from
 * another instance; both then refresh the base frame count. GetFrame turns the current frame index
 * into a source rectangle on its sheet.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SGSCore;

namespace Game
{
    /// <summary>
    /// An animation whose frames are cells of combined 4x4 sheets loaded from m_path + sheet
    /// index ("0", "1", ...). Frames of other animations can be appended.
    /// </summary>
    public class TextureAnimation : Animation2D
    {
        public bool m_frame_smoothing;

        SGSContentLoader m_CL;
        List<Texture2D> m_frame_textures = new List<Texture2D>();
        List<int> m_frame_cells = new List<int>();
        int m_cols = 1;
        int m_rows = 1;

        public TextureAnimation(Game game, SGSContentLoader CL, string path, uint type, bool reverse)
            : base(game, path, 0, reverse)
        {
            m_CL = CL;
            m_type = type;
        }

        public void UseCombinedFrames(int cols, int rows, int frames)
        {
            m_cols = cols;
            m_rows = rows;
            // Example: with cols 4, rows 4 and 20 frames, frames 0 to 15 use sheet m_path + "0",
            // and frames 16 to 19 use m_path + "1" as cells 0 to 3.
            int per_sheet = cols * rows;
            Texture2D sheet = null;
            for (int i = 0; i < frames; i++)
            {
                if (i % per_sheet == 0)
                    sheet = m_CL.LoadTexture(m_path + (i / per_sheet));
                m_frame_textures.Add(sheet);
                m_frame_cells.Add(i % per_sheet);
            }
            UpdateFrameCount();
        }

        /// <summary>
        /// Appends frames from..to (inclusive) of another animation.
        /// </summary>
        public void AddAnimation(TextureAnimation other, int from, int to)
        {
            if (other == null)
                return;
            // Indices past the other animation's frame count are skipped. GetFrame cuts copied
            // cells with this instance's m_cols and m_rows, not the other's.
            for (int i = from; i <= to && i < other.m_frame_textures.Count; i++)
            {
                m_frame_textures.Add(other.m_frame_textures[i]);
                m_frame_cells.Add(other.m_frame_cells[i]);
            }
            UpdateFrameCount();
        }

        void UpdateFrameCount()
        {
            m_num_frames = (uint)m_frame_textures.Count;
            // The end frame is the last index, or 0 when there are no frames.
            m_end_frame = m_num_frames > 0 ? m_num_frames - 1 : 0;
        }

        protected override Texture2D GetFrame(out Rectangle? source)
        {
            source = null;
            // Past the last frame, as after Clear, it returns no texture and a null source.
            if (m_current_frame >= m_frame_textures.Count)
                return null;
            Texture2D sheet = m_frame_textures[m_current_frame];
            int cell = m_frame_cells[m_current_frame];
            int w = sheet.Width / m_cols;
            int h = sheet.Height / m_rows;
            // Cells run row by row. On a 1024x1024 sheet with a 4x4 grid, cell 6 gives x = 6 % 4 *
            // 256 = 512, y = 6 / 4 * 256 = 256, and a 256x256 size.
            source = new Rectangle(cell % m_cols * w, cell / m_cols * h, w, h);
            return sheet;
        }

        public override void Clear()
        {
            base.Clear();
            m_frame_textures.Clear();
            m_frame_cells.Clear();
            m_CL = null;
        }
    }
}
