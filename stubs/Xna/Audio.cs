// Stand-in for XNA Framework 3.1: the audio engine, sound bank and wave bank. No audio files are
// read. Playing a cue prints `cue NAME` on standard output.

namespace Microsoft.Xna.Framework.Audio
{
    public struct AudioCategory
    {
        /// <summary>
        /// Cues print the same at any volume.
        /// </summary>
        public void SetVolume(float volume)
        {
        }
    }

    public class AudioEngine
    {
        public AudioEngine(string settingsFile)
        {
        }

        public AudioCategory GetCategory(string name)
        {
            return new AudioCategory();
        }

        public void Update()
        {
        }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine audioEngine, string filename)
        {
        }

        public void PlayCue(string name)
        {
            InputDriver.Print("cue " + name);
        }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename)
        {
        }
    }
}
