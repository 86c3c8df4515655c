using System.Reflection;
using Xunit;

namespace Security.Tests;

public class ExceptionFormatterTests
{
    [Fact]
    public void Format_FlattensAggregatesAndDropsReflectionWrappers()
    {
        var ex = new AggregateException(
            new TargetInvocationException(new InvalidOperationException("first")),
            new IOException("second", new ArgumentException("inner")));

        var text = ExceptionFormatter.Format(ex);

        Assert.Contains("InvalidOperationException: first", text);
        Assert.Contains("IOException: second", text);
        Assert.Contains("ArgumentException: inner", text);
        Assert.DoesNotContain(nameof(TargetInvocationException), text);
        Assert.DoesNotContain(nameof(AggregateException), text);
    }
}
