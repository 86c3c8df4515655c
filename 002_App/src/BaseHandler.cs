/// <summary>
/// Base of the program's callback handlers (the VSS requestor logger, the in-memory storage and
/// format handlers). The handlers keep their own callbacks; the base holds nothing that any file
/// calls.
/// </summary>
internal abstract class BaseHandler
{
}
