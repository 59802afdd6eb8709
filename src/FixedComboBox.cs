/*
 * A combo box that reuses the standard ComboBox style and opens its drop-down each time Loaded
 * fires.
 */
using System.Windows.Controls;
using System.Windows;

namespace ComboLookup
{
    public class FixedComboBox : ComboBox
    {
        public FixedComboBox()
        {
            this.DefaultStyleKey = typeof(ComboBox);
            this.Loaded += new RoutedEventHandler(FixedComboBox_Loaded);
        }

        private void FixedComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // first time initialization
            this.IsDropDownOpen = true;
        }
    }
}
