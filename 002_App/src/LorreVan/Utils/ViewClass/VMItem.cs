/*
 * Describes one virtual machine as a row for a property grid or list, with the DisplayName
 * attributes giving the column headings. The Guid is reached through GetId and SetId methods
 * rather than a property, so binding that lists properties does not show it.
 */
using System;
using System.ComponentModel;

namespace LorreVan.Utils.ViewClass
{
    [Serializable]
    public sealed class VMItem
    {
        private Guid id;

        [DisplayName("Virtual machine")]
        public string VirtualMachine { get; set; }
        public Guid GetId() => id;
        public void SetId(Guid value) => id = value;
        [DisplayName("State")]
        public string State { get; set; }
        [DisplayName("Running time")]
        public TimeSpan? RunningTime { get; set; }
        [DisplayName("Created")]
        public DateTime Created { get; set; }
    }
}
