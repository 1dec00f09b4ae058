/*
 * Reads the CachingTime app setting as an integer and falls back to 300 when the setting is
 * missing or not a whole number.
 */
using System.Configuration;

namespace HelloWorld.Code.Util
{
    public static class WebConfigSettings
    {
        public static int CachingTime
        {
            get
            {
                var cachingTimeString = ConfigurationManager.AppSettings["CachingTime"];
                int cachingTime;
                // Values such as "abc" or "1.5" fail TryParse and also get the default.
                if (string.IsNullOrEmpty(cachingTimeString) || !int.TryParse(cachingTimeString, out cachingTime))
                    return 300; // 5 Minutes standard caching

                return cachingTime;
            }
        }
    }
}
