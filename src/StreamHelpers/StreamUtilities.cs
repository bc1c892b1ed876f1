/*
 * Reads a whole stream into a byte array, picking a route by the stream's kind, and copies one
 * stream into another. ToByteArray takes a MemoryStream's contents directly. It reads seekable
 * streams in place from the start, and sends every other stream through CopyStream into a
 * temporary MemoryStream.
 */
namespace StreamHelpers
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;

    internal static class StreamUtilities
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ToByteArray(System.IO.Stream source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(StringTable.StringLookup.GetString(0x32072));
            }
            System.IO.MemoryStream stream = source as System.IO.MemoryStream;
            if (stream != null)
            {
                // ToArray returns the full contents whatever the current Position is, so no
                // rewinding is needed.
                return stream.ToArray();
            }
            if (source.CanSeek)
            {
                return ReadSeekable(source);
            }
            return ReadUnseekable(source);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] ReadSeekable(System.IO.Stream source)
        {
            // The buffer is sized from Length and Position is reset to 0, so the caller's current
            // position is ignored. Read may return fewer bytes than asked for, which is why it
            // loops.
            byte[] buffer = new byte[source.Length];
            source.Position = 0;
            int offset = 0;
            while (offset < buffer.Length)
            {
                int count = source.Read(buffer, offset, buffer.Length - offset);
                if (count <= 0)
                {
                    break;
                }
                offset += count;
            }
            // If Read returns 0 before the buffer is full, the method throws instead of returning
            // a partly filled array.
            if (offset < buffer.Length)
            {
                throw new InvalidOperationException(StringTable.StringLookup.GetString(0x32082));
            }
            return buffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] ReadUnseekable(System.IO.Stream source)
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                CopyStream(source, stream);
                return stream.ToArray();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CopyStream(System.IO.Stream source, System.IO.Stream destination)
        {
            if (source == null)
            {
                throw new ArgumentNullException(StringTable.StringLookup.GetString(0x320B8));
            }
            if (destination == null)
            {
                throw new ArgumentNullException(StringTable.StringLookup.GetString(0x320C4));
            }
            // Copies in 4096-byte chunks until Read returns 0. A 10000-byte source takes reads of
            // 4096, 4096 and 1808 bytes. The destination is neither flushed nor rewound.
            byte[] buffer = new byte[0x1000];
            while (true)
            {
                int count = source.Read(buffer, 0, buffer.Length);
                if (count == 0)
                {
                    return;
                }
                destination.Write(buffer, 0, count);
            }
        }
    }
}
