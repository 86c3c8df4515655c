/*
 * Shows a path in a text box for viewing or editing, with getter and setter pairs that read and
 * write the box's text and font directly.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace App.Dialogs;

/// <summary>
/// Interaction logic for PathEditorWindow.xaml
/// </summary>
public sealed partial class PathEditorWindow : Window
{
    public PathEditorWindow()
    {
        InitializeComponent();
    }

    public string GetPath()
    {
        return pathTextBox.Text;
    }

    public void SetPath(string value)
    {
        pathTextBox.Text = value;
    }

    public FontFamily GetFontFamily()
    {
        return pathTextBox.FontFamily;
    }

    public void SetFontFamily(FontFamily value)
    {
        pathTextBox.FontFamily = value;
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        // Closes without setting DialogResult, so a ShowDialog call returns false.
        Close();
    }
}
