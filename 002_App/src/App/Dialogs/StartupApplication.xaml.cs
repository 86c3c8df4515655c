using System;
using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;

namespace App.Dialogs
{
    public sealed partial class StartupApplication : Application
    {

        public StartupApplication()
        {
            StartupUri = new Uri(ResourceStrings.tds(114897923), UriKind.Relative);
            // Hook the unhandled exception event
            DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // DiscUtils finds only the file systems whose readers are registered.
            DiscUtils.Setup.SetupHelper.RegisterAssembly(typeof(DiscUtils.Iso9660.CDReader).Assembly);
            DiscUtils.Setup.SetupHelper.RegisterAssembly(typeof(DiscUtils.Udf.UdfReader).Assembly);

            try
            {
                FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata { DefaultValue = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag) });
            }
            catch (Exception ex)
            {
                string message = "Opet2" + ExceptionFormatter.Format(ex);
                DiskMountTasks.WriteLog(message);
                _ = MessageBox.Show(message, "Opet", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Logs an exception that reached the dispatcher, shows it, and marks it handled so the
        /// program goes on, as start-up errors do.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            string message = ExceptionFormatter.Format(e.Exception);
            DiskMountTasks.WriteLog(message);
            _ = MessageBox.Show(message, "Opet", MessageBoxButton.OK, MessageBoxImage.Error);
            e.Handled = true;
        }
    }
}
