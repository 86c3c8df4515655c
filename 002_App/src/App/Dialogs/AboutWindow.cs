/*
 * Shows an about dialog that displays the application version and opens web addresses in the
 * browser through NativeFileIO.BrowseTo. The constructor fills the version text. The logo click
 * and the two hyperlink handlers each pass one address to BrowseTo.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using Ralverio.ImageMounter.IO.Native;

namespace App.Dialogs
{

    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>

    public sealed partial class AboutWindow
    {
        private bool _MainWindow_ContentRendered;

        public AboutWindow()
        {
            this.InitializeComponent();
            // GetVersion may return null, and the ?. then leaves Text null, so the version line
            // shows empty.
            this.VersionTextBlock.Text = AppEnvironment.GetVersion()?.ToString();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            if (this._MainWindow_ContentRendered)
            {
                return;
            }

            this._MainWindow_ContentRendered = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window when it was opened with ShowDialog.
            this.DialogResult = true;
        }

        private void LogoImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            NativeFileIO.BrowseTo("https://www.vendor.example/");
        }

        private void Hyperlink1_RequestNavigate(object sender, RoutedEventArgs e)
        {
            // The clicked link is found through e.Source, and the cast throws if the source is not
            // a Hyperlink.
            var link = ((Hyperlink)e.Source).NavigateUri;
            NativeFileIO.BrowseTo(link.ToString());
        }

        private void Hyperlink2_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var link = e.Uri;
            NativeFileIO.BrowseTo(link.ToString());
        }
    }
}
