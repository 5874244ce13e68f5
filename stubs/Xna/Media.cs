// Part of a plain stand-in for the XNA 3.1 framework (XNA 3.1 cannot be had or run here),
// written for this project; it is not the real framework. This file: video. Every video is
// zero seconds long, so a non-looped player is Stopped right after Play.
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public enum MediaState { Stopped, Playing, Paused }

    public sealed class Video
    {
        internal Video() { }

        public TimeSpan Duration { get { return TimeSpan.Zero; } }
        public int Width { get { return 1280; } }
        public int Height { get { return 720; } }
    }

    public sealed class VideoPlayer : IDisposable
    {
        private Video video;

        public VideoPlayer() { State = MediaState.Stopped; }

        public bool IsLooped { get; set; }
        public bool IsDisposed { get; private set; }
        public MediaState State { get; private set; }

        public void Play(Video video)
        {
            CheckDisposed();
            if (video == null) throw new ArgumentNullException("video");
            this.video = video;
            State = IsLooped ? MediaState.Playing : MediaState.Stopped;
        }

        public void Stop()
        {
            CheckDisposed();
            State = MediaState.Stopped;
        }

        public void Pause()
        {
            CheckDisposed();
            if (State == MediaState.Playing) State = MediaState.Paused;
        }

        public void Resume()
        {
            CheckDisposed();
            if (State == MediaState.Paused) State = IsLooped ? MediaState.Playing : MediaState.Stopped;
        }

        public Texture2D GetTexture()
        {
            CheckDisposed();
            return new Texture2D(null, video == null ? 1280 : video.Width, video == null ? 720 : video.Height, null, "<video>");
        }

        public void Dispose()
        {
            IsDisposed = true;
            State = MediaState.Stopped;
        }

        private void CheckDisposed()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }
    }
}
