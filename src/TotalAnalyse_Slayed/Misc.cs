/*
 * Static helpers shared by the program: one turns a flat history list into rounds and patterns,
 * another finds a leading result streak in a pattern, and the rest build WebSocket handshake keys
 * and masked client frames and read an HTTP header byte by byte over an OpenSSL handle. The static
 * constructor creates the shared Random used for both key and mask bytes, and the tableChips
 * dictionary. InstantiateExpression and EnableExpression both return true, so each block they
 * guard always runs.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Lifetime;
using System.Security.Cryptography;
using System.Text;

namespace TotalAnalyse_Slayed
{
    class AttrParserException
    {
        /// <summary>
        /// Created empty in the static constructor; a ConcurrentDictionary lets concurrent callers
        /// add and read entries without an outside lock.
        /// </summary>
        public static ConcurrentDictionary<string, JArray> tableChips;
        /// <summary>
        /// Seeded once in the static constructor and shared by GenerateWebSocketKey and
        /// CreateWebSocketPacket.
        /// </summary>
        public static Random rand;

        #region Shared Method

        /// <summary>
        /// Counts how many leading decided rounds share the first one's result and reports the run
        /// only from four upward. For example, results 1, X, 1, 1, 1, 0 give a streak of 4 and
        /// return "41". A run of 3, or no decided round at all, gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPatternCurrentStreak(TokenCodeInstance pattern)
        {
            // X rounds are dropped first, so they neither break nor extend a streak.
            var resultList = pattern.Rounds.Where(_ => _.Result != "X").ToList();
            if (resultList.Count > 0 && InstantiateExpression())
            {
                var firstResult = resultList[0].Result;
                var streak = 0;
                foreach (var round in resultList)
                {
                    if (round.Result != firstResult) break;
                    streak++;
                }
                if (streak >= 4)
                {
                    return $"{streak}{resultList.First().Result}";
                }
            }
            return null;
        }


        /// <summary>
        /// 完全照抄线程7的逻辑（不过滤 pattern，排除 predict==-1）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TokenCodeInstance> AnalyzeWaterwheelPatternsFull(List<string> history)
        {
            // 1) 构建 rounds：只保留 predict != -1
            var rounds = new List<DatabaseInterpreterContainer>();
            if (InstantiateExpression())
            {
                // History is read in pairs: an even entry "actual|predict" followed by its result
                // string. A trailing unpaired entry is ignored; with 5 entries, i takes only 0 and
                // 2.
                for (int i = 0; i + 1 < history.Count; i += 2)
                {
                    var parts = history[i].Split('|');
                    // Entries without a '|' are skipped, and so are pairs with non-numeric fields
                    // or a predict of -1.
                    if (parts.Length < 2) continue;

                    if (int.TryParse(parts[0], out int actual) &&
                        int.TryParse(parts[1], out int predict) &&
                        predict != -1)
                    {
                        string result = history[i + 1]; // 1/0/X
                        // RoundIndex comes from the position, not from how many rounds were kept,
                        // so the pair at i = 4 is round 3 even when round 2 was skipped.
                        rounds.Add(new DatabaseInterpreterContainer
                        {
                            RoundIndex = (i / 2) + 1,
                            Predict = predict.ToString(),
                            Actual = actual.ToString(),
                            Result = result
                        });
                    }
                }
            }

            // 2) 分组（patternId = 出现的 index）
            var patternMap = new Dictionary<int, TokenCodeInstance>();
            if (InstantiateExpression())
            {
                foreach (var round in rounds)
                {
                    // RoundIndex is distinct for each pair, so each pattern ends up holding
                    // exactly one round; pairs at i = 0 and i = 2 give patterns 1 and 2, with one
                    // round each.
                    int patternId = round.RoundIndex;

                    if (!patternMap.TryGetValue(patternId, out var pr))
                    {
                        pr = new TokenCodeInstance
                        {
                            PatternIndex = patternId,
                            Rounds = new List<DatabaseInterpreterContainer>()
                        };
                        patternMap[patternId] = pr;
                    }

                    pr.Rounds.Add(round);
                }
            }

            // 3) 计算胜负与统计
            var analyzedPatterns = new List<TokenCodeInstance>();
            if (InstantiateExpression())
            {
                foreach (var pattern in patternMap.Values)
                {
                    // Patterns are passed through as they are; wins, losses and ratios come later
                    // from TokenCodeInstance's getters.
                    analyzedPatterns.Add(pattern);

                }
            }

            return analyzedPatterns;
        }
        #endregion
        /// <summary>
        /// 生成64 base字符串的key
        /// </summary>
        /// <returns></returns>
        public static string GenerateWebSocketKey()
        {
            // 16 random bytes encode to a 24-character Base64 string, the size a WebSocket
            // handshake key takes.
            if (EnableExpression())
            {
                var randomBytes = new byte[16];
                rand.NextBytes(randomBytes);
                return Convert.ToBase64String(randomBytes);
            }
            return null;
        }
        /// <summary>
        /// Builds one client frame: the FIN bit with the text opcode (0x81), a length byte with the
        /// mask bit set, an optional 16- or 64-bit length, the 4-byte key, then the XOR-masked
        /// payload. A 5-byte message gives 0x81, 0x85, 4 key bytes and 5 payload bytes, 11 bytes in
        /// all.
        /// </summary>
        public static byte[] CreateWebSocketPacket(string message)
        {
            var packet = new List<byte>();

            var opcodeAndFinBit = 0x81;
            packet.Add((byte)opcodeAndFinBit);

            var bytes = Encoding.UTF8.GetBytes(message);
            var maskKey = new byte[4];
            rand.NextBytes(maskKey);
            var maskedPayload = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                // The key repeats every 4 bytes, so payload byte 5 is XORed with maskKey[1].
                maskedPayload[i] = (byte)(bytes[i] ^ maskKey[i % 4]);
            }

            // The cases test the UTF-8 byte count, not the character count; a 300-byte payload
            // gives 0xFE, 0x01, 0x2C.
            switch (bytes.Length)
            {
                case <= 125:
                    packet.Add((byte)(0x80 | bytes.Length));
                    break;
                case <= 65535:
                    packet.Add(0x80 | 126);
                    packet.Add((byte)(bytes.Length >> 8));
                    packet.Add((byte)bytes.Length);
                    break;
                default:
                    packet.Add(0x80 | 127);
                    // BitConverter gives host byte order, so on a little-endian machine the
                    // reversal yields the big-endian order the frame needs.
                    packet.AddRange(BitConverter.GetBytes((ulong)bytes.Length).Reverse());
                    break;
            }

            packet.AddRange(maskKey);
            packet.AddRange(maskedPayload);
            return packet.ToArray();
        }
        /// <summary>
        /// Reads one byte at a time so nothing past the header terminator is consumed. It stops
        /// after two CR and two LF bytes with no other byte between them. The result includes the
        /// terminator. A failed read, or the peer closing first, throws an IOException.
        /// </summary>
        public static string ReadUntilDoubleCRLF(IntPtr ssl)
        {
            const byte CR = 13;
            const byte LF = 10;
            var buffer = new List<byte>();
            if (InstantiateExpression())
            {
                byte[] readBuffer;
                int cr = 0, lf = 0;
                while (cr < 2 || lf < 2)
                {
                    // A fresh buffer each pass.
                    readBuffer = new byte[1];
                    if (EnableExpression())
                    {
                        // read size is 1. each time read a single byte.
                        var readByte = StatusTagReader.SSL_read(ssl, readBuffer, 1);

                        // A return of 0 or less means the read failed or the peer closed, so the
                        // terminator can no longer come.
                        if (readByte <= 0)
                            throw new IOException("SSL_read failed before the header ended: " + readByte);
                    }
                    if (readBuffer[0] == CR)
                        cr++;
                    else if (readBuffer[0] == LF)
                        lf++;
                    else
                    {
                        // Any other byte resets both counts, so only a run made entirely of CR and
                        // LF bytes can end the loop.
                        cr = 0;
                        lf = 0;
                    }
                    buffer.AddRange(readBuffer);
                }
            }

            // ASCII decoding turns any byte above 127 into '?'.
            return Encoding.ASCII.GetString(buffer.ToArray());
        }
        /// <summary>
        /// Runs before the first use of any static member, so rand and tableChips are ready for the
        /// helpers above.
        /// </summary>
        static AttrParserException()
        {
            // The seed comes from a fresh GUID's hash rather than the default time-based seed.
            rand = new Random(Guid.NewGuid().GetHashCode());
            tableChips = new ConcurrentDictionary<string, JArray>();
        }

        /// <summary>
        /// Returns true, so every block it guards runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InstantiateExpression()
        {
            return true;
        }

        /// <summary>
        /// Returns true, so every block it guards runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EnableExpression()
        {
            return true;
        }
    }
}
/// <summary>
/// Has no state or behavior beyond its public parameterless constructor.
/// </summary>
internal class ILLicenseModule
{
    public ILLicenseModule() { }
}
