public sealed class Session2
{
}
