using System;
using System.IO;

namespace InstantKeyLibrary
{
    /// <summary>
    /// The user interface's strings in one language, loaded from that language's file.
    /// </summary>
    public class cls_Multi_lang
    {
        /// <summary>
        /// Folder beside the program that holds one file per language id, such as 0409.ini.
        /// </summary>
        private const string m_str_LangFolder = "Language";

        /// <summary>
        /// Section of a language file that holds its strings.
        /// </summary>
        private const string m_str_Section = "LANG";

        /// <summary>
        /// Language loaded when there is no file for the id asked for: English.
        /// </summary>
        private const string m_str_DefaultLanID = "0409";

        public bool isRightToLeft { get; private set; }
        public string Fun_n_CLOSE { get; private set; }
        public string Fun_n_MINIMIZE { get; private set; }
        public string Fun_n_AFTER { get; private set; }
        public string Fun_n_HOUR { get; private set; }
        public string Fun_n_MINUTE { get; private set; }
        public string Cat_n_CDT { get; private set; }
        public string Fun_n_SHUTDOWN { get; private set; }
        public string Fun_n_SLEEP { get; private set; }
        public string Fun_n_HIBERNATE { get; private set; }
        public string Fun_n_START { get; private set; }
        public string Fun_n_PAUSE { get; private set; }
        public string Fun_n_QUIT { get; private set; }

        /// <summary>
        /// Loads the strings of the language lanID, four hex digits such as "0409"; English where
        /// there is no file for it.
        /// </summary>
        public void get_all_lan(string lanID)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_str_LangFolder);
            string path = Path.Combine(folder, lanID + ".ini");
            if (!File.Exists(path))
            {
                path = Path.Combine(folder, m_str_DefaultLanID + ".ini");
            }

            IniFile lang = new IniFile(path);
            isRightToLeft = lang.GetInt32(m_str_Section, "RIGHT_TO_LEFT", 0) != 0;
            Fun_n_CLOSE = lang.GetString(m_str_Section, "Fun_n_CLOSE", "");
            Fun_n_MINIMIZE = lang.GetString(m_str_Section, "Fun_n_MINIMIZE", "");
            Fun_n_AFTER = lang.GetString(m_str_Section, "Fun_n_AFTER", "");
            Fun_n_HOUR = lang.GetString(m_str_Section, "Fun_n_HOUR", "");
            Fun_n_MINUTE = lang.GetString(m_str_Section, "Fun_n_MINUTE", "");
            Cat_n_CDT = lang.GetString(m_str_Section, "Cat_n_CDT", "");
            Fun_n_SHUTDOWN = lang.GetString(m_str_Section, "Fun_n_SHUTDOWN", "");
            Fun_n_SLEEP = lang.GetString(m_str_Section, "Fun_n_SLEEP", "");
            Fun_n_HIBERNATE = lang.GetString(m_str_Section, "Fun_n_HIBERNATE", "");
            Fun_n_START = lang.GetString(m_str_Section, "Fun_n_START", "");
            Fun_n_PAUSE = lang.GetString(m_str_Section, "Fun_n_PAUSE", "");
            Fun_n_QUIT = lang.GetString(m_str_Section, "Fun_n_QUIT", "");
        }
    }
}
