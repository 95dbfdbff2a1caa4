using System;
using System.IO;

namespace InstantKeyLibrary
{
    /// <summary>
    /// What both programs share: the settings file and the modes it stores.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Full path of the one INI file that both programs read, in a folder of its own under the
        /// user's application-data folder.
        /// </summary>
        public static readonly string m_config = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "InstantKey", "InstantKey.ini");

        /// <summary>
        /// The values of <c>[DEFAULT] MODE</c>. Mode 6 is the count-down timer's (section MODE6),
        /// which has no function value of its own.
        /// </summary>
        public enum MODE
        {
            MUTE = 1,
            SPLENDID = 2,
            TOUCHPAD = 3,
            DISPLAY_SWITCH = 4,
            WIRELESS_CONSOLE = 5,
            PLAYPAUSE = 7
        }
    }
}
