using System;
using System.IO.IsolatedStorage;

namespace ComboLookup
{
    /// <summary>
    /// Class is gathering column settings for use in saving grid view layout to IsolatedStore
    /// </summary>
    public class ColumnSetting
    {
        public int DisplayIndex { get; set; }
        /// <summary>
        /// Position in the grid's Columns list, used on load to find the column again; DisplayIndex
        /// holds its on-screen order.
        /// </summary>
        public int Index { get; set; }
        public double Width { get; set; }

        /// <summary>
        /// The parameterless constructor allows the object to be recreated from isolated storage
        /// settings.
        /// </summary>
        public ColumnSetting()
        {
        }

        public ColumnSetting(int displayIndex, int index, double width)
        {
            this.DisplayIndex = displayIndex;
            this.Index = index;
            this.Width = width;
        }
    }
}
