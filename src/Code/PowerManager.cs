using System.Runtime.InteropServices;

namespace Cute_Timer.Code
{
    /// <summary>
    /// Holds the system awake while power saving is off, through SetThreadExecutionState.
    /// </summary>
    public class PowerManager
    {
        private const uint ES_CONTINUOUS = 0x80000000;
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        public static void PowerSaveOff()
        {
            SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED);
        }

        public static void PowerSaveOn()
        {
            SetThreadExecutionState(ES_CONTINUOUS);
        }
    }
}
