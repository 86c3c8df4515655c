using System;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Security.Tests;

public class WmiTests
{
    [Fact]
    public async Task JobWaitReturnsTheCodeWhenNoJobCameBack()
    {
        // 4096 means "job started", but without a job path there is nothing to wait on.
        Assert.Equal(4096u, await WmiOperations.RetryWithDelayAsync(4096, null, null, CancellationToken.None));
    }
}
