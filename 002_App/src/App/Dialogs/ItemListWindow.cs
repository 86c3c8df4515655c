using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.VisualBasic.CompilerServices;

namespace App.Dialogs
{

    /// <summary>
    /// Interaction logic for ItemListWindow.xaml
    /// </summary>

    public partial class ItemListWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window
    {

        public ItemListWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A new WindowInteropHelper is made on every read, and the handle stays IntPtr.Zero until
        /// the native window exists. Implementing both IWin32Window interfaces lets this window be
        /// passed as an owner to WinForms or WPF code.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                return new WindowInteropHelper(this).Handle;
            }
        }

        /// <summary>
        /// Subscriptions go straight to ItemGrid.SelectionChanged, so handlers receive the grid as
        /// sender.
        /// </summary>
        public event SelectionChangedEventHandler ItemSelectionChanged
        {
            add
            {
                this.ItemGrid.SelectionChanged += value;
            }

            remove
            {
                this.ItemGrid.SelectionChanged -= value;
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// For a PropertyDescriptor, the attribute collection's indexer supplies the type's default
        /// instance when the property declares none, and that instance is filtered out here so the
        /// result is null. For example, a property without Browsable yields
        /// BrowsableAttribute.Default, which gives null, while [Browsable(false)] yields its own
        /// instance. For a PropertyInfo, the first inherited custom attribute that is not the
        /// default instance is returned. Any other element gives null.
        /// </summary>
        public static T? GetPropertyAttribute<T>(object element, T defaultAttributeValue)
            where T : Attribute
        {
            if (element is System.ComponentModel.PropertyDescriptor descriptor)
            {
                if (descriptor.Attributes[typeof(T)] is T attributeResult && !ReferenceEquals(attributeResult, defaultAttributeValue))
                {
                    return attributeResult;
                }
            }
            else if (element is System.Reflection.PropertyInfo propertyInfo)
            {
                T? attributeResult = propertyInfo.GetCustomAttributes(typeof(T), true).OfType<T>().FirstOrDefault(a => !ReferenceEquals(a, defaultAttributeValue));
                return attributeResult;
            }

            return default;
        }

        /// <summary>
        /// Columns follow the row type's attributes: Browsable(false) hides a property,
        /// DisplayName names its column and ReadOnly(true) locks it.
        /// </summary>
        private void ItemGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // Only an explicit Browsable(false) cancels the column. The early return skips the
            // header and read-only steps for that column.
            if (GetPropertyAttribute(e.PropertyDescriptor, BrowsableAttribute.Default)?.Browsable == false)
            {
                e.Cancel = true;
                return;
            }

            // Without a DisplayName, the header keeps the property name the grid generated.
            var displayName = GetPropertyAttribute(e.PropertyDescriptor, DisplayNameAttribute.Default);
            if (displayName != null)
            {
                e.Column.Header = displayName.DisplayName;
            }

            // This locks a single column. SetIsReadOnly controls the whole grid.
            if (GetPropertyAttribute(e.PropertyDescriptor, ReadOnlyAttribute.Default)?.IsReadOnly == true)
            {
                e.Column.IsReadOnly = true;
            }
        }

        private void ItemGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the button turns off. Selecting the
            // first row gives 0, which enables it.
            this.PrimaryButton.IsEnabled = this.ItemGrid.SelectedIndex >= 0;
        }

        private void Button_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is Button b)
            {
                // NewValue arrives boxed and is converted to bool here.
                if (Conversions.ToBoolean(e.NewValue))
                {
                    b.Opacity = 1;
                }
                else
                {
                    b.Opacity = .5;
                }
            }
        }

        /// <summary>
        /// Checks if DataGrid is contained in ReadOnly mode
        /// </summary>
        public bool GetIsReadOnly()
        {
            return this.ItemGrid.IsReadOnly;
        }

        /// <summary>
        /// Sets if the DataGrid is contained in ReadOnly mode
        /// </summary>
        public void SetIsReadOnly(bool value)
        {
            this.ItemGrid.IsReadOnly = value;
        }

        /// <summary>
        /// Adds new button to dialog
        /// </summary>
        public Button AddButton(string Content)
        {
            var newButton = default(Button);
            var button = new Button
            {
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Right,
                Padding = new Thickness(10, 0, 0, 0),
                Margin = new Thickness(0, 0, 5, 0)
            };
            var buttonText = new TextBlock
            {
                Text = Content,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = new SolidColorBrush(Color.FromArgb(255, 253, 251, 251)),
                Padding = new Thickness(20, 0, 20, 1),
                Margin = new Thickness(4)
            };
            button.Content = buttonText;
            newButton = button;
            // The handler only reacts to later changes, so a new button starts at full opacity
            // even if it is disabled afterwards through IsEnabled.
            newButton.IsEnabledChanged += this.Button_IsEnabledChanged;
            ((StackPanel)this.ButtonPanel).Children.Add(newButton);
            // The caller gets the button back so it can attach Click handlers and set IsEnabled.
            return newButton;
        }

        /// <summary>
        /// Removes all buttons from the button panel
        /// </summary>
        public void ClearButtons()
        {
            ((StackPanel)this.ButtonPanel).Children.Clear();
        }

        /// <summary>
        /// Sets the focus on the items list
        /// </summary>
        public void FocusGrid()
        {
            // Focus returns whether focus actually moved, and that result is discarded.
            _ = this.ItemGrid.Focus();
        }

        /// <summary>
        /// Returns the selected index of the items list
        /// </summary>
        public int GetSelectedIndex()
        {
            return this.ItemGrid.SelectedIndex;
        }

        /// <summary>
        /// Sets the selected index of the items list
        /// </summary>
        public void SetSelectedIndex(int value)
        {
            // Setting -1 clears the selection, and the selection handler then disables
            // PrimaryButton.
            this.ItemGrid.SelectedIndex = value;
        }
    }
}
