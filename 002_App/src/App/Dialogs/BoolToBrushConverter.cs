using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace App.Dialogs;

/// <summary>
/// Value converter that maps true to a red brush and false to a black brush
/// </summary>
public sealed class BoolToBrushConverter : IValueConverter
{
    /// <summary>
    /// Both brushes are shared by every binding that uses this converter.
    /// </summary>
    private static readonly SolidColorBrush _ErrorBrush = new(Colors.Red);
    private static readonly SolidColorBrush _NormalBrush = new(Colors.Black);

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A null value converts to false and gives black. A string other than true or false
        // throws.
        return System.Convert.ToBoolean(value) ? _ErrorBrush : _NormalBrush;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Bindings must be one-way.
        throw new NotSupportedException();
    }
}
