/*
 * Holds display data for one virtual disk and derives formatted size and access-mode text for data
 * binding. Only DiskAccess raises change notifications, and it also raises one for the derived
 * DiskAccessString.
 */
using Ralverio.ImageMounter.Devio.Server.Interaction;
using Ralverio.ImageMounter.Forms;
using Ralverio.ImageMounter.IO;
using Ralverio.ImageMounter.IO.Devices;
using Ralverio.ImageMounter.IO.Native;
using LorreVan.VersionCheck;
using DiscUtils;
using LTR.IO;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Ralverio.ImageMounter.IO.Streams;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Ralverio.Common;

namespace LorreVan.Utils.ViewClass
{
    [Serializable]
    internal sealed class DiskStateViewDummy : INotifyPropertyChanged
    {
        public ulong? DiskSizeInt { get; set; }
        public bool? IsReadOnly { get; set; }
        public Ralverio.ImageMounter.Views.DiskStateView DiskStateView { get; set; }

        public string ScsiId { get; set; }

        public string ImagePath { get; set; }
        public string ImageName { get; set; }
        public bool DetailsVisible { get; set; }
        public bool Selected { get; set; }
        public string OfflineString { get; set; }
        public string PartitionLayout { get; set; }
        public string DeviceName { get; set; }
        public string Signature { get; set; }

        /// <summary>
        /// Formats the byte count with the SizeFormat extension when it is known; a null
        /// DiskSizeInt yields the Strings.FrenchWordForUnknown text instead.
        /// </summary>
        public string DiskSize =>
            DiskSizeInt.HasValue ? DiskSizeInt.Value.SizeFormat() : Strings.FrenchWordForUnknown;

        /// <summary>
        /// Static, so one instance is shared by every DiskStateViewDummy.
        /// </summary>
        private static readonly Dictionary<ulong, string> SizesDictionary = new();

        private DevioServiceFactory.VirtualDiskAccess _diskAccess;

        public DevioServiceFactory.VirtualDiskAccess DiskAccess
        {
            get { return _diskAccess; }
            set
            {
                // Assigning the current value again raises no events.
                if (_diskAccess != value)
                {
                    _diskAccess = value;
                    // DiskAccessString is computed from DiskAccess, so bindings to it refresh only
                    // through this second notification.
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DiskAccess"));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DiskAccessString"));
                }
            }
        }

        /// <summary>
        /// Maps each known access mode to its MainForm label; any other value, such as an unnamed
        /// enum value, gives an empty string.
        /// </summary>
        public string DiskAccessString =>
            DiskAccess switch
            {
                DevioServiceFactory.VirtualDiskAccess.ReadOnly => MainForm.ReadOnlyWord,
                DevioServiceFactory.VirtualDiskAccess.ReadWrite => MainForm.ReadWriteWord,
                DevioServiceFactory.VirtualDiskAccess.WriteOverlay => MainForm.WriteOverlayWord,
                _ => string.Empty,
            };

        /// <summary>
        /// Raised only by the DiskAccess setter; the other settable properties change without
        /// notification.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
