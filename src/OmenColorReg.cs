using System;
using Microsoft.Win32;

namespace WpfApplication1
{
    /// <summary>
    /// Zone colours in the current user's registry under Software\Typhon. A profile is a subkey of
    /// it, and "profile\step" a subkey of the profile.
    /// </summary>
    public class OmenColorReg
    {
        private const string sBaseKey = "Software\\Typhon";

        /// <summary>
        /// The raw value the last Read found, null when nothing is stored.
        /// </summary>
        public object o;

        /// <summary>
        /// Keeps a 0xRRGGBB colour (or any other number) as a DWORD.
        /// </summary>
        public void Write(string sProfile, string sName, UInt32 iValue)
        {
            using (RegistryKey rKey = Registry.CurrentUser.CreateSubKey(sBaseKey + "\\" + sProfile))
            {
                rKey.SetValue(sName, (int)iValue, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Returns "0x" and six uppercase hex digits RRGGBB, so 0xFF reads as "0x0000FF". With
        /// nothing stored it returns "0x000000" and leaves o null.
        /// </summary>
        public string Read(string sName, string sProfile)
        {
            using (RegistryKey rKey = Registry.CurrentUser.OpenSubKey(sBaseKey + "\\" + sProfile))
            {
                o = rKey == null ? null : rKey.GetValue(sName);
            }
            return "0x" + (o == null ? 0 : (int)o).ToString("X6");
        }

        /// <summary>
        /// Writes a string value at Software\Typhon itself, not under a profile.
        /// </summary>
        public void WriteBasicInfo(string sName, string sValue)
        {
            using (RegistryKey rKey = Registry.CurrentUser.CreateSubKey(sBaseKey))
            {
                rKey.SetValue(sName, sValue);
            }
        }
    }
}
