// Plain stand-in for Unity's engine (UnityEngine): audio clips, audio sources and the DSP clock.
// Headless: nothing is heard, but playback state, play position and the sample data are real.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public enum FFTWindow
    {
        Rectangular
    }

    /// <summary>Sound data read from a .wav file (PCM 8 or 16 bit), kept as interleaved floats.</summary>
    public class AudioClip : Object
    {
        private readonly float[] m_data;

        private AudioClip(string name, float[] data, int channels, int frequency)
        {
            this.name = name;
            m_data = data;
            this.channels = channels;
            this.frequency = frequency;
            samples = channels > 0 ? data.Length / channels : 0;
        }

        public int channels { get; private set; }

        public int frequency { get; private set; }

        /// <summary>Sample frames per channel.</summary>
        public int samples { get; private set; }

        public float length
        {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }

        /// <summary>The sample of one channel at a frame; 0 outside the clip.</summary>
        internal float Sample(long frame, int channel)
        {
            if (frame < 0 || frame >= samples)
            {
                return 0f;
            }
            return m_data[frame * channels + Math.Min(Math.Max(channel, 0), channels - 1)];
        }

        /// <summary>Reads a RIFF/WAVE file; returns null (and logs) when it is not PCM 8/16 bit.</summary>
        internal static AudioClip FromWav(string name, byte[] bytes)
        {
            if (bytes.Length < 12 || Encoding.ASCII.GetString(bytes, 0, 4) != "RIFF"
                || Encoding.ASCII.GetString(bytes, 8, 4) != "WAVE")
            {
                Debug.LogError("AudioClip: " + name + " is not a RIFF/WAVE file");
                return null;
            }
            int channels = 0, rate = 0, bits = 0, format = 0;
            int pos = 12;
            while (pos + 8 <= bytes.Length)
            {
                string id = Encoding.ASCII.GetString(bytes, pos, 4);
                long size = BitConverter.ToUInt32(bytes, pos + 4);
                int body = pos + 8;
                size = Math.Min(size, bytes.Length - body);
                if (id == "fmt " && size >= 16)
                {
                    format = BitConverter.ToUInt16(bytes, body);
                    channels = BitConverter.ToUInt16(bytes, body + 2);
                    rate = BitConverter.ToInt32(bytes, body + 4);
                    bits = BitConverter.ToUInt16(bytes, body + 14);
                }
                else if (id == "data")
                {
                    // 1 = PCM, 0xFFFE = extensible (PCM by its bit depth).
                    if ((format != 1 && format != 0xFFFE) || (bits != 8 && bits != 16) || channels < 1 || rate < 1)
                    {
                        Debug.LogError("AudioClip: " + name + " is not PCM 8/16 bit (format " + format + ", " + bits + " bits)");
                        return null;
                    }
                    int bytesPerSample = bits / 8;
                    int frames = (int)(size / (bytesPerSample * channels));
                    float[] data = new float[frames * channels];
                    for (int i = 0; i < data.Length; i++)
                    {
                        int at = body + i * bytesPerSample;
                        data[i] = bits == 8 ? (bytes[at] - 128) / 128f : BitConverter.ToInt16(bytes, at) / 32768f;
                    }
                    return new AudioClip(name, data, channels, rate);
                }
                pos = body + (int)size + (int)(size & 1);
            }
            Debug.LogError("AudioClip: " + name + " has no fmt/data chunk");
            return null;
        }
    }

    /// <summary>
    /// A playing device: position advances with AudioSettings.Advance (scaled by pitch), stops at the
    /// clip's end unless looping, and GetOutputData/GetSpectrumData read the clip at that position.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;

        private AudioClip m_clip;
        private double m_position;     // seconds into the clip
        private bool m_playing;        // playing, or scheduled to start
        private bool m_scheduled;      // waiting for AudioSettings.dspTime to reach m_startDsp
        private double m_startDsp;

        public AudioClip clip
        {
            get { return m_clip; }
            set
            {
                if (!ReferenceEquals(m_clip, value))
                {
                    // A new clip starts stopped, at its beginning.
                    m_playing = false;
                    m_scheduled = false;
                    m_position = 0;
                }
                m_clip = value;
            }
        }

        /// <summary>True while playing and while a scheduled start is pending; false when paused or stopped.</summary>
        public bool isPlaying
        {
            get { return m_playing; }
        }

        public float time
        {
            get { return (float)m_position; }
            set
            {
                float length = m_clip != null ? m_clip.length : 0f;
                m_position = Math.Max(0f, Math.Min(value, length));
            }
        }

        /// <summary>Starts at the current position (0 after Stop, where it was after Pause); restarts if already playing.</summary>
        public void Play()
        {
            if (m_clip == null)
            {
                return;
            }
            if (m_playing && !m_scheduled)
            {
                m_position = 0;
            }
            m_playing = true;
            m_scheduled = false;
        }

        public void PlayScheduled(double dspTime)
        {
            if (m_clip == null)
            {
                return;
            }
            if (m_playing && !m_scheduled)
            {
                m_position = 0;
            }
            m_playing = true;
            m_scheduled = true;
            m_startDsp = dspTime;
        }

        public void PlayDelayed(float delay)
        {
            PlayScheduled(AudioSettings.dspTime + delay);
        }

        public void Pause()
        {
            m_playing = false;
            m_scheduled = false;
        }

        public void Stop()
        {
            m_playing = false;
            m_scheduled = false;
            m_position = 0;
        }

        /// <summary>Moves the play position from one DSP time to the next.</summary>
        internal void Advance(double fromDsp, double toDsp)
        {
            if (!m_playing)
            {
                return;
            }
            if (m_clip == null || !enabled || !gameObject.activeInHierarchy)
            {
                // A disabled or inactive source falls silent, as in Unity.
                Stop();
                return;
            }
            if (m_scheduled)
            {
                if (toDsp < m_startDsp)
                {
                    return;
                }
                fromDsp = Math.Max(fromDsp, m_startDsp);
                m_scheduled = false;
            }
            m_position += (toDsp - fromDsp) * pitch;
            double length = m_clip.length;
            if (m_position >= length || m_position < 0)
            {
                if (loop && length > 0)
                {
                    m_position = ((m_position % length) + length) % length;
                }
                else
                {
                    Stop();
                }
            }
        }

        /// <summary>True when samples are being output now (playing, started, audible).</summary>
        private bool Audible
        {
            get { return m_playing && !m_scheduled && !mute && m_clip != null; }
        }

        /// <summary>The output sample of a channel a number of output samples before the play position.</summary>
        private float OutputSample(int before, int channel)
        {
            double frame = m_position * m_clip.frequency - before * pitch;
            long index = (long)Math.Floor(frame);
            if (loop && m_clip.samples > 0)
            {
                index = ((index % m_clip.samples) + m_clip.samples) % m_clip.samples;
            }
            return m_clip.Sample(index, channel) * volume;
        }

        /// <summary>The last samples.Length output samples of a channel, ending at the play position.</summary>
        public void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples, 0, samples.Length);
            if (!Audible)
            {
                return;
            }
            int n = samples.Length;
            for (int i = 0; i < n; i++)
            {
                samples[i] = OutputSample(n - i, channel);
            }
        }

        /// <summary>
        /// Magnitudes of samples.Length frequency bins from a transform of the last 2 * samples.Length
        /// output samples (a sine of amplitude A gives A/2 in its bin). The length must be a power of two.
        /// </summary>
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            Array.Clear(samples, 0, samples.Length);
            int n = samples.Length;
            if (n < 1 || (n & (n - 1)) != 0)
            {
                Debug.LogError("GetSpectrumData: the array length must be a power of two");
                return;
            }
            if (!Audible)
            {
                return;
            }
            int size = 2 * n;
            double[] re = new double[size];
            double[] im = new double[size];
            bool silent = true;
            for (int i = 0; i < size; i++)
            {
                re[i] = OutputSample(size - i, channel);
                silent &= re[i] == 0;
            }
            if (silent)
            {
                return;
            }
            Fft(re, im);
            for (int k = 0; k < n; k++)
            {
                samples[k] = (float)(Math.Sqrt(re[k] * re[k] + im[k] * im[k]) / size);
            }
        }

        /// <summary>In-place radix-2 Fourier transform (length a power of two).</summary>
        private static void Fft(double[] re, double[] im)
        {
            int n = re.Length;
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1)
                {
                    j ^= bit;
                }
                j ^= bit;
                if (i < j)
                {
                    double t = re[i]; re[i] = re[j]; re[j] = t;
                    t = im[i]; im[i] = im[j]; im[j] = t;
                }
            }
            for (int len = 2; len <= n; len <<= 1)
            {
                double angle = -2 * Math.PI / len;
                for (int start = 0; start < n; start += len)
                {
                    for (int k = 0; k < len / 2; k++)
                    {
                        double wr = Math.Cos(angle * k), wi = Math.Sin(angle * k);
                        int a = start + k, b = a + len / 2;
                        double xr = re[b] * wr - im[b] * wi;
                        double xi = re[b] * wi + im[b] * wr;
                        re[b] = re[a] - xr; im[b] = im[a] - xi;
                        re[a] += xr; im[a] += xi;
                    }
                }
            }
        }
    }

    /// <summary>The audio clock. The frame loop calls Advance each frame; Engine.Reset calls ResetClock.</summary>
    public static class AudioSettings
    {
        public static double dspTime { get; private set; }

        /// <summary>Moves dspTime by dt and every playing AudioSource with it.</summary>
        internal static void Advance(float dt)
        {
            double from = dspTime;
            dspTime += dt;
            List<AudioSource> sources = new List<AudioSource>();
            foreach (GameObject go in Engine.AllObjects)
            {
                sources.AddRange(go.GetComponents<AudioSource>());
            }
            foreach (AudioSource source in sources)
            {
                source.Advance(from, dspTime);
            }
        }

        internal static void ResetClock()
        {
            dspTime = 0;
        }
    }
}
