using System;
using System.Collections.Immutable;
using System.Windows;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Interop;


namespace App.Dialogs;

public sealed partial class SettingsWindow : Window, System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window
{
    /// <summary>
    /// Entries are matched to ModeDescriptions by position, and the stored mode is an index into
    /// this list, so both arrays must keep the same order and length.
    /// </summary>
    private static readonly ImmutableArray<string> modeNames = ImmutableCollectionsMarshal.AsImmutableArray(new[] {
        ResourceStrings.tds(114893318),
        ResourceStrings.tds(114893332),
        ResourceStrings.tds(114893409),
        ResourceStrings.tds(114893430)
    });

    public static ImmutableArray<string> ModeNames => modeNames;

    private static readonly ImmutableArray<string> modeDescriptions = ImmutableCollectionsMarshal.AsImmutableArray(new[] {
        ResourceStrings.tds(114893400),
        ResourceStrings.tds(114893459),
        ResourceStrings.tds(114893100),
        ResourceStrings.tds(114893144)
    });

    public static ImmutableArray<string> ModeDescriptions => modeDescriptions;

    public SettingsWindow()
    {
        InitializeComponent();

        try
        {
            // The items must be in place before SelectedIndex is set. Setting the index raises
            // SelectionChanged, which fills in the description.
            ModeComboBox.ItemsSource = ModeNames;

            using RegistryKey key = Registry.LocalMachine.OpenSubKey(ResourceStrings.tds(114893668));

            object val = key?.GetValue(ResourceStrings.tds(114893743));

            // A missing value, a value that isn't a DWORD, or an index at or past the last mode
            // falls back to the first mode.
            if (val is int index && index < ModeNames.Length)
            {
                ModeComboBox.SelectedIndex = index;
            }
            else
            {
                ModeComboBox.SelectedIndex = 0;
            }
        }
        catch (Exception ex)
        {
            DiskMountTasks.WriteLog(ResourceStrings.tds(114893759) + ExceptionFormatter.Format(ex));
            ModeComboBox.SelectedIndex = 0;
            // If the setting can't be read, the box is locked on the first mode.
            ModeComboBox.IsEnabled = false;
        }

        try
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ResourceStrings.tds(114893800)))
            {
                object val = key?.GetValue(ResourceStrings.tds(114893785));

                // The stored flag is inverted: 0 means checked and any other value means
                // unchecked. A missing value also means checked.
                if (val is int value)
                {
                    if (value != 0)
                    {
                        EnabledCheckBox.IsChecked = false;
                    }
                    else
                    {
                        EnabledCheckBox.IsChecked = true;
                    }
                }
                else
                {
                    EnabledCheckBox.IsChecked = true;
                }
            }
        }
        catch (Exception ex)
        {
            DiskMountTasks.WriteLog(ResourceStrings.tds(114893355) + ExceptionFormatter.Format(ex));
            EnabledCheckBox.IsChecked = true;
            EnabledCheckBox.IsEnabled = false;
        }
    }

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
    }

    private void ModeComboBox_SelectionChanged(object sender, RoutedEventArgs e)
    {
        DescriptionText.Text = ModeDescriptions[ModeComboBox.SelectedIndex];
    }

    protected override void OnClosed(EventArgs e)
    {
        // Only OK sets DialogResult to true. Cancel or closing the window saves nothing.
        if (DialogResult == true)
        {
            try
            {
                // CreateSubKey creates the key if it is missing. The flag is written first, so if
                // that write fails, the mode is not saved either.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ResourceStrings.tds(114893800), true))
                {
                    key.SetValue(ResourceStrings.tds(114893785), EnabledCheckBox.IsChecked == true ? 0 : 1);
                }

                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ResourceStrings.tds(114893668), true))
                {
                    key.SetValue(ResourceStrings.tds(114893743), ModeComboBox.SelectedIndex);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceStrings.tds(114893191) + ExceptionFormatter.Format(ex), ResourceStrings.tds(114895891), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        base.OnClosed(e);
    }

    /// <summary>
    /// This is zero until the window's native handle exists.
    /// </summary>
    public nint Handle => new WindowInteropHelper(this).Handle;
}
