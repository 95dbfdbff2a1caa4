/*
 * Tests the start-up program and the firmware write path by running InstantKeyStartUp.exe under
 * mono inside a fresh temp folder, then reading back the file named by FIRMWARE_STUB_FILE.
 * RunStartUp builds the child's environment and requires a clean exit. The first test runs the
 * program twice and edits the generated settings between the runs. The second test calls
 * WriteToBios in-process after changing the current directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using InstantKeyLibrary;
using Xunit;

namespace InstantKey.Tests
{
    public class StartUpTests
    {
        /// <summary>
        /// Runs the built InstantKeyStartUp.exe under mono as a log-on would, with its home and the
        /// firmware stand-in's file in folder.
        /// </summary>
        private static void RunStartUp(string folder, string firmwareFile)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", Path.Combine(AppContext.BaseDirectory, "InstantKeyStartUp.exe"))
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
            };
            // HOME and XDG_CONFIG_HOME both point into folder, so the settings file the program
            // creates lands there, where the test later searches for it.
            start.Environment["HOME"] = folder;
            start.Environment["XDG_CONFIG_HOME"] = Path.Combine(folder, ".config");
            start.Environment["FIRMWARE_STUB_FILE"] = firmwareFile;
            start.Environment.Remove("DISPLAY");

            using (Process process = Process.Start(start))
            {
                // Waits at most 60000 ms, so a hung run fails the test instead of blocking it.
                Assert.True(process.WaitForExit(60000), "InstantKeyStartUp did not end");
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Fact]
        public void FirstRunCreatesTheSettingsAndWritesNoFunctionThenModeOneWritesMute()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string firmwareFile = Path.Combine(folder, "firmware.txt");

            RunStartUp(folder, firmwareFile);
            // Single throws if the first run left no .ini file, or more than one, anywhere under
            // folder.
            string settings = Directory.GetFiles(folder, "*.ini", SearchOption.AllDirectories).Single();
            Assert.Equal(NativeMethods.m_int_InstantKey + "=0\n", File.ReadAllText(firmwareFile));

            // If the settings text lacks MODE=-1, Replace changes nothing and the second run sees
            // the original mode.
            File.WriteAllText(settings, File.ReadAllText(settings).Replace("MODE=-1", "MODE=1"));
            RunStartUp(folder, firmwareFile);
            Assert.Equal(NativeMethods.m_int_InstantKey + "=" + NativeMethods.m_int_Mute + "\n", File.ReadAllText(firmwareFile));
        }

        [Fact]
        public void WriteToBiosThrowsWhenTheFirmwareReportsAFailure()
        {
            // With no FIRMWARE_STUB_FILE the stand-in writes firmware-stub.txt in the current
            // folder; a folder of that name makes the write fail.
            string folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "firmware-stub.txt"));
            // The current directory is process-wide, so the finally block restores it even when
            // the assertion fails.
            string previous = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try
            {
                Assert.Throws<InvalidOperationException>(() => NativeMethods.WriteToBios(NativeMethods.m_int_InstantKey, NativeMethods.m_int_Mute));
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
            }
        }
    }
}
