// Part of a plain stand-in for the XNA 3.1 framework (XNA 3.1 cannot be had or run here),
// written for this project; it is not the real framework. This file: audio. Every sound is
// silent and zero seconds long, so a non-looped instance has finished as soon as it is played.
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public enum SoundState { Playing, Paused, Stopped }

    public sealed class SoundEffect : IDisposable
    {
        internal SoundEffect(string name) { Name = name; }

        public string Name { get; set; }
        /// <summary>
        /// Always zero in this stub; XNA's SoundEffect.Duration gives the length of the loaded
        /// sound.
        /// </summary>
        public TimeSpan Duration { get { return TimeSpan.Zero; } }
        public bool IsDisposed { get; private set; }

        public SoundEffectInstance CreateInstance()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
            return new SoundEffectInstance(this);
        }

        public bool Play() { return Play(1f, 0f, 0f); }

        public bool Play(float volume, float pitch, float pan)
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
            return true;
        }

        public void Dispose() { IsDisposed = true; }
    }

    public sealed class SoundEffectInstance : IDisposable
    {
        private float volume = 1f;

        internal SoundEffectInstance(SoundEffect parent) { State = SoundState.Stopped; }

        public SoundState State { get; private set; }
        public bool IsLooped { get; set; }
        public bool IsDisposed { get; private set; }
        public float Pitch { get; set; }
        public float Pan { get; set; }

        public float Volume
        {
            get { return volume; }
            set
            {
                if (value < 0f || value > 1f) throw new ArgumentOutOfRangeException("value", "Volume must be between 0 and 1.");
                volume = value;
            }
        }

        public void Play()
        {
            CheckDisposed();
            if (State == SoundState.Paused) Resume();
            else State = IsLooped ? SoundState.Playing : SoundState.Stopped;
        }

        public void Pause()
        {
            CheckDisposed();
            if (State == SoundState.Playing) State = SoundState.Paused;
        }

        public void Resume()
        {
            CheckDisposed();
            if (State == SoundState.Paused) State = IsLooped ? SoundState.Playing : SoundState.Stopped;
        }

        public void Stop() { Stop(true); }

        /// <summary>
        /// The immediate argument is ignored and the sound always stops at once; in XNA,
        /// Stop(false) lets the sound play its release before stopping.
        /// </summary>
        public void Stop(bool immediate)
        {
            CheckDisposed();
            State = SoundState.Stopped;
        }

        public void Dispose()
        {
            if (IsDisposed) return;
            State = SoundState.Stopped;
            IsDisposed = true;
        }

        private void CheckDisposed()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }
    }
}
