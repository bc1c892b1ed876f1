// Stands in for zlib.net (ComponentAce) ZOutputStream, handing the work on to SharpZipLib (served with NPOI).
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression;

namespace zlib
{
    /// <summary>
    /// Gives a write-only Stream that either deflates the bytes written to it into a zlib stream or
    /// inflates a zlib stream written to it, and passes the result on to the wrapped output stream.
    /// The constructor that is called picks the mode: only one of SharpZipLib's Deflater and
    /// Inflater is created, and Write and Close check which field is non-null. Write hands each
    /// chunk to that codec and drains it through a 4096-byte buffer. In deflate mode the data is
    /// complete only after Close finishes the deflater. zlibConst supplies the default level, -1.
    /// </summary>
    public static class zlibConst
    {
        public const int Z_DEFAULT_COMPRESSION = -1;
    }

    /// <summary>
    /// As in zlib.net: built with a level it deflates what is written into a zlib stream, built
    /// without one it inflates the zlib stream written to it. Close finishes and flushes the output.
    /// </summary>
    public class ZOutputStream : Stream
    {
        private readonly Stream output;
        private readonly Deflater deflater;
        private readonly Inflater inflater;
        private readonly byte[] buffer = new byte[4096];
        private bool closed;

        /// <summary>
        /// Without a level the stream inflates, and the deflater field stays null, which is what
        /// Write and Close test to pick the mode.
        /// </summary>
        public ZOutputStream(Stream output)
        {
            this.output = output;
            this.inflater = new Inflater();
        }

        public ZOutputStream(Stream output, int level)
        {
            this.output = output;
            this.deflater = new Deflater(level);
        }

        public override void Write(byte[] data, int offset, int count)
        {
            if (deflater != null)
            {
                deflater.SetInput(data, offset, count);
                // Copies compressed output until the deflater has used up this chunk; a zero
                // return also ends the loop, so output the deflater still holds is written by a
                // later Write or by Close.
                while (!deflater.IsNeedingInput)
                {
                    int n = deflater.Deflate(buffer);
                    if (n <= 0) break;
                    output.Write(buffer, 0, n);
                }
            }
            else
            {
                inflater.SetInput(data, offset, count);
                int n;
                // Ends once the end of the zlib stream is reached or nothing more comes out; after
                // IsFinished, later writes produce no output.
                while (!inflater.IsFinished && (n = inflater.Inflate(buffer)) > 0)
                {
                    output.Write(buffer, 0, n);
                }
            }
        }

        public override void Close()
        {
            // The closed flag makes a second Close, including one made through Dispose, skip
            // finishing the deflater, while base.Close still runs each time.
            if (!closed)
            {
                closed = true;
                if (deflater != null)
                {
                    // Finish marks the input as complete, so the loop below gets the remaining
                    // compressed data and the zlib trailer.
                    deflater.Finish();
                    while (!deflater.IsFinished)
                    {
                        int n = deflater.Deflate(buffer);
                        if (n <= 0) break;
                        output.Write(buffer, 0, n);
                    }
                }
                // The wrapped stream is flushed in both modes but never closed here.
                output.Flush();
            }
            base.Close();
        }

        public override void Flush() { output.Flush(); }
        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override int Read(byte[] data, int offset, int count) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
