// Stand-in for Nice Vibrations (haptics plug-in): MMVibrationManager records the vibrations the
// game asks for and prints nothing; there is no device. The record is cleared when EngineLoop
// resets.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        /// <summary>The last haptic asked for with Haptic, or null when none was.</summary>
        public static HapticTypes? LastHaptic { get; private set; }
        public static int HapticCount { get; private set; }

        /// <summary>The last AndroidVibrate request.</summary>
        public static long LastVibrateMilliseconds { get; private set; }
        public static int LastVibrateAmplitude { get; private set; }
        public static int VibrateCount { get; private set; }

        public static int CancelCount { get; private set; }

        static MMVibrationManager()
        {
            EngineLoop.Resetting += Clear;
        }

        public static void Haptic(HapticTypes type)
        {
            LastHaptic = type;
            HapticCount++;
        }

        public static void AndroidVibrate(long milliseconds, int amplitude)
        {
            LastVibrateMilliseconds = milliseconds;
            LastVibrateAmplitude = amplitude;
            VibrateCount++;
        }

        public static void AndroidCancelVibrations()
        {
            CancelCount++;
        }

        static void Clear()
        {
            LastHaptic = null;
            HapticCount = 0;
            LastVibrateMilliseconds = 0;
            LastVibrateAmplitude = 0;
            VibrateCount = 0;
            CancelCount = 0;
        }
    }
}
