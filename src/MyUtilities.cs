using System;
using UnityEngine;

namespace ApplicationConfig.Ingame
{
    public static class MyUtilities
    {
        /// <summary>
        /// Reads a text asset of comma-separated integers: one table row a line, `columns` values a row.
        /// </summary>
        public static int[,] ParseFile(string path, int columns)
        {
            string[] lines = Resources.Load<TextAsset>(path).text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            int[,] table = new int[lines.Length, columns];
            for (int row = 0; row < lines.Length; row++)
            {
                string[] cells = lines[row].Split(',');
                for (int column = 0; column < columns; column++)
                {
                    table[row, column] = int.Parse(cells[column].Trim());
                }
            }
            return table;
        }
    }
}
