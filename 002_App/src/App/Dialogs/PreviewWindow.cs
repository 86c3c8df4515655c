/*
 * Shows a window hosting a WebView2 browser control and gets that control ready before the window
 * is returned. OpenAsync shows the window and awaits WaitForCloseAsync, which binds the control to
 * a single WebView2 environment shared by all instances, with user data under the temp folder. If
 * the WebView2 runtime is missing, the user is asked whether to install it, and the setup loop
 * retries after InstallRuntimeAsync downloads and runs the installer. HtmlContent loads content,
 * and each completed navigation sets the window title from a script result.
 */
using Ralverio.ImageMounter.Dialogs;
using Microsoft.Web.WebView2.Core;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;

namespace App.Dialogs
{
    /// <summary>
    /// Interaction logic for PreviewWindow.xaml
    /// </summary>
    public sealed partial class PreviewWindow : Window, System.Windows.Interop.IWin32Window, System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Created on first success and then reused by every window. It stays null if creation
        /// throws, so a later call tries again.
        /// </summary>
        static CoreWebView2Environment? webViewEnvironment = null;

        public PreviewWindow()
        {
            InitializeComponent();
        }

        public static async Task<PreviewWindow> OpenAsync(string? title, CancellationToken cancellationToken)
        {
            var window = new PreviewWindow()
            {
                Title = title,
            };

            // Any exception, including cancellation or a declined install, closes the window
            // before rethrowing.
            try
            {
                window.Show();

                // Despite its name, this returns once the browser control is initialized, not when
                // the window closes.
                await window.WaitForCloseAsync(cancellationToken).ConfigureAwait(true);

                return window;
            }
            catch
            {
                window.Close();
                throw;
            }
        }

        public IntPtr Handle => new WindowInteropHelper(this).Handle;

        public async Task<bool> WaitForCloseAsync(CancellationToken cancellationToken)
        {
            // The loop retries setup after a successful runtime install. It ends only by returning
            // true or by an exception.
            while (true)
            {
                try
                {
                    // The same temp subfolder also receives the downloaded installer in
                    // InstallRuntimeAsync.
                    webViewEnvironment ??= await CoreWebView2Environment.CreateAsync(null, Path.Join(Path.GetTempPath(), ResourceStrings.tds(114904731)), null);

                    await Browser.EnsureCoreWebView2Async(webViewEnvironment);
                    return true;
                }
                catch (WebView2RuntimeNotFoundException ex)
                {
                    bool install = MessageBox.Show(ResourceStrings.tds(114904434), ResourceStrings.tds(114895891), MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;

                    if (install)
                    {
                        install = await InstallRuntimeAsync(cancellationToken).ConfigureAwait(true);
                    }

                    // A declined prompt or a failed install ends the loop, wrapping the original
                    // error.
                    if (!install)
                    {
                        throw new FileNotFoundException(ResourceStrings.tds(114904555), ex);
                    }
                }
            }
        }

        private static async Task<bool> InstallRuntimeAsync(CancellationToken cancellationToken)
        {
            try
            {
                var folder = Path.Join(Path.GetTempPath(), ResourceStrings.tds(114904731));

                Directory.CreateDirectory(folder);

                var installerPath = Path.Join(folder, ResourceStrings.tds(114904805));

                {
                    // These disposals run at the end of the inner block, so the file is closed
                    // before Process.Start runs it.
                    using var progress = new AsyncMessageBox(ResourceStrings.tds(114904769));

                    using var client = new HttpClient();
                    using var file = File.Open(installerPath, FileMode.Create, FileAccess.Write);
                    using var download = await client.GetStreamAsync(ResourceStrings.tds(114904790), cancellationToken).ConfigureAwait(true);

                    await download.CopyToAsync(file, cancellationToken).ConfigureAwait(true);
                }

                using var installer = Process.Start(installerPath);
                // Waiting for exit lets the retry find the runtime. A cancelled wait throws into
                // the catch below and returns false.
                await installer.WaitForExitAsync(cancellationToken).ConfigureAwait(true);
                try
                {
                    // A failed cleanup is ignored because the installer has already run.
                    File.Delete(installerPath);
                }
                catch
                {
                }

                return true;
            }
            catch (Exception ex)
            {
                // Download, launch and wait failures are shown to the user and become false, which
                // the caller treats like a declined install.
                MessageBox.Show(ResourceStrings.tds(114904350) + ExceptionFormatter.Format(ex), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
        }

        public string? HtmlContent
        {
            set
            {
                // Null navigates to a fixed address instead of rendering markup.
                if (value is null)
                {
                    Browser.Source = new Uri(ResourceStrings.tds(114904149));
                }
                else
                {
                    Browser.NavigateToString(value);
                }
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// This is an async void handler, so the catch keeps script or parse failures from escaping
        /// the event; they only blank the title.
        /// </summary>
        private async void Browser_NavigationCompleted(object? sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            try
            {
                if (e.IsSuccess)
                {
                    // ExecuteScriptAsync returns its result as JSON, so deserializing yields the
                    // plain string, or null for a JSON null.
                    var title = JsonSerializer.Deserialize<string>(await Browser.ExecuteScriptAsync(ResourceStrings.tds(114904143)));

                    Title = title ?? string.Empty;
                }
                else
                {
                    Title = string.Empty;
                }
            }
            catch
            {
                Title = string.Empty;
            }
        }
    }
}
