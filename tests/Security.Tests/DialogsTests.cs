using LorreVan.Utils.ViewClass;
using Xunit;

namespace Security.Tests;

public class DialogsTests
{
    [Fact]
    public void ShadowCopyRow_LabelDropsPrefixBracesColonsAndSpaces()
    {
        var item = new VSCMountItem
        {
            DevicePath = @"\\?\GLOBALROOT\Device\HarddiskVolumeShadowCopy1",
            CreationTimestamp = new DateTime(2024, 5, 6, 7, 8, 0),
            SnapshotId = new Guid("0f6a3b6c-1d2e-4f50-8a9b-0c1d2e3f4a5b"),
        };

        Assert.Equal("GLOBALROOT\\Device\\HarddiskVolumeShadowCopy1\nTime__2024-05-06T07_08UTC\nSnapshotId__0f6a3b6c-1d2e-4f50-8a9b-0c1d2e3f4a5b", item.ToString());

        item.OriginalVolumeName = @"\\?\Volume{1}\";
        Assert.StartsWith(@"Volume1}\", item.ToString());
    }
}
