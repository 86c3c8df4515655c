/*
 * Backs a modal dialog for choosing how a virtual disk is accessed: one of five
 * DevioServiceFactory.VirtualDiskAccess values, each shown as a radio button, plus size,
 * persistence and remember options. ApplyAccessAvailability only enables controls, so the offered
 * modes start out disabled until it runs. Two caller-set flags, together with the checked radio
 * button, drive UpdateControls, which enables or disables the dependent controls. On closing, the
 * two checkbox states are copied back into fields so that their getters report the user's final
 * choice.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Globalization;
using Ralverio.ImageMounter.Devio.Server.Interaction;

namespace App.Dialogs;

/// <summary>
/// Interaction logic for DiskAccessWindow.xaml
/// </summary>
public sealed partial class DiskAccessWindow : Window
{
    /// <summary>
    /// Set by the caller and read by UpdateControls: writeAccessEnabled gates the persist option,
    /// and readOnlyAccessEnabled disables the remember option.
    /// </summary>
    private bool writeAccessEnabled;
    private bool readOnlyAccessEnabled;
    /// <summary>
    /// These cached states change only in their setters, which also update the checkbox, and in
    /// OnClosing, so between those points they can differ from the live checkbox.
    /// </summary>
    private bool startupMountChecked;
    private bool rememberSettings;

    public DiskAccessWindow()
    {
        InitializeComponent();
    }

    public bool GetStartupMountChecked()
    {
        return startupMountChecked;
    }

    public void SetStartupMountChecked(bool value)
    {
        startupMountChecked = value;
        persistCheckBox.IsChecked = value;
    }

    public bool GetRememberSettings()
    {
        return rememberSettings;
    }

    public void SetRememberSettings(bool value)
    {
        rememberSettings = value;
        rememberCheckBox.IsChecked = value;
    }

    public bool GetReadWriteChecked()
    {
        return readWriteRadio.IsChecked ?? false;
    }

    public void SetReadWriteChecked(bool value)
    {
        // Passing false checks the write-only radio, or else the read-only radio, whichever is
        // enabled first; if neither is enabled, no radio is touched.
        if (value)
        {
            readWriteRadio.IsChecked = true;
        }
        else if (writeOnlyRadio.IsEnabled)
        {
            writeOnlyRadio.IsChecked = true;
        }
        else if (readOnlyRadio.IsEnabled)
        {
            readOnlyRadio.IsChecked = true;
        }
    }

    public bool GetReadOnlyCheckBoxChecked()
    {
        return readOnlyCheckBox.IsChecked ?? false;
    }

    public bool GetWriteOnlyCheckBoxChecked()
    {
        return writeOnlyCheckBox.IsChecked ?? false;
    }

    public DevioServiceFactory.VirtualDiskAccess GetSelectedAccess()
    {
        // The first checked radio in this order decides the result; with none checked it throws
        // InvalidOperationException.
        if (readWriteRadio.IsChecked ?? false)
        {
            return DevioServiceFactory.VirtualDiskAccess.ReadOnly;
        }
        if (readOnlyRadio.IsChecked ?? false)
        {
            return DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal;
        }
        if (writeOnlyRadio.IsChecked ?? false)
        {
            return DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay;
        }
        if (wholeDiskRadio.IsChecked ?? false)
        {
            return DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem;
        }
        if (partitionRadio.IsChecked ?? false)
        {
            return DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem;
        }
        throw new InvalidOperationException(ResourceStrings.tds(114896055));
    }

    public void SetSelectedAccess(DevioServiceFactory.VirtualDiskAccess value)
    {
        // Checks the same radio that GetSelectedAccess maps to this value; setting IsChecked in
        // code raises no Click, so Option_Click does not run and the dependent controls refresh
        // only on the next UpdateControls call.
        switch (value)
        {
            case DevioServiceFactory.VirtualDiskAccess.ReadOnly:
                readWriteRadio.IsChecked = true;
                break;

            case DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal:
                readOnlyRadio.IsChecked = true;
                break;

            case DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay:
                writeOnlyRadio.IsChecked = true;
                break;

            case DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem:
                wholeDiskRadio.IsChecked = true;
                break;

            case DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem:
                partitionRadio.IsChecked = true;
                break;

            default:
                throw new InvalidOperationException(ResourceStrings.tds(114896112) + value);
        }
    }

    public uint GetSizeValue()
    {
        // The default integer style allows no group separators, so in a culture using commas
        // "1,024" throws FormatException, and "-1" or any value above uint.MaxValue throws
        // OverflowException.
        return uint.Parse(sizeComboBox.Text, NumberFormatInfo.CurrentInfo);
    }

    public void SetSizeValue(uint value)
    {
        sizeComboBox.Text = value.ToString(NumberFormatInfo.CurrentInfo);
    }

    public void ApplyAccessAvailability(IEnumerable<DevioServiceFactory.VirtualDiskAccess> value)
    {
        // Each listed value enables its radio and label; absent values leave their controls as
        // they were, a duplicate just enables the same pair again, and an unknown value is
        // ignored.
        foreach (var val in value)
        {
            switch (val)
            {
                case DevioServiceFactory.VirtualDiskAccess.ReadOnly:
                    readWriteRadio.IsEnabled = true;
                    readWriteLabel.IsEnabled = true;
                    break;

                case DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal:
                    readOnlyRadio.IsEnabled = true;
                    readOnlyLabel.IsEnabled = true;
                    break;

                case DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay:
                    writeOnlyRadio.IsEnabled = true;
                    writeOnlyLabel.IsEnabled = true;
                    break;

                case DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem:
                    wholeDiskRadio.IsEnabled = true;
                    wholeDiskPanel.IsEnabled = true;
                    break;

                case DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem:
                    partitionRadio.IsEnabled = true;
                    partitionLabel.IsEnabled = true;
                    break;
            }
        }

        // The hint labels are shown only when their option ended up unavailable, so they are
        // evaluated after the loop.
        if (wholeDiskRadio.IsEnabled)
        {
            wholeDiskLabel.Visibility = Visibility.Hidden;
        }
        else
        {
            wholeDiskLabel.Visibility = Visibility.Visible;
        }

        if (partitionRadio.IsEnabled)
        {
            partitionSizeLabel.Visibility = Visibility.Hidden;
        }
        else
        {
            partitionSizeLabel.Visibility = Visibility.Visible;
        }

        // This runs last and overrides the loop: when AppEnvironment.aeri is false, both
        // file-system options end disabled even if listed, yet their hint labels stay hidden
        // because they were set above.
        if (!AppEnvironment.aeri)
        {
            wholeDiskRadio.IsEnabled = false;
            wholeDiskPanel.IsEnabled = false;
            partitionRadio.IsEnabled = false;
            partitionLabel.IsEnabled = false;
        }
    }

    public bool GetWriteAccessEnabled()
    {
        return writeAccessEnabled;
    }

    public void SetWriteAccessEnabled(bool value)
    {
        writeAccessEnabled = value;

        // Refreshes at once so the dependent controls follow the new flag.
        UpdateControls();
    }

    public bool GetReadOnlyAccessEnabled()
    {
        return readOnlyAccessEnabled;
    }

    public void SetReadOnlyAccessEnabled(bool value)
    {
        readOnlyAccessEnabled = value;

        UpdateControls();
    }

    public bool GetWholeDiskOptionChecked()
    {
        return wholeDiskOptionCheckBox.IsChecked ?? false;
    }

    public void SetPersistChecked(bool value)
    {
        wholeDiskOptionCheckBox.IsChecked = value;
    }

    public void SetWholeDiskEnabled(bool value)
    {
        // Unlike ApplyAccessAvailability, this can also disable both options, and it leaves the
        // hint labels unchanged.
        wholeDiskRadio.IsEnabled = value;
        wholeDiskPanel.IsEnabled = value;
        partitionRadio.IsEnabled = value;
        partitionLabel.IsEnabled = value;
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);

        // The fields are refreshed even when e.Cancel was set, so a cancelled close still copies
        // the checkbox states.
        SetStartupMountChecked(persistCheckBox.IsChecked ?? false);
        SetRememberSettings(rememberCheckBox.IsChecked ?? false);
    }

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
        // In a window shown with ShowDialog, setting DialogResult closes it, which runs OnClosing,
        // and makes ShowDialog return true.
        DialogResult = true;
    }

    private void Option_Click(object sender, RoutedEventArgs e)
    {
        UpdateControls();
    }

    private void UpdateControls()
    {
        // With any of the first three modes, persist follows writeAccessEnabled and remember is
        // enabled only while readOnlyAccessEnabled is false; for example, both flags true enables
        // persist but disables remember.
        if (readWriteRadio.IsChecked == true || readOnlyRadio.IsChecked == true || writeOnlyRadio.IsChecked == true)
        {
            persistCheckBox.IsEnabled = GetWriteAccessEnabled();
            persistLabel.IsEnabled = GetWriteAccessEnabled();
            sizeComboBox.IsEnabled = true;
            sizeLabel.IsEnabled = true;

            rememberCheckBox.IsEnabled = !GetReadOnlyAccessEnabled();
            rememberLabel.IsEnabled = !GetReadOnlyAccessEnabled();
        }
        else
        {
            persistCheckBox.IsEnabled = false;
            persistLabel.IsEnabled = false;
            sizeComboBox.IsEnabled = false;
            sizeLabel.IsEnabled = false;
            rememberCheckBox.IsEnabled = false;
            rememberLabel.IsEnabled = false;
        }

        if (writeOnlyRadio.IsChecked == true)
        {
            writeOptionsPanel.IsEnabled = true;
            // A checked read-only box forces the write-only box checked and locks it; unchecking
            // read-only later only unlocks it and leaves it checked.
            if (readOnlyCheckBox.IsChecked == true)
            {
                writeOnlyCheckBox.IsEnabled = false;
                writeOnlyCheckBox.IsChecked = true;
            }
            else
            {
                writeOnlyCheckBox.IsEnabled = true;
            }
        }
        else
        {
            writeOptionsPanel.IsEnabled = false;
        }

        if (wholeDiskRadio.IsChecked == true)
        {
            wholeDiskOptionCheckBox.IsEnabled = true;
        }
        else
        {
            wholeDiskOptionCheckBox.IsEnabled = false;
        }
    }
}
