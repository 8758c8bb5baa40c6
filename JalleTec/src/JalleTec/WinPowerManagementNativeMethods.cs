/*
 * Declares kernel32's SetThreadExecutionState. Passing ES_CONTINUOUS with ES_SYSTEM_REQUIRED keeps
 * the system awake until the state is changed again.
 */
using System;
using System.Runtime.InteropServices;

namespace JalleTec
{
    /// <summary>
    /// 电源管理（kernel32）：程序运行期间阻止系统睡眠
    /// </summary>
    public static class WinPowerManagementNativeMethods
    {
        public const uint ES_CONTINUOUS = 0x80000000;
        public const uint ES_SYSTEM_REQUIRED = 0x00000001;

        [DllImport("kernel32.dll")]
        public static extern uint SetThreadExecutionState(uint esFlags);
    }
}
