/*
 * Writes each message to the console after the local time to the millisecond, as in 14:03:07.125.
 */
using System;

namespace TTL2ETHTest
{
    /// <summary>
    /// 日志：带时间写到控制台
    /// </summary>
    class Logger
    {
        public static void Log(string msg)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + msg);
        }
    }
}
