/// <summary>
/// The encryption method of a BitLocker volume, as libbde reports it (a 16-bit value).
/// </summary>
internal enum EncryptionMethod : ushort
{
}
