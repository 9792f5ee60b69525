using System;
using System.IO;

namespace framework_library
{
    /// <summary>
    /// Failure handling shared by every control: the failure is written to the site's log file.
    /// </summary>
    public static class exception
    {
        #region METHODS

        /// <summary>
        /// Logs the exception with where it happened and the session object that was being worked on.
        /// </summary>
        public static void HandleException(string source, string method, Exception ex, object sessionObject, bool writeLog)
        {
            if (!writeLog) return;
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}: {3} [{4}]{5}", DateTime.Now, source, method,
                ex.Message, sessionObject == null ? "no session object" : sessionObject.ToString(), Environment.NewLine);
            lock (typeof(exception))
            {
                File.AppendAllText(utils.settingPath("logFile"), line);
            }
        }

        #endregion
    }
}
