// Stand-in for UnityEngine.AudioSource: plays nothing, reads back silence.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public void GetOutputData(float[] samples, int channel)
        {
            // Silence here; Unity fills samples with the source's output.
            Array.Clear(samples, 0, samples.Length);
        }

        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            Array.Clear(samples, 0, samples.Length);
        }

        public float[] GetSpectrumData(int numSamples, int channel, FFTWindow window)
        {
            return new float[numSamples];
        }
    }
}
