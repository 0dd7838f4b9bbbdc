/*
 * P/Invoke bindings to OpenSSL's libssl, plus a WebSocket frame decoder and a Stream adapter that
 * writes through an SSL handle. StatusTagReader exposes the native calls, and SafeSslWrite runs
 * every write under one static lock. Connection gathers received bytes across calls and cuts whole
 * frames out of them. Observer takes an SSL handle and a context set up elsewhere and never
 * creates or frees them. Only its asynchronous write paths send data, and
 * InitializerPrototypeFilter carries completion and any error from BeginWrite to EndWrite.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Lifetime;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using System.Reflection.Emit;
using System.CodeDom;
using System.Management;

namespace TotalAnalyse_Slayed
{
    class StatusTagReader
    {
        // Mapping functions to native OpenSSL library
        private const string LIBSSL = "libssl-3-x64.dll";
        /// <summary>
        /// This is OpenSSL's SSL_ctrl command for setting the SNI host name. SetSNI passes it with
        /// larg 0, the host-name type, and the name as parg.
        /// </summary>
        private const int SSL_CTRL_SET_TLSEXT_HOSTNAME = 55;
        /// <summary>
        /// There is one lock for all handles, so writes on different SSL handles also wait for one
        /// another.
        /// </summary>
        public static object lock_ = new object();

        // PInvoke functions (SSL APIs)
        [DllImport(LIBSSL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SSL_ctrl(IntPtr ssl, int cmd, long larg, string parg);

        /// <summary>
        /// In the usual OpenSSL order, TLS_client_method feeds SSL_CTX_new, then SSL_new,
        /// SSL_set_fd, SNI and SSL_connect run, then reads and writes, and finally SSL_free comes
        /// before SSL_CTX_free.
        /// </summary>
        [DllImport(LIBSSL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr SSL_CTX_new(IntPtr method);
        [DllImport(LIBSSL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr SSL_new(IntPtr ctx);
        [DllImport(LIBSSL, CallingConvention = CallingConvention.Cdecl)] public static extern void SSL_set_fd(IntPtr ssl, int fd);
        [DllImport(LIBSSL, CallingConvention = CallingConvention.Cdecl)] public static extern int SSL_connect(IntPtr ssl);
        /// <summary>
        /// SSL_read and SSL_write return a byte count on success and 0 or less on failure or close,
        /// which ReadUntilDoubleCRLF and Observer.WriteAsync both test.
        /// </summary>
        [DllImport(LIBSSL, CallingConvention = CallingConvention.Cdecl)] public static extern int SSL_read(IntPtr ssl, byte[] buffer, int num);
        [DllImport(LIBSSL, CallingConvention = CallingConvention.Cdecl)] public static extern int SSL_write(IntPtr ssl, byte[] buffer, int num);
        [DllImport(LIBSSL, CallingConvention = CallingConvention.Cdecl)] public static extern void SSL_free(IntPtr ssl);
        [DllImport(LIBSSL, CallingConvention = CallingConvention.Cdecl)] public static extern void SSL_CTX_free(IntPtr ctx);
        [DllImport(LIBSSL, CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr TLS_client_method();
        /// <summary>
        /// CharSet.Ansi marshals the host name as a narrow null-terminated string.
        /// </summary>
        [DllImport(LIBSSL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)] public static extern int SSL_set_tlsext_host_name(IntPtr ssl, string hostname);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int SetSNI(IntPtr ssl, string hostname)
        {
            // InsertExpression returns true, so SSL_ctrl always runs and the 0 fallback is not
            // reached.
            if (InsertExpression())
            {
                // Returns SSL_ctrl's result, which OpenSSL gives as 1 on success.
                return SSL_ctrl(ssl, SSL_CTRL_SET_TLSEXT_HOSTNAME, 0L, hostname);
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int SafeSslWrite(IntPtr ssl, byte[] buffer, int count)
        {
            // The lock is held for the whole native call, so a slow write holds up every other
            // SafeSslWrite caller.
            lock (lock_)
            {
                return SSL_write(ssl, buffer, count);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InsertExpression()
        {
            return true;
        }
    }

    class Connection
    {
        /// <summary>
        /// Holds bytes carried over between ProcessFrame calls, including partial frames. It is not
        /// locked, so calls on one Connection must not overlap.
        /// </summary>
        private List<byte> _messageBuffer = new List<byte>();

        #region public methods
        /// <summary>
        /// Gathers the first length bytes of data and returns the text of the next whole text frame
        /// that the buffer holds, dropping other frames; null while no text frame is whole.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ProcessFrame(byte[] data, int length)
        {
            _messageBuffer.AddRange(new ArraySegment<byte>(data, 0, length));
            while (PrepareExpression() && _messageBuffer.Count >= 2)
            {
                bool masked = (_messageBuffer[1] & 0x80) != 0;
                // Length values 126 and 127 mean that a 16- or 64-bit length follows. Bytes 0x7E,
                // 0x01, 0x2C give 300, with the payload starting at 4, or at 8 when masked.
                long payloadLength = _messageBuffer[1] & 0x7F;
                int offset = 2;
                if (payloadLength == 126)
                {
                    // An incomplete header returns null without removing anything, so the bytes
                    // stay for the next call.
                    if (_messageBuffer.Count < 4) return null;
                    payloadLength = _messageBuffer[2] << 8 | _messageBuffer[3];
                    offset = 4;
                }
                else if (payloadLength == 127)
                {
                    if (_messageBuffer.Count < 10) return null;
                    payloadLength = 0;
                    for (int i = 2; i < 10; i++)
                        payloadLength = payloadLength << 8 | _messageBuffer[i];
                    offset = 10;
                }
                int payloadStart = offset + (masked ? 4 : 0);
                // A partial payload is left in the buffer and tried again once more data arrives.
                if (_messageBuffer.Count < payloadStart + payloadLength) return null;

                byte[] payload = _messageBuffer.GetRange(payloadStart, (int)payloadLength).ToArray();
                if (masked)
                {
                    for (int i = 0; i < payload.Length; i++)
                        payload[i] ^= _messageBuffer[offset + i % 4];
                }
                // Only the low four opcode bits are checked; the FIN bit is not.
                bool text = (_messageBuffer[0] & 0x0F) == 1;
                // The frame is removed before the text is returned, so frames still buffered
                // behind a returned text frame wait for a later call, which may pass a length of
                // 0.
                _messageBuffer.RemoveRange(0, payloadStart + (int)payloadLength);
                if (text) return System.Text.Encoding.UTF8.GetString(payload);
            }
            return null;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrepareExpression()
        {
            return true;
        }
    }

    class Observer:Stream
    {
        /// <summary>
        /// These handles belong to the caller; Dispose leaves them alone.
        /// </summary>
        private IntPtr _ssl;
        private IntPtr _ctx;
        /// <summary>
        /// Kept from the client, but writes go through _ssl, not through this stream.
        /// </summary>
        private NetworkStream _networkStream;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Observer(TcpClient client, IntPtr ssl, IntPtr ctx)
        {
            // Both guards return true, so the fields are always set.
            if (CountExpression())
            {
                if (CreateExpression())
                {
                    _networkStream = client.GetStream();
                    _ssl = ssl;
                    _ctx = ctx;
                }
            }
        }

        /// <summary>
        /// offset and cancellationToken are not passed on. SafeSslWrite sends from index 0, so
        /// callers must pass offset 0. A write that SSL_write reports as failed faults the task
        /// with an IOException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            // Task.Run moves the blocking native write, and the wait for the shared lock, off the
            // caller's thread.
            await Task.Run(() =>
            {
                if (StatusTagReader.SafeSslWrite(_ssl, buffer, count) <= 0)
                    throw new IOException("SSL_write failed");
            });
        }
        /// <summary>
        /// Reading through this Stream yields nothing: Read and EndRead return 0, BeginRead returns
        /// null, and Write does nothing, so only WriteAsync and BeginWrite send data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public override int Read(byte[] buffer, int offset, int count) => 0;
        [MethodImpl(MethodImplOptions.NoInlining)] public override void Write(byte[] buffer, int offset, int count) { }
        [MethodImpl(MethodImplOptions.NoInlining)] public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state) => null;
        [MethodImpl(MethodImplOptions.NoInlining)] public override int EndRead(IAsyncResult asyncResult) => 0;
        /// <summary>
        /// Each call starts its own thread. The callback receives the returned result object once
        /// the write task finishes; a failed write is kept as its Exception, which EndWrite throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            // The caller's state object becomes the result's AsyncState.
            var result = new InitializerPrototypeFilter(state);
            var args = new { stream = this, buffer = buffer, offset = offset, count = count, callback = callback, asyncResult = result };
            // The thread only starts WriteAsync and registers the continuation; it can exit before
            // the write finishes, and the continuation then runs wherever the awaiter schedules
            // it.
            var th = new Thread(() =>
            {
                var awaiter = args.stream.WriteAsync(args.buffer, args.offset, args.count, CancellationToken.None)
                    .ConfigureAwait(false)
                    .GetAwaiter();
                // Both branches signal the wait handle before the callback runs, so EndWrite
                // called from inside the callback returns at once.
                awaiter.OnCompleted(() => {
                    try
                    {
                        awaiter.GetResult();
                        args.asyncResult.SetCompleted(); // Signal that the async operation is complete
                    }
                    catch (Exception error)
                    {
                        args.asyncResult.SetError(error); // Signal that it completed with this error
                    }
                    args.callback?.Invoke(args.asyncResult); // Invoke the callback function if provided
                });
            });
            th.Start();
            return args.asyncResult;
        }
        /// <summary>
        /// Waits until the write that BeginWrite started has finished, and throws its error if it failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public override void EndWrite(IAsyncResult asyncResult)
        {
            // Blocks until the write ends. The argument must be the object this stream's
            // BeginWrite returned, or the cast throws InvalidCastException.
            asyncResult.AsyncWaitHandle.WaitOne();
            Exception error = ((InitializerPrototypeFilter)asyncResult).Exception;
            // Rethrows the stored exception, for example the IOException raised when SSL_write
            // fails.
            if (error != null) throw error;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] public override void Flush() { }
        public override bool CanRead {[MethodImpl(MethodImplOptions.NoInlining)] get => true; }
        public override bool CanSeek {[MethodImpl(MethodImplOptions.NoInlining)] get => false; }
        public override bool CanWrite {[MethodImpl(MethodImplOptions.NoInlining)] get => true; }
        /// <summary>
        /// The stream reports no length and no position, and Seek returns 0 without moving.
        /// </summary>
        public override long Length {[MethodImpl(MethodImplOptions.NoInlining)] get => 0; }
        public override long Position {[MethodImpl(MethodImplOptions.NoInlining)] get => 0; 
            [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        [MethodImpl(MethodImplOptions.NoInlining)] public override long Seek(long offset, SeekOrigin origin) => 0;
        [MethodImpl(MethodImplOptions.NoInlining)] public override void SetLength(long value) { }
        /// <summary>
        /// Disposing does nothing, so the SSL handles, the context and the network stream stay
        /// open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] protected override void Dispose(bool disposing) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CountExpression()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CreateExpression()
        {
            return true;
        }
    }
    /// <summary>
    /// IAsyncResult handed out by Observer.BeginWrite. IsCompleted turns true, and AsyncWaitHandle
    /// is set, once SetCompleted or SetError runs.
    /// </summary>
    class InitializerPrototypeFilter : IAsyncResult
    {
        /// <summary>
        /// Created unsignaled and set once by SetCompleted, with no reset.
        /// </summary>
        private ManualResetEvent _waitHandle;
        private object _state;
        private bool _isCompleted;
        private int bytesRead;
        private Exception exception;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InitializerPrototypeFilter(object state) { _state = state; _waitHandle = new ManualResetEvent(false); }
        public int BytesRead { [MethodImpl(MethodImplOptions.NoInlining)] get { return bytesRead; } [MethodImpl(MethodImplOptions.NoInlining)] set { bytesRead = value; } }
        public Exception Exception { [MethodImpl(MethodImplOptions.NoInlining)] get { return exception; } [MethodImpl(MethodImplOptions.NoInlining)] private set { exception = value; } }

        /// <summary>
        /// The flag is set before the handle is signaled, so a thread woken through AsyncWaitHandle
        /// sees IsCompleted as true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetCompleted() { _isCompleted = true; _waitHandle.Set(); }
        /// <summary>
        /// The error is stored before completion is signaled, so EndWrite finds it right after its
        /// wait returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetError(Exception error) { Exception = error; SetCompleted(); }
        public object AsyncState { [MethodImpl(MethodImplOptions.NoInlining)] get { return _state; } }
        public WaitHandle AsyncWaitHandle { [MethodImpl(MethodImplOptions.NoInlining)] get { return _waitHandle; } }
        // BeginWrite always writes on its own thread.
        public bool CompletedSynchronously { [MethodImpl(MethodImplOptions.NoInlining)] get { return false; } }
        public bool IsCompleted { [MethodImpl(MethodImplOptions.NoInlining)] get { return _isCompleted; } }
    }
}
