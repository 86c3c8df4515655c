/*
 * Two WPF dialogs and a value converter for choosing what to mount and how. MountItemsWindow shows
 * a BindingList of VSCMountItem rows in a grid whose columns are shaped by the item properties'
 * attributes, and it turns each radio button into a DevioServiceFactory.VirtualDiskAccess value
 * and back. Whenever that list raises ListChanged, it recomputes whether its process button is
 * enabled. MountOptionsWindow does the same radio mapping for a different set of three modes,
 * enables the modes handed to UpdateAccessOptions, and re-runs UpdateControlStates when an access
 * option is clicked or the auto-mount flag is set. Both dialogs report confirmation by setting
 * DialogResult to true, and BoolToBrushConverter2 turns a boolean into a highlight or transparent
 * brush for one-way bindings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;
using Ralverio.ImageMounter.Devio.Server.Interaction;
using LorreVan.Utils.ViewClass;
using Microsoft.VisualBasic.CompilerServices;

namespace App.Dialogs
{
    public sealed partial class MountItemsWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window
    {

        protected BindingList<VSCMountItem> MountItems
        {
            get
            {
                BindingList<VSCMountItem> result = mountItems;
                return result;
            }
            // Synchronized locks on this window while swapping lists. The handler is moved from
            // the old list to the new one, so only the current list's ListChanged events reach
            // MountItems_ListChanged and a replaced list stops driving the button.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (mountItems != null)
                {
                    mountItems.ListChanged -= new ListChangedEventHandler(MountItems_ListChanged);
                }
                mountItems = value;
                if (mountItems != null)
                {
                    mountItems.ListChanged += new ListChangedEventHandler(MountItems_ListChanged);
                }
            }
        }

        private BindingList<VSCMountItem> mountItems;

        /// <summary>
        /// One property serves both the Windows Forms and the WPF IWin32Window interfaces. Before
        /// the native window exists, WindowInteropHelper yields IntPtr.Zero.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                return new WindowInteropHelper(this).Handle;
            }
        }

        public MountItemsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hiding option one also moves the checked radio to the overlay mode, so GetSelectedAccess
        /// cannot land on a hidden choice. Showing it selects read-only.
        /// </summary>
        public void SetModeOneVisible(bool visible)
        {
            Visibility visibility = (visible ? Visibility.Visible : Visibility.Collapsed);
            AccessOneRadio.Visibility = visibility;
            AccessOneLabel.Visibility = visibility;
            if (visible)
            {
                SelectAccess(DevioServiceFactory.VirtualDiskAccess.ReadOnly);
            }
            else
            {
                SelectAccess(DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay);
            }
        }

        public void SetModeNineVisible(bool visible)
        {
            Visibility visibility = (visible ? Visibility.Visible : Visibility.Collapsed);
            AccessNineRadio.Visibility = visibility;
            AccessNineLabel.Visibility = visibility;
        }

        public void SetModeSevenVisible(bool visible)
        {
            Visibility visibility = (visible ? Visibility.Visible : Visibility.Collapsed);
            AccessSevenRadio.Visibility = visibility;
            AccessSevenLabel.Visibility = visibility;
        }

        /// <summary>
        /// The radios are checked in a fixed order and the first checked one wins. If none is
        /// checked, for example when every radio was hidden before any selection, it throws instead
        /// of guessing a mode.
        /// </summary>
        public DevioServiceFactory.VirtualDiskAccess GetSelectedAccess()
        {
            if (AccessOneRadio.IsChecked == true)
            {
                return DevioServiceFactory.VirtualDiskAccess.ReadOnly;
            }
            if (AccessNineRadio.IsChecked == true)
            {
                return DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem;
            }
            if (AccessSevenRadio.IsChecked == true)
            {
                return DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay;
            }
            throw new InvalidOperationException(ResourceStrings.tds(114896055));
        }

        /// <summary>
        /// This is the inverse of GetSelectedAccess for the same three modes. Any other
        /// VirtualDiskAccess value, such as ReadWriteFileSystem, reaches the default branch and
        /// throws with the value appended to the message.
        /// </summary>
        public void SelectAccess(DevioServiceFactory.VirtualDiskAccess access)
        {
            switch (access)
            {
                case DevioServiceFactory.VirtualDiskAccess.ReadOnly:
                    AccessOneRadio.IsChecked = true;
                    break;
                case DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem:
                    AccessNineRadio.IsChecked = true;
                    break;
                case DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay:
                    AccessSevenRadio.IsChecked = true;
                    break;
                default:
                    throw new InvalidOperationException($"{ResourceStrings.tds(114896112)}{access}");
            }
        }

        /// <summary>
        /// The grid and the property get the same list instance, so row edits made in the grid
        /// raise the ListChanged events that drive ProcessButton.
        /// </summary>
        public void BindItems(BindingList<VSCMountItem> items)
        {
            MountGrid.ItemsSource = items;
            MountItems = items;
        }

        private void ProcessButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// For a PropertyDescriptor, the Attributes indexer returns the attribute's default
        /// instance when the property has none. Comparing by reference with genElem turns that case
        /// into null. For example, a property without DisplayName yields
        /// DisplayNameAttribute.Default, which is filtered out, so the caller keeps the generated
        /// header. For a PropertyInfo, inherited attributes are searched and the first one that is
        /// not genElem is returned. Any other provider gives null.
        /// </summary>
        public static T FindAttribute<T>(object attributeProvider, T genElem) where T : Attribute
        {
            if (attributeProvider is PropertyDescriptor propertyDescriptor)
            {
                T attribute = propertyDescriptor.Attributes[typeof(T)] as T;
                if (attribute != null && !ReferenceEquals(attribute, genElem))
                {
                    return attribute;
                }
                return default;
            }

            if (attributeProvider is PropertyInfo propertyInfo)
            {
                return propertyInfo.GetCustomAttributes(typeof(T), inherit: true)
                    .OfType<T>()
                    .FirstOrDefault(attribute => !ReferenceEquals(attribute, genElem));
            }

            return default;
        }

        /// <summary>
        /// Columns follow VSCMountItem's attributes: Browsable(false) hides a property,
        /// DisplayName names its column and ReadOnly(true) locks it.
        /// </summary>
        private void MountGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // The null-conditional means a property with no explicit Browsable attribute stays
            // visible. Only an explicit Browsable(false) cancels the column.
            if (FindAttribute(e.PropertyDescriptor, BrowsableAttribute.Default)?.Browsable == false)
            {
                e.Cancel = true;
                return;
            }
            DisplayNameAttribute displayName = FindAttribute(e.PropertyDescriptor, DisplayNameAttribute.Default);
            if (displayName != null)
            {
                e.Column.Header = displayName.DisplayName;
            }
            if (FindAttribute(e.PropertyDescriptor, ReadOnlyAttribute.Default)?.IsReadOnly == true)
            {
                e.Column.IsReadOnly = true;
            }
        }

        private void SelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (MountItems == null)
            {
                return;
            }
            // Setting Selected on each item does not reassign the list. Whether ProcessButton
            // updates depends on the list reporting these item changes through ListChanged.
            foreach (VSCMountItem vscmountItem in MountItems)
            {
                vscmountItem.Selected = true;
            }
        }

        private void DeselectAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (MountItems == null)
            {
                return;
            }
            foreach (VSCMountItem vscmountItem in MountItems)
            {
                vscmountItem.Selected = false;
            }
        }

        private void MountItems_ListChanged(object sender, ListChangedEventArgs e)
        {
            // This runs on every ListChanged event. The button is enabled only if some item has
            // Selected set, and a null list leaves it disabled.
            ProcessButton.IsEnabled = MountItems?.Any((VSCMountItem Entry) => Entry.Selected) == true;
        }

        /// <summary>
        /// Opacity follows IsEnabled, so a disabled button is drawn at half opacity.
        /// Conversions.ToBoolean unboxes the new dependency property value.
        /// </summary>
        private void ProcessButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Conversions.ToBoolean(e.NewValue))
            {
                ProcessButton.Opacity = 1.0;
                return;
            }

            ProcessButton.Opacity = 0.5;
        }
    }
    public sealed partial class MountOptionsWindow : Window
    {

        /// <summary>
        /// This flag is held only in code, and UpdateControlStates reads it to decide whether
        /// AutoMountCheckBox may be used.
        /// </summary>
        private bool autoMount;

        /// <summary>
        /// This is stored apart from KeepOpenCheckBox. Set/GetKeepOpen do not read or write the
        /// checkbox, which IsCheckBoxTwoChecked and SetCheckBoxTwoChecked handle instead.
        /// </summary>
        private bool keepOpen;

        private bool ignoreErrors;

        public MountOptionsWindow()
        {
            InitializeComponent();
        }

        public bool GetKeepOpen()
        {
            return keepOpen;
        }

        public void SetKeepOpen(bool value)
        {
            keepOpen = value;
        }

        public bool GetIgnoreErrors()
        {
            return ignoreErrors;
        }

        public void SetIgnoreErrors(bool value)
        {
            ignoreErrors = value;
        }

        public bool IsCheckBoxOneChecked()
        {
            return ReadOnlyCheckBox.IsChecked == true;
        }

        /// <summary>
        /// The same first-checked-wins order is used as in MountItemsWindow, but over the overlay,
        /// read-only file system and read-write file system modes. ReadOnly has no radio here, so
        /// it is never returned.
        /// </summary>
        public DevioServiceFactory.VirtualDiskAccess GetSelectedDiskAccess()
        {
            if (AccessSevenRadio.IsChecked == true)
            {
                return DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay;
            }
            if (AccessNineRadio.IsChecked == true)
            {
                return DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem;
            }
            if (AccessElevenRadio.IsChecked == true)
            {
                return DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem;
            }
            throw new InvalidOperationException(ResourceStrings.tds(114896055));
        }

        /// <summary>
        /// ReadOnly and any other unlisted mode reach the default branch and throw. Callers must
        /// pass one of the three modes this dialog shows.
        /// </summary>
        public void SelectDiskAccess(DevioServiceFactory.VirtualDiskAccess access)
        {
            switch (access)
            {
                case DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay:
                    AccessSevenRadio.IsChecked = true;
                    break;
                case DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem:
                    AccessNineRadio.IsChecked = true;
                    break;
                case DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem:
                    AccessElevenRadio.IsChecked = true;
                    break;
                default:
                    throw new InvalidOperationException($"{ResourceStrings.tds(114896112)}{access}");
            }
        }

        /// <summary>
        /// This only enables the controls for modes that appear in accessModes. Modes that are
        /// absent keep whatever IsEnabled state they already had. An empty sequence enables
        /// nothing.
        /// </summary>
        public void UpdateAccessOptions(IEnumerable<DevioServiceFactory.VirtualDiskAccess> accessModes)
        {
            foreach (DevioServiceFactory.VirtualDiskAccess item in accessModes)
            {
                switch (item)
                {
                    case DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay:
                        AccessSevenRadio.IsEnabled = true;
                        AccessSevenLabel.IsEnabled = true;
                        break;
                    case DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem:
                        AccessNineRadio.IsEnabled = true;
                        AccessNinePanel.IsEnabled = true;
                        break;
                    case DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem:
                        AccessElevenRadio.IsEnabled = true;
                        AccessElevenLabel.IsEnabled = true;
                        break;
                }
            }
            // The note label is shown exactly when its radio is still disabled after the loop. The
            // notes are set before the AppEnvironment.aeri check below, so that check changes only
            // the radios and their panel and label.
            if (AccessNineRadio.IsEnabled)
            {
                AccessNineNoteLabel.Visibility = Visibility.Collapsed;
            }
            else
            {
                AccessNineNoteLabel.Visibility = Visibility.Visible;
            }
            if (AccessElevenRadio.IsEnabled)
            {
                AccessElevenNoteLabel.Visibility = Visibility.Collapsed;
            }
            else
            {
                AccessElevenNoteLabel.Visibility = Visibility.Visible;
            }
            // When AppEnvironment.aeri is false, the nine and eleven options are disabled again
            // even if accessModes listed them.
            if (!AppEnvironment.aeri)
            {
                AccessNineRadio.IsEnabled = false;
                AccessNinePanel.IsEnabled = false;
                AccessElevenRadio.IsEnabled = false;
                AccessElevenLabel.IsEnabled = false;
            }
        }

        public bool GetAutoMount()
        {
            return autoMount;
        }

        /// <summary>
        /// The control states are refreshed right away because autoMount decides whether
        /// AutoMountCheckBox is enabled while the overlay radio is checked.
        /// </summary>
        public void SetAutoMount(bool value)
        {
            autoMount = value;
            UpdateControlStates();
        }

        public bool IsCheckBoxTwoChecked()
        {
            return KeepOpenCheckBox.IsChecked == true;
        }

        public void SetCheckBoxTwoChecked(bool value)
        {
            KeepOpenCheckBox.IsChecked = value;
        }

        /// <summary>
        /// One flag toggles both the nine and the eleven option groups together, matching the pair
        /// that the AppEnvironment.aeri check disables.
        /// </summary>
        public void SetNineOptionsEnabled(bool value)
        {
            AccessNineRadio.IsEnabled = value;
            AccessNinePanel.IsEnabled = value;
            AccessElevenRadio.IsEnabled = value;
            AccessElevenLabel.IsEnabled = value;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            SetIgnoreErrors(AutoMountCheckBox.IsChecked == true);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// This is shared by the access radios, so each click re-derives which dependent controls
        /// are usable.
        /// </summary>
        private void AccessOption_Click(object sender, RoutedEventArgs e)
        {
            UpdateControlStates();
        }

        /// <summary>
        /// The overlay options panel is enabled only while AccessSevenRadio is checked. Inside that
        /// case, AutoMountCheckBox is usable only if autoMount is true, and otherwise its
        /// explanatory note is shown. When the overlay radio is not checked, only the panel's
        /// IsEnabled changes and the checkbox and note keep their last state. KeepOpenCheckBox is
        /// enabled only while AccessNineRadio is checked.
        /// </summary>
        private void UpdateControlStates()
        {
            if (AccessSevenRadio.IsChecked == true)
            {
                AccessSevenOptionsPanel.IsEnabled = true;
                if (GetAutoMount())
                {
                    AutoMountCheckBox.IsEnabled = true;
                    AutoMountNoteLabel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    AutoMountCheckBox.IsEnabled = false;
                    AutoMountNoteLabel.Visibility = Visibility.Visible;
                }
            }
            else
            {
                AccessSevenOptionsPanel.IsEnabled = false;
            }
            if (AccessNineRadio.IsChecked == true)
            {
                KeepOpenCheckBox.IsEnabled = true;
            }
            else
            {
                KeepOpenCheckBox.IsEnabled = false;
            }
        }
    }
    public sealed class BoolToBrushConverter2 : IValueConverter
    {

        /// <summary>
        /// Both brushes are static and shared by every converter instance and every bound element.
        /// The highlight brush is fully opaque because its alpha is byte.MaxValue.
        /// </summary>
        private static readonly SolidColorBrush HighlightBrush = new SolidColorBrush(Color.FromArgb(byte.MaxValue, 225, 226, 226));

        private static readonly SolidColorBrush TransparentBrush = new SolidColorBrush(Colors.Transparent);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // System.Convert.ToBoolean maps a null value to false, so unset bindings get the
            // transparent brush. Values that cannot convert, such as a non-boolean string, throw.
            if (System.Convert.ToBoolean(value))
            {
                return HighlightBrush;
            }
            return TransparentBrush;
        }

        /// <summary>
        /// The converter only works one way. Bindings that use it must not push values back to the
        /// source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
