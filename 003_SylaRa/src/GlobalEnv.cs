using System;
using System.Collections.Generic;
using System.Resources;

namespace SylaRa
{
    internal static class GlobalEnv
    {
        public const UInt32 LOCAL_MACHINE = 2147483650;

        /// <summary>
        /// ErrResult holds the last user-facing message, looked up by resource name through
        /// Manager.
        /// </summary>
        public static ResourceManager Manager;
        public static String ErrResult;
        /// <summary>
        /// Filled by Utility.CheckLocalIP; until then it is empty and no address counts as local.
        /// </summary>
        public static List<String> LocalIP;

        static GlobalEnv()
        {
            LocalIP = new List<string>();
            Manager = Resource_en_us.ResourceManager;
        }
    }
}
