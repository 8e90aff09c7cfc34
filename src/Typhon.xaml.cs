/*
 * Code-behind for a WPF window where the user builds profile names in editable combo boxes and
 * picks colours for numbered zone buttons. Hover handlers open the dropdowns. Add_Click puts a
 * "New Profile" placeholder into _list and _names, and the Return-key handler swaps it for the
 * typed name, keeping _names and the combo's items in step. Zone buttons open a TyphonHSL picker
 * and pass ZoneColorChanged as the callback that repaints buttons in ZoneColorsCav.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Pipes;
using System.Management;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
namespace WpfApplication1
{
    public partial class Typhon : Window
    {
        /// <summary>
        /// Holds the profile names added through the combo boxes; the key, focus and Add handlers
        /// update it alongside the combo's own Items.
        /// </summary>
        public ObservableCollection<string> _names;

        private string mUserEnteredItem;
        private string mTypePLC;
        public ObservableCollection<string> TypePLCList { get; private set; }

        public Typhon()
        {
            // TypePLCList is created before InitializeComponent, so it is not null while the XAML
            // is loaded.
            TypePLCList = new ObservableCollection<string>();
            InitializeComponent();
            _names = new ObservableCollection<string>();

        }

       

        private void OnHover(object sender, EventArgs e)
        {
            MyCombo.IsDropDownOpen = true;
        }
        private void OnTypeHover(object sender, EventArgs e)
        {

            _list.IsDropDownOpen = true;
        }
        private void TextChanged(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Only Return is handled; other keys pass through with no effect.
                case Key.Return:

                    ComboBox senderBox = (ComboBox)sender;
                    string textItem = senderBox.Text;
                    // Pressing Return while the placeholder text is unchanged does nothing, so the
                    // combo stays editable until a real name is typed.
                    if (textItem != "New Profile")
                    {
                        senderBox.Items.Remove("New Profile");
                        _names.Remove("New Profile");
                        _names.Add(textItem);
                        _names.Sort();
                        senderBox.Items.Add(textItem);
                        senderBox.SelectedItem = textItem;
                        senderBox.IsEditable = false;
                    }

                    break;

            }
        }
        /// <summary>
        /// When focus leaves with text that differs from the selected item, the combo's selected
        /// item is replaced by the typed text, while _names gains the new text and keeps the old
        /// entry.
        /// </summary>
        private void LostFocus(object sender, RoutedEventArgs e)
        {


            ComboBox senderBox = (ComboBox)sender;
            if (senderBox.SelectedItem != null)
            {
                string textItem = senderBox.Text;
                if (senderBox.SelectedItem.ToString() != textItem)
                {
                    senderBox.Items.Remove(senderBox.SelectedItem);
                    _names.Add(textItem);
                    senderBox.Items.Add(textItem);
                    senderBox.SelectedItem = textItem;
                }
            }

        }
        /// <summary>
        /// Opens the colour picker in Basic mode for the zone in the button's name, with the
        /// profile that MyCombo shows.
        /// </summary>
        private void btnZone_Click(object sender, RoutedEventArgs e)
        {
            // The zone number is the part of the button name after "btnZone", e.g. btnZone3 gives
            // 3; a name with no numeric suffix makes Convert.ToInt32 throw.
            int iZone = Convert.ToInt32(((Button)sender).Name.Substring("btnZone".Length));
            new TyphonHSL(Top, Left, iZone, ZoneColorChanged, 1, MyCombo.Text, "").Show();
        }

        /// <summary>
        /// Paints the zone's button with the picked colour, or every zone button after Apply to all.
        /// </summary>
        private void ZoneColorChanged(String P, int zone, bool bPressed, bool bAll)
        {
            // P is taken as six hex digits, and the "#FF" prefix makes the colour fully opaque,
            // e.g. "00FF00" becomes "#FF00FF00".
            Brush brush = (Brush)new BrushConverter().ConvertFromString("#FF" + P);
            // Each child of ZoneColorsCav is cast to Button, so any other kind of child makes the
            // loop throw.
            foreach (Button btnZone in ZoneColorsCav.Children)
            {
                if (bAll || btnZone.Name == "btnZone" + zone)
                {
                    btnZone.Background = brush;
                }
            }
        }



        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            MyCombo.Items.Add("TEST");
            MyCombo.IsEditable = true;
            MyCombo.IsDropDownOpen = true;
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            _list.Items.Add("New Profile");
            _list.SelectedItem = "New Profile";
            _names.Add("New Profile");
            _list.IsEditable = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Hides the new-profile button and shrinks it to zero size, then shows txtNewInput at
            // 180 by 20 in its place.
            btnNewProfile.Visibility = Visibility.Hidden;
            btnNewProfile.Width = 0;
            btnNewProfile.Height = 0;
            txtNewInput.Visibility = Visibility.Visible;
            txtNewInput.Width = 180;
            txtNewInput.Height = 20;
        }

        public string UserEnteredItem
        {
            get
            {
                return mUserEnteredItem;
            }
            set
            {
                // A new value is appended to TypePLCList and becomes TypePLC; setting the same
                // value twice in a row adds nothing, but a value that returns later is added
                // again.
                if (mUserEnteredItem != value)
                {
                    mUserEnteredItem = value;

                    TypePLCList.Add(mUserEnteredItem);
                    TypePLC = mUserEnteredItem;
                }
            }
        }
 
        public string TypePLC
        {
            get
            {
                return mTypePLC;
            }
            set
            {
                if (mTypePLC != value)
                {
                    mTypePLC = value;

                }
            }
        }

      


    }
}
