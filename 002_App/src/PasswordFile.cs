public sealed class PasswordFile
{
    public string Path { get; set; }
}
