using System.Threading;

namespace PrivoVex.Utility
{
    /// <summary>
    /// Lets one request at a time through, and keeps the result of its last request.
    /// </summary>
    public sealed class SyncGate<T>
    {
        public readonly ReaderWriterLockSlim _requestModifier;

        private T lastResult;

        public SyncGate(bool bSupportsRecursion)
        {
            _requestModifier = new ReaderWriterLockSlim(bSupportsRecursion ? LockRecursionPolicy.SupportsRecursion : LockRecursionPolicy.NoRecursion);
        }

        public void SetDefaultKeysForFailedRequest()
        {
            lastResult = default(T);
        }

        public void SetDefaultKeysForFailedRequest(T value)
        {
            lastResult = value;
        }
    }

    public static class LockExtension
    {
        /// <summary>
        /// Leaves the write lock only where this thread holds it.
        /// </summary>
        public static void ExitWriteLock_If_Loockheld(this ReaderWriterLockSlim rwLock)
        {
            if (rwLock.IsWriteLockHeld)
                rwLock.ExitWriteLock();
        }
    }
}
