using System.Globalization;
using System.Threading;

namespace WpfApplication1
{
    /// <summary>
    /// The culture the user interface is shown in.
    /// </summary>
    public static class CultureManager
    {
        public static CultureInfo UICulture
        {
            get
            {
                return Thread.CurrentThread.CurrentUICulture;
            }
        }
    }
}
