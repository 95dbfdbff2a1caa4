using System.IO;

namespace InstantKeyLibrary
{
    /// <summary>
    /// Creates the settings file that both programs share.
    /// </summary>
    public class CreatFile
    {
        /// <summary>
        /// The keys the programs read, with the defaults their readers use.
        /// </summary>
        private const string m_str_Defaults =
            "[DEFAULT]\r\nMODE=-1\r\nLANGID=-1\r\n\r\n[MODE6]\r\nHOUR=2\r\nMIN=0\r\nSTATUS=Shut Down\r\n";

        /// <summary>
        /// When the settings file is missing, creates its folder and the file; an existing file is
        /// left as it is.
        /// </summary>
        public void Creat()
        {
            if (File.Exists(Common.m_config))
            {
                return;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(Common.m_config));
            File.WriteAllText(Common.m_config, m_str_Defaults);
        }
    }
}
