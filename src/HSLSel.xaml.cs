/*
 * A WPF window whose code-behind only loads its XAML content.
 */
using System.Windows;

namespace WpfApplication1 {
    
    /// <summary>
    /// HSLSel
    /// </summary>
    public partial class HSLSel : Window {
        
        public HSLSel() {
            // Builds the controls declared in the window's XAML markup.
            InitializeComponent();
        }
    }
}
