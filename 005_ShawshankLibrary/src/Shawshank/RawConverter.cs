using System;
using System.Collections.Generic;

namespace Shawshank
{
    /// <summary>
    /// Raw acceleration to epoch counts, this program's own rule (no integration rule is named by
    /// the units' code): per axis and epoch, the sum of the samples' absolute deviations from the
    /// epoch's mean, in milli-g, divided by the sample rate and rounded. Only whole epochs count.
    /// </summary>
    public static class RawConverter
    {
        /// <param name="samples">One array of three axes (milli-g) per sample.</param>
        public static List<AGDEpoch> ToEpochs(IList<double[]> samples, DateTime start, int sampleRate, int epochLengthInSeconds, int axes)
        {
            var epochs = new List<AGDEpoch>();
            int perEpoch = sampleRate * epochLengthInSeconds;
            for (int first = 0; perEpoch > 0 && first + perEpoch <= samples.Count; first += perEpoch)
            {
                var counts = new int[3];
                for (int axis = 0; axis < Math.Min(axes, 3); axis++)
                {
                    double mean = 0, deviation = 0;
                    for (int i = first; i < first + perEpoch; i++)
                        mean += samples[i][axis] / perEpoch;
                    for (int i = first; i < first + perEpoch; i++)
                        deviation += Math.Abs(samples[i][axis] - mean);
                    counts[axis] = (int)Math.Round(deviation / sampleRate);
                }
                epochs.Add(new AGDEpoch { Time = start.AddSeconds(epochs.Count * epochLengthInSeconds), Axis1 = counts[0], Axis2 = counts[1], Axis3 = counts[2] });
            }
            return epochs;
        }

        /// <summary>A unit's activity stream: three little-endian Int16 (milli-g) per sample.</summary>
        public static List<double[]> ReadActivity(byte[] bytes)
        {
            var samples = new List<double[]>();
            for (int i = 0; i + 6 <= bytes.Length; i += 6)
                samples.Add(new double[] { BitConverter.ToInt16(bytes, i), BitConverter.ToInt16(bytes, i + 2), BitConverter.ToInt16(bytes, i + 4) });
            return samples;
        }
    }
}
