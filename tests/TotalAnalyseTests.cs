using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using TotalAnalyse_Slayed;
using Xunit;

namespace Security.Tests
{
    public class RoundAnalysisTests
    {
        /// <summary>
        /// Builds a pattern from results alone, because the streak and the counts read only Result.
        /// </summary>
        private static TokenCodeInstance Pattern(params string[] results) =>
            new TokenCodeInstance { Rounds = results.Select(result => new DatabaseInterpreterContainer { Result = result }).ToList() };

        [Fact]
        public void History_becomes_rounds_with_their_streak_and_counts()
        {
            // Entries come in pairs, "actual|predict" followed by the result. For example "3|1"
            // then "1" gives Actual 3, Predict 1 and Result 1. An X result counts neither way.
            var history = new List<string> { "3|1", "1", "2|2", "1", "5|1", "X", "4|4", "1", "6|6", "1", "7|0", "0" };
            var patterns = AttrParserException.AnalyzeWaterwheelPatternsFull(history).OrderBy(p => p.PatternIndex).ToList();

            // Each pair becomes its own pattern with one round, and RoundIndex counts pairs from
            // 1.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, patterns.Select(p => p.Rounds.Single().RoundIndex));
            var first = patterns[0].Rounds[0];
            Assert.Equal(new[] { "1", "3", "1" }, new[] { first.Predict, first.Actual, first.Result });
            var all = new TokenCodeInstance { Rounds = patterns.SelectMany(p => p.Rounds).ToList() };
            // The results are 1,1,X,1,1,0. The X does not break the run of four 1s, which gives
            // "41".
            Assert.Equal("41", AttrParserException.GetPatternCurrentStreak(all));
            Assert.Equal(4, all.WinCount);
            Assert.Equal(1, all.LoseCount);
            // WinRatio is 4 / (4 + 1) = 0.8, and X results count in neither total.
            Assert.Equal(0.8, all.WinRatio);
        }

        [Fact]
        public void A_streak_under_four_and_X_results_give_no_streak_and_no_ratio()
        {
            // With the X skipped there are only three 0s, fewer than four, so no streak is
            // reported.
            Assert.Null(AttrParserException.GetPatternCurrentStreak(Pattern("0", "0", "X", "0", "1")));
            var none = Pattern("X", "X");
            Assert.Null(AttrParserException.GetPatternCurrentStreak(none));
            Assert.Equal(new[] { 0, 0 }, new[] { none.WinCount, none.LoseCount });
            // With no wins and no losses the ratio is 0, so no division takes place.
            Assert.Equal(0, none.WinRatio);
        }

        [Fact]
        public void A_pair_with_predict_minus_one_or_malformed_is_skipped_and_keeps_its_place()
        {
            // "3|-1" (predict -1), "abc" (no bar) and "2|x" are skipped but still advance the
            // index, so the only round is number 4.
            var history = new List<string> { "3|-1", "1", "abc", "0", "2|x", "1", "4|2", "0" };
            var round = AttrParserException.AnalyzeWaterwheelPatternsFull(history).Single().Rounds.Single();
            Assert.Equal(4, round.RoundIndex);
            Assert.Equal("0", round.Result);
        }
    }

    public class WebSocketFrameTests
    {
        private static byte[] ServerFrame(byte opcode, string text)
        {
            byte[] payload = Encoding.UTF8.GetBytes(text);
            // FIN is set and there is no mask. The one-byte length form holds payloads of at most
            // 125 bytes.
            return new byte[] { (byte)(0x80 | opcode), (byte)payload.Length }.Concat(payload).ToArray();
        }

        [Fact]
        public void Server_frames_and_the_clients_own_packets_read_back_as_text()
        {
            // The handshake key is 16 random bytes in base64.
            Assert.Equal(16, Convert.FromBase64String(AttrParserException.GenerateWebSocketKey()).Length);
            var connection = new Connection();
            // A ping frame (opcode 9) comes before the text frame. ProcessFrame passes over it and
            // returns the text, which is 6 UTF-8 bytes.
            byte[] frames = ServerFrame(0x9, "ping").Concat(ServerFrame(0x1, "你好")).ToArray();
            Assert.Equal("你好", connection.ProcessFrame(frames, frames.Length));
            // Packets built by the client, which a client must mask, read back through the same
            // parser.
            byte[] packet = AttrParserException.CreateWebSocketPacket("masked");
            Assert.Equal("masked", connection.ProcessFrame(packet, packet.Length));
        }

        [Theory]
        [InlineData(125)]
        [InlineData(126)]
        [InlineData(65536)]
        public void Each_length_form_reads_back(int length)
        {
            string text = new string('a', length);
            byte[] packet = AttrParserException.CreateWebSocketPacket(text);
            Assert.Equal(text, new Connection().ProcessFrame(packet, packet.Length));
        }

        [Fact]
        public void A_frame_in_two_parts_is_text_only_once_whole()
        {
            var connection = new Connection();
            byte[] packet = AttrParserException.CreateWebSocketPacket(new string('b', 300));
            // Three bytes do not complete the header, so null comes back and the bytes are held
            // for the next call.
            Assert.Null(connection.ProcessFrame(packet, 3));
            Assert.Equal(new string('b', 300), connection.ProcessFrame(packet.Skip(3).ToArray(), packet.Length - 3));
        }
    }

    public class TlsTests
    {
        private static Process Run(string arguments) =>
            Process.Start(new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });

        [Fact]
        public void A_request_written_through_Observer_gets_its_reply_head()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string cert = Path.Combine(dir, "cert.pem"), key = Path.Combine(dir, "key.pem");
            // A one-day self-signed certificate for localhost.
            Run($"req -x509 -newkey rsa:2048 -nodes -keyout {key} -out {cert} -subj /CN=localhost -days 1").WaitForExit();
            // Port 0 picks a free port, and the listener is stopped so s_server can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // -servername_fatal makes s_server abort on a mismatched name, so a successful connect
            // also shows SetSNI sent localhost. -www answers with a status page.
            Process server = Run($"s_server -accept {port} -www -cert {cert} -key {key} -servername localhost -servername_fatal -cert2 {cert} -key2 {key}");
            try
            {
                using (TcpClient client = Ui.Connect(port))
                {
                    IntPtr ctx = StatusTagReader.SSL_CTX_new(StatusTagReader.TLS_client_method());
                    IntPtr ssl = StatusTagReader.SSL_new(ctx);
                    StatusTagReader.SSL_set_fd(ssl, (int)client.Client.Handle);
                    Assert.Equal(1, StatusTagReader.SetSNI(ssl, "localhost"));
                    Assert.Equal(1, StatusTagReader.SSL_connect(ssl));

                    byte[] request = Encoding.ASCII.GetBytes("GET / HTTP/1.0\r\n\r\n");
                    var observer = new Observer(client, ssl, ctx);
                    IAsyncResult written = observer.BeginWrite(request, 0, request.Length, null, null);
                    // The write does not finish on the calling thread, and EndWrite waits for it.
                    Assert.False(written.CompletedSynchronously);
                    observer.EndWrite(written);
                    Assert.True(written.IsCompleted);
                    string head = AttrParserException.ReadUntilDoubleCRLF(ssl);
                    Assert.StartsWith("HTTP/1.0 200 ok\r\n", head);
                    Assert.EndsWith("\r\n\r\n", head);
                    StatusTagReader.SSL_free(ssl);
                    StatusTagReader.SSL_CTX_free(ctx);
                }
            }
            finally
            {
                // s_server runs until it is killed.
                server.Kill();
            }
        }

        [Fact]
        public void Writing_and_reading_after_the_peer_closed_end_in_errors()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (TcpClient client = Ui.Connect(((IPEndPoint)listener.LocalEndpoint).Port))
            {
                // The peer closes before any handshake, so SSL_connect fails.
                listener.AcceptTcpClient().Close();
                listener.Stop();
                IntPtr ctx = StatusTagReader.SSL_CTX_new(StatusTagReader.TLS_client_method());
                IntPtr ssl = StatusTagReader.SSL_new(ctx);
                StatusTagReader.SSL_set_fd(ssl, (int)client.Client.Handle);
                Assert.NotEqual(1, StatusTagReader.SSL_connect(ssl));

                var observer = new Observer(client, ssl, ctx);
                byte[] request = Encoding.ASCII.GetBytes("GET / HTTP/1.0\r\n\r\n");
                IAsyncResult written = observer.BeginWrite(request, 0, request.Length, null, null);
                // The write error surfaces as an IOException at EndWrite, not at BeginWrite.
                Assert.Throws<IOException>(() => observer.EndWrite(written));
                var read = System.Threading.Tasks.Task.Run(() => AttrParserException.ReadUntilDoubleCRLF(ssl));
                // The read must fail within five seconds instead of hanging, and the task wraps
                // the IOException.
                Assert.Throws<AggregateException>(() => read.Wait(5000));
                Assert.IsType<IOException>(read.Exception.InnerException);
                StatusTagReader.SSL_free(ssl);
                StatusTagReader.SSL_CTX_free(ctx);
            }
        }
    }
}
