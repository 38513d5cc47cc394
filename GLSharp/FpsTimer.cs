using System;
using System.Diagnostics;
using System.Threading;

namespace GLSharp
{
    /// <summary>
    /// Paces frames at a set rate. WaitFrame waits until the next frame is due, or tells the
    /// caller to skip drawing when it is already late, and measures the real rate on the way.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FpsTimer
    {
        /// <summary>
        /// Length of one Stopwatch tick in milliseconds.
        /// </summary>
        public static readonly double MillisecondsPerTick = 1000.0 / Stopwatch.Frequency;

        private Stopwatch stopwatch = new Stopwatch();
        private float fps = 60f;
        private float realFps;
        private float cpuPower;
        private int skippedFrames;
        private bool toBeSkip;
        private bool disableWaitFrame;
        private FpstAccuracy accuracy = FpstAccuracy.Normal;
        // When the next frame is due, and when the last WaitFrame returned, in milliseconds.
        private double nextFrameTime;
        private double lastWaitEnd;
        // Frames drawn since countStart, for RealFps.
        private double countStart;
        private int frameCount;

        /// <summary>
        /// Time since Start, in milliseconds.
        /// </summary>
        public double ElapsedMilliseconds
        {
            get { return stopwatch.ElapsedTicks * MillisecondsPerTick; }
        }

        /// <summary>
        /// The rate aimed at, in frames per second.
        /// </summary>
        public float Fps
        {
            get { return fps; }
            set { fps = value; }
        }

        /// <summary>
        /// Frames drawn (not skipped) per second, measured over about one second.
        /// </summary>
        public float RealFps
        {
            get { return realFps; }
        }

        /// <summary>
        /// Time spent between the last two WaitFrame calls, as a share of one frame; above 1 the
        /// work does not fit in a frame.
        /// </summary>
        public float CpuPower
        {
            get { return cpuPower; }
        }

        public int SkippedFrames
        {
            get { return skippedFrames; }
        }

        /// <summary>
        /// True when the last WaitFrame found the frame already late, so it should not be drawn.
        /// </summary>
        public bool ToBeSkip
        {
            get { return toBeSkip; }
        }

        public FpstAccuracy Accuracy
        {
            get { return accuracy; }
            set { accuracy = value; }
        }

        /// <summary>
        /// When true (something else, such as vsync, paces the frames) WaitFrame neither waits nor
        /// skips.
        /// </summary>
        public bool DisableWaitFrame
        {
            get { return disableWaitFrame; }
            set { disableWaitFrame = value; }
        }

        public void Start()
        {
            stopwatch.Start();
            nextFrameTime = lastWaitEnd = countStart = ElapsedMilliseconds;
            frameCount = 0;
        }

        public void Stop()
        {
            stopwatch.Stop();
        }

        public void Reset()
        {
            stopwatch.Reset();
            nextFrameTime = lastWaitEnd = countStart = 0;
            frameCount = 0;
            skippedFrames = 0;
            realFps = 0;
            cpuPower = 0;
            toBeSkip = false;
        }

        /// <summary>
        /// Waits until the next frame is due. A frame less than one interval late is marked to be
        /// skipped so the next one is on time; one that is later than that restarts the schedule
        /// from now, so a scene that cannot keep up is drawn as fast as it can.
        /// </summary>
        public void WaitFrame()
        {
            double interval = 1000.0 / fps;
            double now = ElapsedMilliseconds;
            cpuPower = (float)((now - lastWaitEnd) / interval);
            nextFrameTime += interval;
            toBeSkip = false;
            if (disableWaitFrame || now > nextFrameTime + interval)
            {
                nextFrameTime = now;
            }
            else if (now > nextFrameTime)
            {
                toBeSkip = true;
                ++skippedFrames;
            }
            else
            {
                double rest;
                while ((rest = nextFrameTime - ElapsedMilliseconds) > 0)
                {
                    if (accuracy == FpstAccuracy.High && rest < 2)
                        Thread.Sleep(0);
                    else
                        Thread.Sleep(accuracy == FpstAccuracy.High ? 1 : (int)Math.Ceiling(rest));
                }
            }

            lastWaitEnd = ElapsedMilliseconds;
            if (!toBeSkip)
                ++frameCount;
            if (lastWaitEnd - countStart >= 1000)
            {
                realFps = (float)(frameCount * 1000 / (lastWaitEnd - countStart));
                countStart = lastWaitEnd;
                frameCount = 0;
            }
        }
    }
}
