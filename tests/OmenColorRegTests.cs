using Microsoft.Win32;
using Xunit;

namespace WpfApplication1.Tests
{
    public class OmenColorRegTests
    {
        private const string sProfile = "TyphonTestProfile";

        [Fact]
        public void ColourWrittenAsThePickerWritesReadsBackAsItSlices()
        {
            OmenColorReg SettingsReg = new OmenColorReg();
            try
            {
                // WriteFinalColor stores Convert.ToUInt32("FF8000", 16); the constructor slices
                // the text it reads back.
                SettingsReg.Write(sProfile, "Basic3", 0xFF8000);
                string hex = SettingsReg.Read("Basic3", sProfile);
                Assert.Equal("FF8000", hex.Substring(2, 6));
                Assert.Equal(0xFF8000, SettingsReg.o);

                // A small value is padded to six digits, so blue stays in the last two.
                SettingsReg.Write(sProfile, "Basic0", 0xFF);
                hex = SettingsReg.Read("Basic0", sProfile);
                Assert.Equal("0x0000FF", hex);
                Assert.Equal("FF", hex.Substring(6, 2));

                // A step is a subkey of the profile, apart from the profile's own values.
                SettingsReg.Write(sProfile + "\\ColorShow2", "Zone4", 0xC9FF);
                Assert.Equal("0x00C9FF", SettingsReg.Read("Zone4", sProfile + "\\ColorShow2"));
                SettingsReg.Read("Zone4", sProfile);
                Assert.Null(SettingsReg.o);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Typhon\\" + sProfile, false);
            }
        }

        [Fact]
        public void NothingStoredLeavesONullAndTheTextStillSlices()
        {
            OmenColorReg SettingsReg = new OmenColorReg();
            string hex = SettingsReg.Read("Basic5", "TyphonMissingProfile");
            Assert.Null(SettingsReg.o);
            Assert.Equal("000000", hex.Substring(2, 6));
        }
    }
}
