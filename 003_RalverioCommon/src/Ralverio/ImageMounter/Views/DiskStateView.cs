namespace Ralverio.ImageMounter.Views
{
    /// <summary>
    /// A row of the mounted-disk list: the device, its image and where its volumes are mounted.
    /// </summary>
    public class DiskStateView
    {
        public DeviceProperties DeviceProperties { get; set; }

        public string DevicePath { get; set; }

        public string DeviceName { get; set; }

        public string ImagePath { get; set; }

        public string[] Volumes { get; set; }

        public string[] MountPoints { get; set; }
    }
}
