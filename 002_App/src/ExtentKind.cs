/// <summary>
/// The flags of a shadow-copy store block descriptor.
/// </summary>
internal enum ExtentKind
{
    Forwarder = 1,
    Overlay = 2,
    NotUsed = 4,
}
