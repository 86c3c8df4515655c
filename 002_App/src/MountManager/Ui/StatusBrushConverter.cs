/*
 * Turns a bound value into one of two brushes built from system colors, for one-way WPF bindings.
 */
namespace MountManager.Ui
{
    public sealed partial class StatusBrushConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Both brushes are static and built once, from the system colors read when the type
        /// initializes, so every converter instance shares them.
        /// </summary>
        private static readonly System.Windows.Media.SolidColorBrush activeBrush = new System.Windows.Media.SolidColorBrush(System.Windows.SystemColors.ActiveCaptionColor);
        private static readonly System.Windows.Media.SolidColorBrush inactiveBrush = new System.Windows.Media.SolidColorBrush(System.Windows.SystemColors.MenuBarColor);

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // System.Convert.ToBoolean maps null to false, any nonzero number to true and "True"
            // to true, and it throws on other input. For example, 0 selects inactiveBrush.
            return System.Convert.ToBoolean(value) ? activeBrush : inactiveBrush;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion back always throws, so a binding that uses this converter must be
            // one-way.
            throw new System.NotSupportedException();
        }
    }
}
