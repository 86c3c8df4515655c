/// <summary>
/// The kind of key a descriptor header describes.
/// </summary>
public enum KeyDescriptor
{
}
