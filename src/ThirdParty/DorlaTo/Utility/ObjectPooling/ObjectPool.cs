/*
 * Hands out pre-built T instances from an array used as a stack: slots below _nextIndex are lent
 * out, and slots from it upward are free. Allocate takes the next free slot, Release puts an
 * instance back into the slot just vacated, and Resize or Reset rebuild the array with new
 * instances.
 */
using System;

namespace ThirdParty.DorlaTo.Utility.ObjectPooling
{
    public sealed class ObjectPool<T> where T : new()
    {
        T[] _pool;
        /// <summary>
        /// Count of lent-out items, which is also the index of the next free slot.
        /// </summary>
        int _nextIndex;
        readonly int _growSize = 20;


        public ObjectPool(int size)
        {
            Resize(size, false);
        }

        public ObjectPool(int size, int growSize)
        {
            _growSize = growSize;
            Resize(size, false);
        }


        public int Length
        {
            get { return _pool.Length; }
        }


        public int AvailableItems
        {
            get { return _pool.Length - _nextIndex; }
        }


        public int AllocatedItems
        {
            get { return _nextIndex; }
        }


        public T Allocate()
        {
            T instance = default(T);

            if (_nextIndex >= _pool.Length)
            {
                // With the default grow size of 20, the 21st Allocate on a 20-slot pool grows it
                // to 40 and returns slot 20. A grow size of zero or less makes Allocate return
                // default(T) instead.
                if (_growSize > 0)
                    Resize(_pool.Length + _growSize, true);
                else
                    return instance;
            }

            if (_nextIndex < 0 || _nextIndex >= _pool.Length)
                return instance;

            instance = _pool[_nextIndex];
            _nextIndex++;

            return instance;
        }


        public void Release(T instance)
        {
            // A Release when nothing is allocated is ignored.
            if (_nextIndex > 0)
            {
                _nextIndex--;
                _pool[_nextIndex] = instance;
            }
        }


        public void Reset()
        {
            int size = _growSize;
            if (_pool != null)
                size = _pool.Length;

            Resize (size, false);
            _nextIndex = 0;
        }

        
        public void Resize(int size, bool copyExisting)
        {
            lock (this)
            {
                int itemsToCopy = 0;
                T[] newPool = new T[size];

                if (_pool != null)
                {
                    if (copyExisting)
                    {
                        itemsToCopy = _pool.Length;
                        Array.Copy(_pool, newPool, Math.Min(itemsToCopy, size));
                    }
                }

                // Slots not copied from the old array get new instances.
                for (int i = itemsToCopy; i < size; i++)
                    newPool[i] = new T();

                _pool = newPool;
            }
        }
    }
}
