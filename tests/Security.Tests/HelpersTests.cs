using System.Collections;
using System.ComponentModel;
using Xunit;

namespace Security.Tests;

public class HelpersTests
{
    public sealed class Row
    {
        [DisplayName("Disk name")]
        public string Name { get; set; } = "";

        public long Size { get; set; }
    }

    [Fact]
    public void SortableBindingList_BindsTheRowsPropertiesAndKeepsItsSortOnInsert()
    {
        var list = new SortableBindingList<Row>();
        list.Add(new Row { Name = "a", Size = 5 });
        list.Add(new Row { Name = "b", Size = 20 });

        var properties = list.GetItemProperties(null);
        Assert.Equal("Disk name", properties["Name"]!.DisplayName);

        ((IBindingList)list).ApplySort(properties["Size"]!, ListSortDirection.Descending);
        list.Add(new Row { Name = "c", Size = 10 });

        Assert.Equal(new[] { "b", "c", "a" }, list.Select(row => row.Name));
    }
}
