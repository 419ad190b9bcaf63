using System;
using System.Threading;

namespace ZaltebexUtils
{
    public static class Common
    {
        #region IsStoppedOrAborted
        /// <summary>
        /// True for no thread at all, and for a thread that has stopped or been aborted.
        /// </summary>
        public static bool IsStoppedOrAborted(this Thread thread)
        {
            return thread == null
                || (thread.ThreadState & (ThreadState.Stopped | ThreadState.Aborted)) != 0;
        }
        #endregion

        #region GetPercentageDouble
        /// <summary>
        /// The percentage that part is of whole, rounded to two decimals.
        /// </summary>
        public static double GetPercentageDouble(int part, double whole)
        {
            return Math.Round(part * 100 / whole, 2);
        }
        #endregion

        #region ToHHMMSS
        /// <summary>
        /// "HH:MM:SS"; a time not yet known (NaN or infinity) gives "99:99:99".
        /// </summary>
        public static string ToHHMMSS(this double seconds)
        {
            if (double.IsNaN(seconds) || double.IsInfinity(seconds))
                return "99:99:99";
            TimeSpan time = TimeSpan.FromSeconds(seconds);
            return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }
        #endregion
    }
}
