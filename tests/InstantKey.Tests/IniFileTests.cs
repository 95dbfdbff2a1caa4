/*
 * Checks IniFile against files written to new temporary folders: sections and keys match whatever
 * their case and the spaces around them, a missing file, section or key gives the caller's
 * default, and GetInt32 throws for text that is not a number.
 */
using System;
using System.IO;
using InstantKeyLibrary;
using Xunit;

namespace InstantKey.Tests
{
    public class IniFileTests
    {
        private static IniFile WriteIni(string text)
        {
            // Each call makes its own temporary folder, so no test reads another's file.
            string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "settings.ini");
            File.WriteAllText(path, text);
            return new IniFile(path);
        }

        [Fact]
        public void SectionsAndKeysMatchWhateverTheirCase()
        {
            IniFile ini = WriteIni("[Default]\r\n mode = 3 \r\n[mode6]\r\nStatus=Sleep\r\n");

            Assert.Equal(3, ini.GetInt32("DEFAULT", "MODE", -1));
            Assert.Equal("Sleep", ini.GetString("MODE6", "STATUS", "Shut Down"));
        }

        [Fact]
        public void AMissingFileSectionOrKeyGivesTheDefault()
        {
            IniFile ini = WriteIni("[DEFAULT]\r\nLANGID=0409\r\n[MODE6]\r\nHOUR=5\r\n");

            Assert.Equal(-1, new IniFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini")).GetInt32("DEFAULT", "MODE", -1));
            Assert.Equal("Shut Down", ini.GetString("MODE7", "STATUS", "Shut Down"));
            Assert.Equal(-1, ini.GetInt32("DEFAULT", "MODE", -1));
            // HOUR is only under MODE6, so asking for it under DEFAULT gives the default 2; a key
            // counts only in its own section.
            Assert.Equal(2, ini.GetInt32("DEFAULT", "HOUR", 2));
        }

        [Fact]
        public void GetInt32ThrowsForAValueThatIsNotANumber()
        {
            IniFile ini = WriteIni("[DEFAULT]\r\nMODE=abc\r\n");

            Assert.Throws<FormatException>(() => ini.GetInt32("DEFAULT", "MODE", -1));
        }
    }
}
