/*
 * Shows a modal window with product, version and license status, and lets the user open links, buy
 * or enter a license, or switch to another about window. The constructor fills product and version
 * text, then calls Load, which reads license details into the status and date fields. The purchase
 * and upgrade handlers call AppEnvironment, yield once, then call Load again so the display
 * reflects any change. Load also shows the admin controls when a license key is present.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Ralverio.ImageMounter;
using Ralverio.ImageMounter.IO.Native;
using DiscUtils.Streams;

namespace App.Dialogs
{
    public sealed partial class AboutWindow2 : Window, global::System.Windows.Forms.IWin32Window, global::System.Windows.Interop.IWin32Window
    {

        /// <summary>Get handle.</summary>
        public IntPtr Handle
        {
            get
            {
                // The helper reports IntPtr.Zero until the window's native handle exists, so
                // callers get a usable handle only after the window has been shown.
                return new global::System.Windows.Interop.WindowInteropHelper(this).Handle;
            }
        }

        public AboutWindow2() : base()
        {
            InitializeComponent();

            ProductText.Text = AppEnvironment.GetProductText();
            VersionText.Text = RuntimeReport.GetVersionText();
            Load();
        }

        public static bool? OpenAbout(Window owner)
        {
            var form = new AboutWindow2 { Owner = owner };
            // The result is true when btnOk or the beta button sets DialogResult, otherwise false
            // once the window closes.
            return form.ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void labMotdText_MouseDown(object sender, MouseButtonEventArgs e)
        {
            NativeFileIO.BrowseTo(ResourceStrings.GetString(114896300));
        }

        private void SupportLink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            NativeFileIO.BrowseTo(e.Uri.ToString());
        }


        private async void btnPurchase_Click(object sender, RoutedEventArgs e)
        {
            AppEnvironment.LicenseTrusted = true;
            AppEnvironment.PurchaseLicense(this);
            // Yielding queues the rest of the handler on the dispatcher, so Load runs only after
            // pending UI messages are processed.
            await Task.Yield();
            Load();
        }

        private async void btnUpgradeLicense_Click(object sender, RoutedEventArgs e)
        {
            // No is the default, and any answer other than Yes leaves license state unchanged.
            var selection = MessageBox.Show(this, ResourceStrings.GetString(114832332), Title, MessageBoxButton.YesNo, MessageBoxImage.Warning, defaultResult: MessageBoxResult.No);

            if (selection != MessageBoxResult.Yes)
                return;

            AppEnvironment.LicenseTrusted = true;

            AppEnvironment.EnterLicense(this);

            await Task.Yield();
            Load();
        }

        private void Load()
        {
            try
            {
                var lastmodifiedbasic = ResourceLoader.LatestLicenseTime("_basic");
                var lastmodifieddonation = ResourceLoader.LatestLicenseTime("_donation");
                var lic = ResourceLoader.GetLicenseInformation(ResourceStrings.GetString(114831960));
                // A non-null empty string picks the first text, a match with the resource string
                // picks the second, and anything else, null included, picks the third.
                if (lic != null && lic.Length == 0)
                {
                    StatusText.Text = ResourceStrings.GetString(114832040);
                }
                else if (lic == ResourceStrings.GetString(114891148))
                {
                    StatusText.Text = ResourceStrings.GetString(114832056);
                }
                else
                {
                    StatusText.Text = ResourceStrings.GetString(114832009);
                }

                // A null time shows "(n/a)".
                CreatedText.Text = lastmodifiedbasic?.ToShortDateString() ?? "(n/a)";
                ModifiedText.Text = lastmodifieddonation?.ToShortDateString() ?? "(n/a)";
            }
            catch
            {
            }

            // This runs even when the block above threw, since that exception is discarded.
            if (AppEnvironment.HasLicenseKey)
            {
                AdminPanel.Visibility = Visibility.Visible;
                RefreshButton.Visibility = Visibility.Collapsed;
                ConfirmButton.Visibility = Visibility.Visible;

                // On a later Load, AdminNotice no longer has a Panel parent, so nothing is removed
                // twice.
                if (AdminNotice.Parent is Panel panel)
                    panel.Children.Remove(AdminNotice);
            }
        }

        private void BetaRotationButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult requires this window to have been opened with ShowDialog, as
            // OpenAbout does.
            DialogResult = true;
            var betaForm = new AboutWindow { Owner = Owner };
            Close();

            betaForm.ShowDialog();
        }
    }
}
