public sealed class PasswordFile
{
}
