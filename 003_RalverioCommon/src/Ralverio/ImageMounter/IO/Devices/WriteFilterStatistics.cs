namespace Ralverio.ImageMounter.IO.Devices
{
    /// <summary>
    /// Counters of the write filter on a disk with a write overlay, as a disk list row keeps
    /// them. Nothing in the program reads a counter, so none is declared.
    /// </summary>
    public readonly struct WriteFilterStatistics
    {
    }
}
