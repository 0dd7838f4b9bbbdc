using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json;
using Piko2;
using Xunit;

namespace Security.Tests
{
    public class GameMessageTests
    {
        [Fact]
        public void A_bet_reads_into_its_shape_and_writes_back_with_the_same_keys()
        {
            // A timestamp of 3000000000 is above int.MaxValue (2147483647), so the field has to be
            // a long.
            string json = "{\"id\":\"7\",\"type\":\"bet\",\"args\":{\"replyId\":\"r1\",\"gameId\":\"g1\",\"timestamp\":3000000000,"
                + "\"action\":{\"name\":\"bet\",\"chips\":{\"Banker\":100,\"Player\":5}},\"tableId\":\"T1\",\"mwLayout\":2,"
                + "\"openMwTables\":1,\"appVersion\":3,\"orientation\":\"landscape\"}}";
            var message = JsonConvert.DeserializeObject<ProxyInterpreterItem.StrategyFactoryListener.Value>(json);

            Assert.Equal(3000000000L, message.args.timestamp);
            Assert.Equal(100, message.args.action.chips.Banker);
            // The chips shape has no Player member, so that key is dropped on the way back. Every
            // other key must keep its order for the strings to match.
            Assert.Equal(json.Replace(",\"Player\":5", ""), JsonConvert.SerializeObject(message));
        }
    }

    public class ReponseCodeStateTests
    {
        [Fact]
        public void Error_and_ErrorFormat_append_dated_lines_to_error_log()
        {
            ReponseCodeState.CreateInstance();
            ReponseCodeState.GetInstance().Error("disk full");
            ReponseCodeState.GetInstance().ErrorFormat("{0} of {1}", new object[] { 3, 4 });

            // error.log is appended to rather than rewritten, so only its last two lines are
            // checked.
            string[] last = File.ReadAllLines("error.log").Reverse().Take(2).Reverse().ToArray();
            // Each line is eight digits, a dash, a time, then "error:" and the message.
            Assert.Matches(new Regex(@"^\d{8}-\d\d:\d\d:\d\d error:disk full$"), last[0]);
            Assert.Matches(new Regex(@"^\d{8}-\d\d:\d\d:\d\d error:3 of 4$"), last[1]);
        }

        [Fact]
        public void Info_and_InfoFormat_show_a_tip_and_too_few_arguments_throw()
        {
            ReponseCodeState.CreateInstance();
            ReponseCodeState.GetInstance().Info("saved");
            ReponseCodeState.GetInstance().InfoFormat("{0} rows", new object[] { 5 });
            Ui.Until(() => Application.OpenForms.Cast<Form>().Count(form => form.Text == "saved" || form.Text == "5 rows") == 2);
            // The arguments go through string formatting, so a missing one throws FormatException
            // instead of showing a tip.
            Assert.Throws<FormatException>(() => ReponseCodeState.GetInstance().InfoFormat("{0} of {1}", new object[] { 1 }));
        }

        [Fact]
        public void GetInstance_is_null_after_Dispose_until_CreateInstance()
        {
            ReponseCodeState.CreateInstance();
            ReponseCodeState.GetInstance().Dispose();
            Assert.Null(ReponseCodeState.GetInstance());
            ReponseCodeState.CreateInstance();
            Assert.NotNull(ReponseCodeState.GetInstance());
        }
    }
}
