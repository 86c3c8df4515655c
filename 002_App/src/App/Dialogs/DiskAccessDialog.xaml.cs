#pragma warning disable 1591

namespace App.Dialogs {
    
    
    /// <summary>
    /// DiskAccessDialog
    /// </summary>
    public sealed partial class DiskAccessDialog : System.Windows.Window {
        
        private bool protectValue;
        
        private bool persistValue;
        
        private bool readOnlyValue;
        
        private bool persistFlag;
        
        private bool readOnlyFlag;
        
        public DiskAccessDialog() {
            InitializeComponent();
        }
        
        public bool GetReadOnlyValue() {
            return this.readOnlyValue;
        }
        
        public void SetReadOnlyValue(bool value) {
            this.readOnlyValue = value;
        }
        
        public bool GetPersistFlag() {
            return this.persistFlag;
        }
        
        public void SetPersistFlag(bool value) {
            this.persistFlag = value;
        }
        
        public bool GetReadOnlyFlag() {
            return this.readOnlyFlag;
        }
        
        public void SetReadOnlyFlag(bool value) {
            this.readOnlyFlag = value;
        }
        
        public bool IsReadOnlyChecked() {
            return this.ReadOnlyOption.IsChecked.GetValueOrDefault();
        }
        
        public void SetReadOnlyChecked(bool value) {
            if (value) {
                this.ReadOnlyOption.IsChecked = true;
            }
            else if (this.WriteOverlayOption.IsEnabled) {
                this.WriteOverlayOption.IsChecked = true;
            }
            else if (this.ReadWriteOption.IsEnabled) {
                this.ReadWriteOption.IsChecked = true;
            }
        }
        
        public bool IsOverlayPersistChecked() {
            return this.OverlayPersistCheck.IsChecked.GetValueOrDefault();
        }
        
        public bool IsOverlayDiscardChecked() {
            return this.OverlayDiscardCheck.IsChecked.GetValueOrDefault();
        }
        
        public bool IsOverlayTempChecked() {
            return this.OverlayTempCheck.IsChecked.GetValueOrDefault();
        }
        
        public Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess GetSelectedAccess() {
            if (this.ReadOnlyOption.IsChecked.GetValueOrDefault()) {
                return Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadOnly;
            }
            else if (this.ReadWriteOption.IsChecked.GetValueOrDefault()) {
                return Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal;
            }
            else if (this.WriteOverlayOption.IsChecked.GetValueOrDefault()) {
                return Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay;
            }
            else if (this.WriteTempOption.IsChecked.GetValueOrDefault()) {
                return Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem;
            }
            else if (this.SharedOption.IsChecked.GetValueOrDefault()) {
                return Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem;
            }
            else {
                throw new System.InvalidOperationException(ResourceStrings.tds(114896055));
            }
        }
        
        public void SetSelectedAccess(Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess value) {
            switch (value) {
                case Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadOnly:
                    this.ReadOnlyOption.IsChecked = true;
                    break;
                case Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal:
                    this.ReadWriteOption.IsChecked = true;
                    break;
                case Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay:
                    this.WriteOverlayOption.IsChecked = true;
                    break;
                case Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem:
                    this.WriteTempOption.IsChecked = true;
                    break;
                case Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem:
                    this.SharedOption.IsChecked = true;
                    break;
                default:
                    throw new System.InvalidOperationException(ResourceStrings.tds(114896112) + value);
            }
        }
        
        public uint GetSectorSize() {
            return uint.Parse(this.SectorSizeBox.Text, System.Globalization.NumberFormatInfo.CurrentInfo);
        }
        
        public void SetSectorSize(uint value) {
            this.SectorSizeBox.Text = value.ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
        }
        
        public void UpdateAccessOptions(System.Collections.Generic.IEnumerable<Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess> value) {
            foreach (var access in value) {
                switch (access) {
                    case Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadOnly:
                        this.ReadOnlyOption.IsEnabled = true;
                        this.ReadOnlyLabel.IsEnabled = true;
                        break;
                    case Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadWriteOriginal:
                        this.ReadWriteOption.IsEnabled = true;
                        this.ReadWriteLabel.IsEnabled = true;
                        break;
                    case Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadWriteOverlay:
                        this.WriteOverlayOption.IsEnabled = true;
                        this.WriteOverlayLabel.IsEnabled = true;
                        break;
                    case Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadOnlyFileSystem:
                        this.WriteTempOption.IsEnabled = true;
                        this.WriteTempPanel.IsEnabled = true;
                        break;
                    case Ralverio.ImageMounter.Devio.Server.Interaction.DevioServiceFactory.VirtualDiskAccess.ReadWriteFileSystem:
                        this.SharedOption.IsEnabled = true;
                        this.SharedLabel.IsEnabled = true;
                        break;
                }
            }
            
            if (this.WriteTempOption.IsEnabled) {
                this.WriteTempLabel.Visibility = System.Windows.Visibility.Collapsed;
            }
            else {
                this.WriteTempLabel.Visibility = System.Windows.Visibility.Visible;
            }
            
            if (this.SharedOption.IsEnabled) {
                this.SharedHintLabel.Visibility = System.Windows.Visibility.Collapsed;
            }
            else {
                this.SharedHintLabel.Visibility = System.Windows.Visibility.Visible;
            }
            
            if (!AppEnvironment.aeri) {
                this.WriteTempOption.IsEnabled = false;
                this.WriteTempPanel.IsEnabled = false;
                this.SharedOption.IsEnabled = false;
                this.SharedLabel.IsEnabled = false;
            }
        }
        
        public bool GetProtectValue() {
            return this.protectValue;
        }
        
        public void SetProtectValue(bool value) {
            this.protectValue = value;
            this.UpdateOptionStates();
        }
        
        public bool GetPersistValue() {
            return this.persistValue;
        }
        
        public void SetPersistValue(bool value) {
            this.persistValue = value;
            this.UpdateOptionStates();
        }
        
        public bool IsTempDeleteChecked() {
            return this.TempDeleteCheck.IsChecked.GetValueOrDefault();
        }
        
        public void SetTempDeleteChecked(bool value) {
            this.TempDeleteCheck.IsChecked = value;
        }
        
        public void SetWriteTempEnabled(bool value) {
            this.WriteTempOption.IsEnabled = value;
            this.WriteTempPanel.IsEnabled = value;
            this.SharedOption.IsEnabled = value;
            this.SharedLabel.IsEnabled = value;
        }
        
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            base.OnClosing(e);
            this.SetReadOnlyValue(this.ProtectCheck.IsChecked.GetValueOrDefault());
            this.SetPersistFlag(this.PersistCheck.IsChecked.GetValueOrDefault());
            this.SetReadOnlyFlag(this.ReadOnlyCheck.IsChecked.GetValueOrDefault());
        }
        
        private void OkButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.DialogResult = true;
        }
        
        private void Option_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.UpdateOptionStates();
        }
        
        private void UpdateOptionStates() {
            if (this.ReadOnlyOption.IsChecked.GetValueOrDefault() || this.ReadWriteOption.IsChecked.GetValueOrDefault() || this.WriteOverlayOption.IsChecked.GetValueOrDefault()) {
                this.ProtectCheck.IsEnabled = this.GetProtectValue();
                this.ProtectLabel.IsEnabled = this.GetProtectValue();
                this.SectorSizeBox.IsEnabled = true;
                this.SectorSizeLabel.IsEnabled = true;
                this.PersistCheck.IsEnabled = !this.GetPersistValue();
                this.PersistLabel.IsEnabled = !this.GetPersistValue();
                this.ReadOnlyCheck.IsEnabled = true;
            }
            else {
                this.ProtectCheck.IsEnabled = false;
                this.ProtectLabel.IsEnabled = false;
                this.SectorSizeBox.IsEnabled = false;
                this.SectorSizeLabel.IsEnabled = false;
                this.PersistCheck.IsEnabled = false;
                this.PersistLabel.IsEnabled = false;
                this.ReadOnlyCheck.IsEnabled = false;
                this.ReadOnlyCheck.IsChecked = false;
            }
            
            if (this.WriteOverlayOption.IsChecked.GetValueOrDefault()) {
                this.WriteOverlayOptionsPanel.IsEnabled = true;
                if (this.OverlayDiscardCheck.IsChecked.GetValueOrDefault()) {
                    this.OverlayPersistCheck.IsEnabled = false;
                    this.OverlayPersistCheck.IsChecked = false;
                    this.OverlayTempCheck.IsEnabled = false;
                    this.OverlayTempCheck.IsChecked = true;
                }
                else if (this.ReadOnlyCheck.IsChecked.GetValueOrDefault()) {
                    this.OverlayPersistCheck.IsEnabled = true;
                    this.OverlayTempCheck.IsEnabled = false;
                    this.OverlayTempCheck.IsChecked = false;
                }
                else {
                    this.OverlayPersistCheck.IsEnabled = true;
                    this.OverlayTempCheck.IsEnabled = true;
                }
            }
            else {
                this.WriteOverlayOptionsPanel.IsEnabled = false;
            }
            
            if (this.WriteTempOption.IsChecked.GetValueOrDefault()) {
                this.TempDeleteCheck.IsEnabled = true;
            }
            else {
                this.TempDeleteCheck.IsEnabled = false;
            }
        }
    }
}

#pragma warning restore 1591
