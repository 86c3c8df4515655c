/// <summary>
/// The handler that ServiceConfigurator starts with; no file calls a member of it.
/// </summary>
internal sealed class InMemoryStorage : BaseHandler
{
}
