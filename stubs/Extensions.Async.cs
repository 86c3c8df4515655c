// Stand-in for the maker's async extensions:
// only the members the program calls, written from its callers.
namespace LTRData.Extensions.Async;

public static class AsyncExtensions
{
    public static ValueTask<T> AsValueTask<T>(this Task<T> task) => new(task);
}
