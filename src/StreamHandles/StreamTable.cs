/*
 * Maps integer handles to Stream objects, so callers can pass a number instead of the stream
 * itself. Register hands out handles, GetStream looks them up and Unregister drops them. All three
 * share one dictionary and take the same lock, so calls from several threads don't interleave.
 */
namespace StreamHandles
{
    using Bootstrap2;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;

    internal static class StreamTable
    {
        private static readonly object syncRoot;
        private static int nextHandle;
        private static readonly Dictionary<int, System.IO.Stream> streams;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Register(System.IO.Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(StringTable.StringLookup.GetString(0x320CC));
            }
            lock (syncRoot)
            {
                // Post-increment hands out the current value and then advances the counter, so the
                // first stream gets 1 and the next gets 2. Handles freed by Unregister are never
                // handed out again.
                int num = nextHandle++;
                streams.Add(num, stream);
                return num;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Unregister(int handle)
        {
            lock (syncRoot)
            {
                // Removing an unknown handle does nothing. The stream is only dropped from the
                // table and is not disposed here.
                streams.Remove(handle);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.IO.Stream GetStream(int handle)
        {
            lock (syncRoot)
            {
                System.IO.Stream stream;
                // TryGetValue leaves stream null when the handle is missing, so an unknown or
                // unregistered handle returns null instead of throwing.
                streams.TryGetValue(handle, out stream);
                return stream;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static StreamTable()
        {
            AppBootstrap.XkTr5xCz8M9Y9();
            syncRoot = new object();
            nextHandle = 1;
            streams = new Dictionary<int, System.IO.Stream>();
        }
    }
}
