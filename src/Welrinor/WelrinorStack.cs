using System.Collections.Generic;

namespace Welrinor
{
    /// <summary>
    /// A stack that also allows removing an item from anywhere in it.
    /// </summary>
    public class WelrinorStack<T>
    {
        private readonly List<T> items = new List<T>();

        public void Push(T item)
        {
            items.Add(item);
        }

        public T Peek()
        {
            return items[items.Count - 1];
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public void Remove(T item)
        {
            items.Remove(item);
        }

        public bool IsEmpty()
        {
            return items.Count == 0;
        }
    }
}
