/*
 * Keeps a disposable's context under one lock, so values can be merged into it until disposal
 * begins, and only the first caller to begin disposal is told it is first.
 */
namespace Nito.Disposables.Internals
{
    using System;

    /// <summary>
    /// The context of a single-dispose type, handed to the first disposal only.
    /// </summary>
    internal sealed class SingleDisposeContext<T>
    {
        private readonly object mutex = new object();
        private T? context;
        private bool disposing;

        public SingleDisposeContext(T? context) => this.context = context;

        public bool TryAdd(T value, Func<T, T, T> combine)
        {
            lock (this.mutex)
            {
                if (this.disposing)
                    return false;
                // A null context takes the value as it is; otherwise it becomes combine(old,
                // value).
                this.context = this.context == null ? value : combine(this.context, value);
                return true;
            }
        }

        public bool TryBeginDispose(out T context)
        {
            lock (this.mutex)
            {
                context = this.context!;
                // Later calls return false but still receive the context.
                var first = !this.disposing;
                this.disposing = true;
                return first;
            }
        }
    }
}
