/*
 * Checks the Ini.IniFile reader and writer on a temporary file. Section and key names match
 * without regard to case. A new key goes at the end of its section, ahead of the blank line. A new
 * section goes at the end of the file. A missing key, section or file reads as an empty string.
 */
using System.IO;
using Xunit;

namespace SELDALIX.Tests
{
    public class IniTests
    {
        [Fact]
        public void Values_are_replaced_or_added_and_missing_ones_read_empty()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "[MB]", "portName=COM1", "", "[FILE]", "Language=en" });
            Ini.IniFile ini = new Ini.IniFile(path);
            ini.IniWriteValue("mb", "portName", "COM7");
            ini.IniWriteValue("MB", "portRate", "19200");
            ini.IniWriteValue("COMM", "PORT", "COM7");
            Assert.Equal(new[] { "[MB]", "portName=COM7", "portRate=19200", "", "[FILE]", "Language=en", "[COMM]", "PORT=COM7" },
                File.ReadAllLines(path));
            Assert.Equal("19200", ini.IniReadValue("MB", "PORTRATE"));
            // portName exists only under [MB], so reading it from [FILE] gives an empty string
            // rather than the [MB] value.
            Assert.Equal("", ini.IniReadValue("FILE", "portName"));
            // A path that does not exist reads empty rather than throwing.
            Assert.Equal("", new Ini.IniFile(path + ".absent").IniReadValue("MB", "portName"));
            File.Delete(path);
        }
    }
}
