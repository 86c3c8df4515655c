/*
 * A WPF dialog that lets the user choose a disk access mode with two radio buttons and converts
 * that choice to and from a VirtualDiskAccess value. It also implements both the WinForms and WPF
 * IWin32Window interfaces, so it can be passed as an owner handle. UpdateReadOnlyState always
 * selects one of the radio buttons, so calling it after SetAccess replaces whatever SetAccess
 * selected.
 */
namespace App.Dialogs
{
    /// <summary>
    /// Interaction logic for AccessModeDlg.xaml
    /// </summary>
    public sealed partial class DiskAccessDialog2 : System.Windows.Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window
    {

        public DiskAccessDialog2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new WindowInteropHelper is built on every read, and its handle is zero until the
        /// window's native window exists.
        /// </summary>
        public System.IntPtr Handle
        {
            get
            {
                return new System.Windows.Interop.WindowInteropHelper(this).Handle;
            }
        }

        public bool IsReadWriteChecked()
        {
            // IsChecked is a nullable bool, so comparing with true treats null as unchecked.
            return ReadWriteRadio.IsChecked == true;
        }

        public void SetReadWriteChecked(bool new_value)
        {
            // A false value changes nothing while the read-only button is disabled, so the
            // read-write button stays selected after UpdateReadOnlyState(false).
            if (new_value)
                ReadWriteRadio.IsChecked = true;
            else if (ReadOnlyRadio.IsEnabled)
                ReadOnlyRadio.IsChecked = true;
        }

        public Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess GetAccess()
        {
            // A checked ReadWriteRadio maps to ReadOnlyFileSystem and a checked ReadOnlyRadio maps
            // to ReadOnly, and SetAccess uses the same pairing in reverse.
            if (ReadWriteRadio.IsChecked == true)
            {
                return 
                    Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem;
            }
            else if (ReadOnlyRadio.IsChecked == true)
            {
                return 
                    Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadOnly;
            }
            else
            {
                // Reached only when neither button is checked, for example when both IsChecked
                // values are null.
                throw new System.InvalidOperationException(ResourceStrings.tds(114896055));
            }
        }

        public void SetAccess(
            Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess new_value)
        {
            switch (new_value)
            {
                case Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem:

                    ReadWriteRadio.IsChecked = true;
                    break;

                case Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadOnly:

                    ReadOnlyRadio.IsChecked = true;
                    break;

                default:
                    // Any other enum value throws, and the value is appended to the message.
                    throw new System.InvalidOperationException(
                        ResourceStrings.tds(114896112) + new_value);
            }
        }

        public void UpdateReadOnlyState(bool enable_readonly)
        {
            ReadOnlyRadio.IsEnabled = enable_readonly;
            ReadOnlyLabel.IsEnabled = enable_readonly;

            // This reads back the IsEnabled value set just above, so it branches on
            // enable_readonly.
            if (ReadOnlyRadio.IsEnabled)
            {
                ReadOnlyRadio.IsChecked = true;
                StatusText.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                ReadWriteRadio.IsChecked = true;
                StatusText.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void m_OK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting DialogResult closes a window that was opened with ShowDialog.
            DialogResult = true;
        }

        private void m_ReadOnly_CheckedChange(object sender, System.Windows.RoutedEventArgs e)
        {
            OnAccessModeChanged();
        }

        private static void OnAccessModeChanged()
        {
        }
    }
}
