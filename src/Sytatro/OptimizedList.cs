using System;

namespace Sytatro
{
    /// <summary>
    /// A growing array that keeps its storage when shrunk. Writing at an index at or past Count
    /// grows the list to that index.
    /// </summary>
    public class OptimizedList<T>
    {
        private T[] _items = new T[8];
        private int _count;

        public int Count
        {
            get { return _count; }
        }

        public T this[int index]
        {
            get
            {
                if (index >= _count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                return _items[index];
            }
            set
            {
                if (index >= _count)
                {
                    SetSizeDirty(index + 1);
                }
                _items[index] = value;
            }
        }

        public void Add(T item)
        {
            this[_count] = item;
        }

        public void AddRange(OptimizedList<T> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Add(list[i]);
            }
        }

        /// <summary>
        /// Sets Count without clearing: entries keep whatever the storage held.
        /// </summary>
        public void SetSizeDirty(int size)
        {
            if (size > _items.Length)
            {
                Array.Resize(ref _items, Math.Max(size, _items.Length * 2));
            }
            _count = size;
        }

        public void Resize(int size)
        {
            Resize(size, true);
        }

        /// <summary>
        /// Sets Count keeping the entries below the old Count; clearNew resets the entries added by
        /// growing to default, otherwise they keep what the storage held.
        /// </summary>
        public void Resize(int size, bool clearNew)
        {
            int oldCount = _count;
            SetSizeDirty(size);
            if (clearNew && size > oldCount)
            {
                Array.Clear(_items, oldCount, size - oldCount);
            }
        }

        public T[] ToArray()
        {
            T[] result = new T[_count];
            Array.Copy(_items, result, _count);
            return result;
        }
    }
}
