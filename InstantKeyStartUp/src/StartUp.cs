/*
 * At startup, reads the saved instant-key mode from the INI configuration and passes the matching
 * value to NativeMethods.WriteToBios under the instant-key setting. Main first calls
 * CreatFile.Creat, then reads MODE from the DEFAULT section, compares it with each Common.MODE
 * value in turn, and writes 0 when none matches. Any exception is shown in a message box rather
 * than left unhandled.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using InstantKeyLibrary;

namespace InstantKeyStartUp
{
    class StartUp
    {
        /// <summary>
        /// Static instance opened on the same Common.m_config path; Main reads through its own
        /// local instance instead.
        /// </summary>
        public static IniFile g_config = new IniFile(Common.m_config);
        
        /// <summary>
        /// Windows Forms calls such as MessageBox.Show expect a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            int nWriteValue;

            // Creat is called before the configuration is read.
            CreatFile file = new CreatFile();
            file.Creat();

            IniFile config = new IniFile(Common.m_config);

            try
            {
                // Check mode
                nWriteValue = config.GetInt32("DEFAULT", "MODE", -1);

                // Example: a missing MODE key returns the default -1, no branch matches, and the
                // final else writes 0.
                if (nWriteValue == (int)Common.MODE.MUTE)
                {
                    // Write to BIOS Mode Mute
                    NativeMethods.WriteToBios(NativeMethods.m_int_InstantKey, NativeMethods.m_int_Mute);
                }
                else if (nWriteValue == (int)Common.MODE.SPLENDID)
                {
                    // Write to BIOS Mode Splendid
                    NativeMethods.WriteToBios(NativeMethods.m_int_InstantKey, NativeMethods.m_int_Splendid);
                }
                else if (nWriteValue == (int)Common.MODE.TOUCHPAD)
                {
                    // Write to BIOS Mode Touchpad
                    NativeMethods.WriteToBios(NativeMethods.m_int_InstantKey, NativeMethods.m_int_Touchpad);
                }
                else if (nWriteValue == (int)Common.MODE.DISPLAY_SWITCH)
                {
                    // Write to BIOS Mode Dispaly Switch
                    NativeMethods.WriteToBios(NativeMethods.m_int_InstantKey, NativeMethods.m_int_DisplaySwitch);
                }
                else if (nWriteValue == (int)Common.MODE.WIRELESS_CONSOLE)
                {
                    // Write to BIOS Mode Wireless Console
                    NativeMethods.WriteToBios(NativeMethods.m_int_InstantKey, NativeMethods.m_int_WirelessConsole);
                }
                else if (nWriteValue == (int)Common.MODE.PLAYPAUSE)
                {
                    // Write to BIOS Mode PlayPause
                    NativeMethods.WriteToBios(NativeMethods.m_int_InstantKey, NativeMethods.m_int_PlayPause);
                }
                else
                {
                    // Write to BIOS Mode None
                    NativeMethods.WriteToBios(NativeMethods.m_int_InstantKey, 0);
                }

            }
            catch (Exception ex)
            {
                // Only the exception message is shown; Main then returns normally.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
