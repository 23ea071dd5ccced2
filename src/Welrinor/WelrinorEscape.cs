using System.Collections.Generic;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// The back-key stack: the Escape key presses the newest registered entry, and does nothing
    /// while a DisableWelrinorEscape is registered.
    /// </summary>
    public class WelrinorEscape : WelrinorSingleton<WelrinorEscape>
    {
        private readonly List<IEscape> entries = new List<IEscape>();

        /// <summary>Adding an entry again moves it to the top.</summary>
        public void Add(IEscape entry)
        {
            entries.Remove(entry);
            entries.Add(entry);
        }

        public void Remove(IEscape entry)
        {
            entries.Remove(entry);
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && entries.Count > 0 && !entries.Exists(entry => entry is DisableWelrinorEscape))
            {
                entries[entries.Count - 1].Escaped();
            }
        }
    }
}
