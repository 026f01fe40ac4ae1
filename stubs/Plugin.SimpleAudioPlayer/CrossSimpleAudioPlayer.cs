// Stand-in for the Plugin.SimpleAudioPlayer package, which no registry here serves: only the members this app calls.
using System;

namespace Plugin.SimpleAudioPlayer
{
    /// <summary>The device's sound player.</summary>
    public static class CrossSimpleAudioPlayer
    {
        public static AudioPlayer Current { get; } = new AudioPlayer();
    }

    /// <summary>
    /// A player with no speaker behind it: it plays nothing, but keeps what a player keeps (the
    /// loaded sound, whether it is playing, the volume from 0 to 1).
    /// </summary>
    public sealed class AudioPlayer
    {
        string loaded;
        bool playing;
        double volume = 1;

        internal AudioPlayer() { }

        /// <summary>Whether a sound was started and not stopped (nothing reads it in the app; for a test host).</summary>
        public bool IsPlaying => playing;

        public double Volume
        {
            get => volume;
            set => volume = Math.Max(0, Math.Min(1, value));
        }

        /// <summary>Loads a sound by its file name, replacing (and stopping) the one loaded before.</summary>
        public void Load(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentException("A sound file name is needed.", nameof(fileName));
            playing = false;
            loaded = fileName;
        }

        public void Play()
        {
            if (loaded != null)
                playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
