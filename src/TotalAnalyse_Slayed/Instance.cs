/*
 * Data shapes for round-by-round prediction analysis: DatabaseInterpreterContainer holds one
 * round's index, its predicted and actual values as strings, and a result marker, and
 * TokenCodeInstance groups such rounds under a pattern index. The win, loss and ratio figures are
 * not stored; every read scans Rounds again, so they always match the list's current content.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Versioning;
using MasterDevs.ChromeDevTools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace TotalAnalyse_Slayed
{
    public class DatabaseInterpreterContainer
    {
        private int roundIndex;
        private string _predict;
        private string _actual;
        private string _result;

        /// <summary>
        /// When filled by AnalyzeWaterwheelPatternsFull this is 1-based and taken from the pair's
        /// position in the history, and it is also used there as the pattern key.
        /// </summary>
        public int RoundIndex { [MethodImpl(MethodImplOptions.NoInlining)] get { return roundIndex; } [MethodImpl(MethodImplOptions.NoInlining)] set { roundIndex = value; } }
        public string Predict { [MethodImpl(MethodImplOptions.NoInlining)] get { return _predict; } [MethodImpl(MethodImplOptions.NoInlining)] set { _predict = value; } }
        public string Actual { [MethodImpl(MethodImplOptions.NoInlining)] get { return _actual; } [MethodImpl(MethodImplOptions.NoInlining)] set { _actual = value; } }
        public string Result { [MethodImpl(MethodImplOptions.NoInlining)] get { return _result; } [MethodImpl(MethodImplOptions.NoInlining)] set { _result = value; } }
    }

    public class TokenCodeInstance
    {
        private int patternIndex;
        /// <summary>
        /// Rounds must be set before WinCount, LoseCount or WinRatio is read, since those getters
        /// enumerate it directly and a null list throws.
        /// </summary>
        private List<DatabaseInterpreterContainer> _rounds;

        public int PatternIndex { [MethodImpl(MethodImplOptions.NoInlining)] get { return patternIndex; } [MethodImpl(MethodImplOptions.NoInlining)] set { patternIndex = value; } }
        public List<DatabaseInterpreterContainer> Rounds { [MethodImpl(MethodImplOptions.NoInlining)] get { return _rounds; } [MethodImpl(MethodImplOptions.NoInlining)] set { _rounds = value; } }
        /// <summary>
        /// Result "1" is a win and "0" a loss; "X" is neither. WinRatio is 0 with no wins or losses.
        /// </summary>
        public int WinCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return _rounds.Count(r => r.Result == "1"); } }
        public int LoseCount { [MethodImpl(MethodImplOptions.NoInlining)] get { return _rounds.Count(r => r.Result == "0"); } }
        /// <summary>
        /// Rounds marked "X" count in neither term, so results 1, 1, 0, X give 2 wins over 3
        /// decided rounds, a ratio of about 0.667.
        /// </summary>
        public double WinRatio { [MethodImpl(MethodImplOptions.NoInlining)] get { int wins = WinCount, decided = wins + LoseCount; return decided == 0 ? 0 : (double)wins / decided; } }
    }
}
