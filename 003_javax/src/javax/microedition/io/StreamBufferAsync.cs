/*
 * Wraps a stream with read-ahead: fillBufferAsync issues one BeginRead into a fresh chunk of
 * BufferSize bytes, and its callback queues the chunk. Read drains queued chunks first and, when
 * that falls short, waits for the pending read, starts another and drains again. The buffers list
 * doubles as the lock for the queue and the pending-read state, which is kept both as an event for
 * waiting and as a bool for cheap checks. Seek discards the queue before moving the target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;

namespace javax.microedition.io
{
    /// <summary>
    /// Specialized input stream with buffering. Tries to
    /// buffer the connection asynchronously.
    /// </summary>
    public class StreamBufferAsync : Stream
    {
        /// <summary>
        /// One read-ahead chunk: Length is the byte count EndRead actually delivered, possibly less
        /// than Buffer.Length, and Position counts bytes already consumed; a chunk from the end of
        /// the stream has Length 0.
        /// </summary>
        private class BufferInfo
        {
            public byte[] Buffer { get; private set; }
            public int Length { get; set; }
            public int Position { get; set; }

            public int UnusedLength
            {
                get
                {
                    return Length - Position;
                }
            }

            public BufferInfo(int length)
            {
                this.Buffer = new byte[length];
            }
        }

        private List<BufferInfo> buffers = new List<BufferInfo>();

        /// <summary>
        /// Signaled while no read is outstanding; it starts signaled because nothing is pending
        /// until the constructor calls fillBufferAsync.
        /// </summary>
        private ManualResetEvent NoAsyncReadPending = new ManualResetEvent(true);
        private bool NoAsyncReadPendingBool = true;

        private int BufferSize;
        protected Stream TargetStream;

        /// <summary>
        /// Milliseconds, used for every wait on a pending read.
        /// </summary>
        private int readTimeout = 20000;

        /// <summary>Initializes a new instance of the <see cref="StreamBufferAsync"/> class.</summary>
        /// <param name="target">The target.</param>
        /// <param name="buffersize">The buffersize.</param>
        public StreamBufferAsync(Stream target, int buffersize)
        {
            this.TargetStream = target;
            BufferSize = buffersize;

            fillBufferAsync();
        }

        public override int ReadTimeout
        {
            get
            {
                return readTimeout;
            }
            set
            {
                readTimeout = value;

                // Streams that don't support timeouts throw when this is set; that is ignored, and
                // the value still governs this wrapper's waits.
                try { TargetStream.ReadTimeout = value; }
                catch { }
            }
        }

        /// <summary>Gets the available.</summary>
        /// <value>The available.</value>
        public long Available
        {
            get
            {
                // Counts only unread bytes in queued chunks, not data still being read; chunks
                // with 60 and 50 unused bytes give 110. Length returns this same figure.
                lock (buffers)
                {
                    long result = 0;
                    buffers.ForEach(item => result += item.UnusedLength);
                    return result;
                }
            }
        }

        private void fillBufferAsync()
        {
            lock (buffers)
            {
                // The pending state is cleared before BeginRead, so a callback that completes at
                // once isn't undone by this reset. If BeginRead completes synchronously, the
                // callback's nested lock on buffers succeeds on the same thread because Monitor
                // locks are reentrant.
                NoAsyncReadPending.Reset();
                NoAsyncReadPendingBool = false;

                BufferInfo buffer = new BufferInfo(BufferSize);

                TargetStream.BeginRead(buffer.Buffer, 0, buffer.Buffer.Length,
                    ar =>
                    {
                        try
                        {
                            // If EndRead throws, the exception is swallowed and the event stays
                            // reset, so the next wait in Read or Seek ends in a TimeoutException.
                            buffer.Length = TargetStream.EndRead(ar);

                            lock (buffers)
                            {
                                buffers.Add(buffer);

                                NoAsyncReadPending.Set();
                                NoAsyncReadPendingBool = true;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                ,null);
            }
        }

        /// <summary>Gets a value indicating whether this instance can read.</summary>
        /// <value><c>true</c> if this instance can read; otherwise, <c>false</c>.</value>
        public override bool CanRead
        {
            get { return TargetStream.CanRead; }
        }

        /// <summary>Gets a value indicating whether this instance can seek.</summary>
        /// <value><c>true</c> if this instance can seek; otherwise, <c>false</c>.</value>
        public override bool CanSeek
        {
            get { return TargetStream.CanSeek; }
        }

        /// <summary>Gets a value indicating whether this instance can write.</summary>
        /// <value><c>true</c> if this instance can write; otherwise, <c>false</c>.</value>
        public override bool CanWrite
        {
            get { return TargetStream.CanWrite; }
        }

        /// <summary>Flushes this instance.</summary>
        public override void Flush()
        {
            TargetStream.Flush();
        }

        /// <summary>Gets the length.</summary>
        /// <value>The length.</value>
        public override long Length
        {
            get { return Available; }
        }
        /// <summary>Gets or sets the position.</summary>
        /// <value>The position.</value>
        public override long Position
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>Reads the no wait.</summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        private int ReadNoWait(byte[] buffer, int offset, int count)
        {
            int result = 0;
            lock (buffers)
            {
                // Copies from the front chunk and removes each chunk once it is used up. With
                // count 150 and front chunks holding 100 and 80 unused bytes, 100 come from the
                // first, which is removed, and 50 from the second. Zero-length chunks are removed
                // without copying.
                while (buffers.Count > 0 && count > 0)
                {
                    BufferInfo info = buffers.First();

                    if (info.UnusedLength >= count)
                    {
                        Array.Copy(info.Buffer, info.Position, buffer, offset, count);
                        info.Position += count;
                        result += count;
                        count = 0;
                    }
                    else
                    {
                        Array.Copy(info.Buffer, info.Position, buffer, offset, info.UnusedLength);
                        count -= info.UnusedLength;
                        result += info.UnusedLength;
                        offset += info.UnusedLength;
                        // Position is advanced last because UnusedLength is derived from it;
                        // moving it first would make the lines above use 0.
                        info.Position += info.UnusedLength;
                    }

                    if (info.UnusedLength <= 0)
                    {
                        buffers.RemoveAt(0);
                    }
                }
                return result;
            }
        }

        /// <summary>Reads the specified buffer.</summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // When queued data falls short, this waits for any outstanding read, issues exactly
            // one more and drains again, so the result can still be under count. A wait longer
            // than ReadTimeout throws TimeoutException.
            int result = ReadNoWait(buffer, offset, count);
            if (result < count)
            {
                if (!NoAsyncReadPending.WaitOne(ReadTimeout))
                {
                    throw new TimeoutException("1-Timeout: " + ReadTimeout);
                }
                fillBufferAsync();

                if (!NoAsyncReadPending.WaitOne(ReadTimeout))
                {
                    throw new TimeoutException("2-Timeout: " + ReadTimeout);
                }

                // Continues filling after the bytes already copied.
                result += ReadNoWait(buffer, offset + result, count - result);
            }
            else
            {
                lock (buffers)
                {
                    if (NoAsyncReadPendingBool)
                    {
                        fillBufferAsync();
                    }
                }

            }
            return result;
        }

        /// <summary>Seeks the specified offset.</summary>
        /// <param name="offset">The offset.</param>
        /// <param name="origin">The origin.</param>
        /// <returns></returns>
        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            // Waits for the outstanding read, so its chunk can't be queued after the clear and mix
            // old data with data from the new position.
            if (!NoAsyncReadPending.WaitOne(ReadTimeout))
            {
                throw new TimeoutException("3-Timeout: " + ReadTimeout);
            }

            lock (buffers)
            {
                buffers.Clear();
            }

            // Returns the target's new position; read-ahead restarts from there.
            long result = TargetStream.Seek(offset, origin);
            fillBufferAsync();
            return result;
        }

        /// <summary>Sets the length.</summary>
        /// <param name="value">The value.</param>
        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        /// <summary>Writes the specified buffer.</summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The count.</param>
        public override void Write(byte[] buffer, int offset, int count)
        {
            // Writes go straight to the target and leave the queued read data untouched.
            TargetStream.Write(buffer, offset, count);
        }
    }
}
