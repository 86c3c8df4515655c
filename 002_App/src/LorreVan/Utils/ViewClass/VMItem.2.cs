/*
 * Grid row for one virtual machine, with a DisplayName caption for each column.
 */
using System;
using System.ComponentModel;

namespace LorreVan.Utils.ViewClass
{
    [Serializable]
    public sealed class VMItem
    {
        private Guid vmId;

        [DisplayName("Virtual machine")]
        public string VirtualMachine { get; set; }

        [DisplayName("State")]
        public string State { get; set; }

        /// <summary>
        /// Nullable, so a row can have no running time, while Created always holds a value.
        /// </summary>
        [DisplayName("Running time")]
        public TimeSpan? RunningTime { get; set; }

        [DisplayName("Created")]
        public DateTime Created { get; set; }
    }
}
