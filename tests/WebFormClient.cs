using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Dashboard.Tests
{
    /// <summary>
    /// A browser-like client for the running site: keeps the session cookie, follows redirects,
    /// and posts a page's form back with its hidden fields (__VIEWSTATE, __EVENTVALIDATION,
    /// __VIEWSTATEGENERATOR) and current values, as a browser does when a button is clicked.
    /// </summary>
    public class WebFormClient
    {
        public static readonly string BaseUrl = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + "/";
        readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        public string Html { get; private set; }
        public string Url { get; private set; }

        public string Get(string path)
        {
            return Read(http.GetAsync(BaseUrl + path).Result);
        }

        /// <summary>Logs in through index.aspx.</summary>
        public string Login(string user, string password)
        {
            Get("index.aspx");
            return Post("btnLogin", new Dictionary<string, string> { { "txtusername", user }, { "txtpassword", password } });
        }

        /// <summary>Posts the current form. button: the ID of a submit button, or null. eventTarget: the ID of a
        /// control that posts back by script (LinkButton, AutoPostBack). fields: control ID → value.
        /// files: control ID → (file name, bytes).</summary>
        public string Post(string button, IDictionary<string, string> fields = null, string eventTarget = null,
                           string eventArgument = "", IDictionary<string, Tuple<string, byte[]>> files = null)
        {
            var values = CurrentValues();
            foreach (var f in fields ?? new Dictionary<string, string>())
                values[NameOf(f.Key)] = f.Value;
            if (button != null)
                values[NameOf(button)] = Regex.Match(Tag(button), "value=\"([^\"]*)\"").Groups[1].Value;
            if (eventTarget != null)
            {
                values["__EVENTTARGET"] = NameOf(eventTarget);
                values["__EVENTARGUMENT"] = eventArgument;
            }
            var action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            var target = new Uri(new Uri(Url), action);
            HttpContent content;
            if (files == null)
                content = new FormUrlEncodedContent(values);
            else
            {
                var multi = new MultipartFormDataContent();
                foreach (var v in values) multi.Add(new StringContent(v.Value), "\"" + v.Key + "\"");
                foreach (var f in files) multi.Add(new ByteArrayContent(f.Value.Item2), "\"" + NameOf(f.Key) + "\"", "\"" + f.Value.Item1 + "\"");
                content = multi;
            }
            return Read(http.PostAsync(target, content).Result);
        }

        /// <summary>The text of the element with the given ID (a label's text, a cell's content).</summary>
        public string Text(string id)
        {
            var m = Regex.Match(Html, "<(\\w+)[^>]*id=\"(?:\\w+_)*" + id + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
            return WebUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "<[^>]+>", " ")).Trim();
        }

        string Read(HttpResponseMessage response)
        {
            Html = response.Content.ReadAsStringAsync().Result;
            Url = response.RequestMessage.RequestUri.ToString();
            if (response.StatusCode == HttpStatusCode.InternalServerError)
                throw new Exception("Server error at " + Url + ": " + Regex.Match(Html, "<h2>(.*?)</h2>", RegexOptions.Singleline).Groups[1].Value);
            return Html;
        }

        string Tag(string id)
        {
            var m = Regex.Match(Html, "<(input|select|textarea)[^>]*name=\"(?:[^\"]*\\$)?" + id + "\"[^>]*>");
            if (!m.Success) throw new Exception("No control " + id + " on " + Url);
            return m.Value;
        }

        string NameOf(string id)
        {
            return Regex.Match(Tag(id), "name=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>What a browser would send: hidden and text inputs, checked boxes, selected options.</summary>
        Dictionary<string, string> CurrentValues()
        {
            var values = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                string name = Attr(m.Value, "name"), type = Attr(m.Value, "type") ?? "text";
                if (name == null || type == "submit" || type == "button" || type == "image" || type == "file") continue;
                if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")) continue;
                values[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(m.Groups[2].Value, "<option[^>]*>").Cast<Match>().Select(o => o.Value).ToList();
                var chosen = options.FirstOrDefault(o => o.Contains("selected")) ?? options.FirstOrDefault();
                if (chosen != null) values[m.Groups[1].Value] = Attr(chosen, "value");
            }
            foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                values[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            return values;
        }

        static string Attr(string tag, string name)
        {
            var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }
    }

    /// <summary>Rows for a test, written and read through the SQL Server stand-in the site uses.</summary>
    public static class Db
    {
        public static readonly string ConnectionString = "Data Source=127.0.0.1," + (Environment.GetEnvironmentVariable("SQL_PORT") ?? "14330") +
            ";Initial Catalog=dashboard;User ID=dash;Password=dash";

        public static int Exec(string sql, params object[] nameValuePairs)
        {
            using (var cn = new SqlConnection(ConnectionString))
            using (var cmd = Command(cn, sql, nameValuePairs))
                return cmd.ExecuteNonQuery();
        }

        public static object Scalar(string sql, params object[] nameValuePairs)
        {
            using (var cn = new SqlConnection(ConnectionString))
            using (var cmd = Command(cn, sql, nameValuePairs))
                return cmd.ExecuteScalar();
        }

        /// <summary>Lower-case hex MD5 of the UTF-8 text, the form in which the site keeps coded IDs, user names and passwords.</summary>
        public static string Md5(string text)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        /// <summary>The messages the SMS gateway stand-in recorded ($STATE/sms.jsonl, a JSON line each).</summary>
        public static string SmsLog()
        {
            string file = Path.Combine(Environment.GetEnvironmentVariable("STATE") ?? ".run", "sms.jsonl");
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        static SqlCommand Command(SqlConnection cn, string sql, object[] nameValuePairs)
        {
            var cmd = new SqlCommand(sql, cn);
            for (int i = 0; i < nameValuePairs.Length; i += 2)
                cmd.Parameters.AddWithValue((string)nameValuePairs[i], nameValuePairs[i + 1] ?? DBNull.Value);
            cn.Open();
            return cmd;
        }
    }
}
