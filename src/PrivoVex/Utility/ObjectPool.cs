using System;
using System.Collections.Concurrent;

namespace PrivoVex.Utility
{
    /// <summary>
    /// Hands out pooled objects, making one with the factory when none is free. RequestRecycler
    /// gives a handed-out object back.
    /// </summary>
    public sealed class ObjectPool<T> where T : class
    {
        private readonly ConcurrentBag<T> items = new ConcurrentBag<T>();
        private readonly Func<T> create;

        public ObjectPool(Func<T> create)
        {
            this.create = create;
        }

        public T Get()
        {
            T item;
            if (!items.TryTake(out item))
                item = create();
            RequestRecycler.Track(item, () => items.Add(item));
            return item;
        }
    }
}
