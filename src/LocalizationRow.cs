using System;

namespace Google2u
{
    /// <summary>
    /// One row of the localization sheet: a text per language column.
    /// </summary>
    public class LocalizationRow
    {
        private readonly string[] cells;

        public LocalizationRow(string[] cells)
        {
            this.cells = cells;
        }

        public int Length
        {
            get { return cells.Length; }
        }

        public string this[int index]
        {
            get { return cells[index]; }
        }

        public string GetStringDataByIndex(int index)
        {
            return cells[index];
        }

        /// <summary>
        /// The text in the column of the given language code; empty when the sheet has no such column.
        /// </summary>
        public string GetStringData(string code)
        {
            int index = Array.IndexOf(Localization.Codes, code);
            return index < 0 ? string.Empty : cells[index];
        }
    }
}
