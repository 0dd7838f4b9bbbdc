using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Text;

namespace Piko2
{
    /// <summary>
    /// The program's settings and its calls to the server at the serverUrl setting.
    /// </summary>
    public static class CodeStateService
    {
        private static readonly HttpClient client = new HttpClient();

        public static Dictionary<String, String> GetAllValue(String prefix)
        {
            Dictionary<String, String> values = new Dictionary<String, String>();
            foreach (String key in ConfigurationManager.AppSettings.AllKeys)
            {
                if (key.StartsWith(prefix))
                {
                    values[key] = ConfigurationManager.AppSettings[key];
                }
            }
            return values;
        }

        public static String Decode(String value)
        {
            return a99m6BtvH7cHnU9kxq.Val.DecodeString(value);
        }

        /// <summary>
        /// Posts data as JSON and calls back on the posting thread's context. A request that gets
        /// no reply calls back with code 500 and the error's text as msg.
        /// </summary>
        public static async void AsyncPost(object data, String path, Action<JObject> callback)
        {
            JObject reply;
            try
            {
                StringContent content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await client.PostAsync(ConfigurationManager.AppSettings["serverUrl"] + path, content);
                reply = JObject.Parse(await response.Content.ReadAsStringAsync());
            }
            catch (Exception ex)
            {
                reply = new JObject { ["code"] = 500, ["msg"] = ex.Message };
            }
            callback(reply);
        }

        public static void IpLinkAsync(object data, String path, Action<JObject> callback)
        {
            AsyncPost(data, path, callback);
        }
    }
}
