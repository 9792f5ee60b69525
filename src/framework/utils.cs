using System;
using System.Configuration;
using System.Globalization;
using System.Web;

namespace framework_library
{
    /// <summary>
    /// Helpers shared by the controls: session state, formatting and the site's settings.
    /// </summary>
    public static class utils
    {
        #region METHODS

        /// <summary>
        /// Removes the named object from the current session.
        /// </summary>
        public static void disposeSession(string name)
        {
            HttpContext.Current.Session.Remove(name);
        }

        /// <summary>
        /// True when the current session holds the named object.
        /// </summary>
        public static bool verifySession(string name)
        {
            return HttpContext.Current.Session[name] != null;
        }

        /// <summary>
        /// Formats a decimal value with two decimals, grouped in thousands when asked.
        /// </summary>
        public static string returnFormattedDecimal(string value, bool groupThousands)
        {
            decimal parsed = decimal.Parse(value);
            return parsed.ToString(groupThousands ? "#,##0.00" : "0.00");
        }

        /// <summary>
        /// Reads a date entered as dd/MM/yyyy.
        /// </summary>
        public static DateTime formatStringToDate(string value)
        {
            return DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A file path from web.config's appSettings: environment variables expanded, ~ mapped to the site.
        /// </summary>
        public static string settingPath(string key)
        {
            string path = Environment.ExpandEnvironmentVariables(ConfigurationManager.AppSettings[key]);
            return path.StartsWith("~") ? HttpRuntime.AppDomainAppPath + path.Substring(1).TrimStart('/') : path;
        }

        #endregion
    }
}
