/*
 * Runs the web site as a separate process for the tests and drives it over HTTP as a browser
 * would. Site copies the site folder into a fresh temp folder and picks a free loopback port. It
 * runs start.sh with both passed as environment variables, then polls until the site answers. Sql
 * writes straight into the copy's SQLite file. Browser keeps one cookie container, so its requests
 * share a session. Each WebPage parses the returned HTML's inputs, selects and textareas into form
 * fields, and Post and Upload send them back to the form's action, yielding the next WebPage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;
using Xunit;

namespace JobApplication.Tests
{
    /// <summary>
    /// The running site, started as the README's start command starts it, on a free port with a
    /// fresh database made from the schema, in a copy of the site folder; stopped when the tests end.
    /// </summary>
    public class Site : IDisposable
    {
        /// <summary>
        /// The bash process running start.sh; Dispose signals it by its ID.
        /// </summary>
        private readonly Process _process;
        /// <summary>
        /// A temp folder named with a fresh GUID, holding the "site" copy and the "run" folder
        /// given to the script; Dispose deletes it recursively.
        /// </summary>
        private readonly string _folder;

        public Site()
        {
            // Walks up from the test binaries' folder to the first one holding start.sh; that
            // folder is the script's working directory and the source of the site copy.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "start.sh"))) root = Path.GetDirectoryName(root);
            _folder = Path.Combine(Path.GetTempPath(), "JobApplication.Site." + Guid.NewGuid().ToString("N"));
            // Tests work on the copy, so the site folder under the root is never written.
            // File.Delete is a no-op if no database file came along.
            Copy(Path.Combine(root, "JobApplication.UI", "site"), Path.Combine(_folder, "site"));
            File.Delete(DatabaseFile);

            // Port 0 makes the system choose a free port; the listener stops at once so the site
            // can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // UseShellExecute must be false for EnvironmentVariables to be passed to the child
            // process.
            ProcessStartInfo start = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = root, UseShellExecute = false };
            start.EnvironmentVariables["PORT"] = Port.ToString();
            start.EnvironmentVariables["SITE"] = Path.Combine(_folder, "site");
            start.EnvironmentVariables["RUN"] = Path.Combine(_folder, "run");
            start.EnvironmentVariables["NO_BUILD"] = "1";
            _process = Process.Start(start);

            // Polls every half second for up to 120 seconds; any status below 500 ends the wait,
            // so a 404 or a redirected page counts as up.
            DateTime deadline = DateTime.Now.AddSeconds(120);
            while (true)
            {
                try
                {
                    using (HttpClient client = new HttpClient())
                        if ((int)client.GetAsync(Url("/Default.aspx")).Result.StatusCode < 500) break;
                }
                catch (AggregateException) { }
                if (DateTime.Now > deadline) throw new TimeoutException("The site did not answer.");
                Thread.Sleep(500);
            }
        }

        public int Port { get; private set; }

        /// <summary>
        /// Points into the copy, so Sql and ApplicationsRows.Read open the very file the site uses.
        /// </summary>
        public string DatabaseFile { get { return Path.Combine(_folder, "site", "App_Data", "JobApplication.db"); } }

        public string Url(string path) { return "http://127.0.0.1:" + Port + path; }

        /// <summary>Runs SQL on the site's database (to set up records), with values as parameters @p0, @p1...</summary>
        public void Sql(string sql, params object[] values)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + DatabaseFile))
            {
                connection.Open();
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    // Values bind by position: Sql("... VALUES (@p0)", "Sales") binds "Sales" to
                    // @p0, so strings need no quoting in the SQL.
                    for (int i = 0; i < values.Length; i++) command.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>The JSON answer of a page's type-ahead page method to the typed text.</summary>
        public string TypeAhead(string pageMethod, string prefixText)
        {
            using (HttpClient client = new HttpClient())
            {
                // The page method always receives a count of 10.
                string request = "{\"prefixText\":\"" + prefixText + "\",\"count\":10}";
                return client.PostAsync(Url(pageMethod), new StringContent(request, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
            }
        }

        /// <summary>A new browser: its own cookies, so its own session.</summary>
        public Browser Browser() { return new Browser(this); }

        /// <summary>
        /// Sends SIGTERM through kill and waits for kill itself, then gives the site up to 20
        /// seconds to exit before the folder is deleted.
        /// </summary>
        public void Dispose()
        {
            Process.Start("kill", "-TERM " + _process.Id).WaitForExit();
            _process.WaitForExit(20000);
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Copies files, then recurses into each subfolder, recreating the tree under the target.
        /// </summary>
        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }

    /// <summary>
    /// Test classes marked [Collection("Site")] share one Site created before the first of them and
    /// disposed after the last, and xUnit runs them one at a time.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    /// <summary>Gets pages and posts their forms back as a browser does.</summary>
    public class Browser
    {
        private readonly Site _site;
        /// <summary>
        /// One cookie container per Browser keeps the session cookie across Get and the Posts that
        /// follow; a new Browser starts a new session.
        /// </summary>
        private readonly HttpClient _client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        public Browser(Site site) { _site = site; }

        public WebPage Get(string path)
        {
            return new WebPage(this, _client.GetAsync(_site.Url(path)).Result);
        }

        /// <summary>
        /// Called by WebPage.Post and Upload with the form's resolved action URL.
        /// </summary>
        internal WebPage Post(Uri url, HttpContent content)
        {
            return new WebPage(this, _client.PostAsync(url, content).Result);
        }
    }

    /// <summary>A page as the browser got it: its text and its form's fields.</summary>
    public class WebPage
    {
        private readonly Browser _browser;
        private readonly Dictionary<string, string> _fields = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _types = new Dictionary<string, string>();

        public WebPage(Browser browser, HttpResponseMessage response)
        {
            _browser = browser;
            Response = response;
            // FormUrl resolves the form's action against this URI.
            Url = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            // Each named input is read with a regex. A later tag with the same name overwrites an
            // earlier one. A checkbox or radio counts only when "checked" appears in its tag, and
            // defaults to "on". Image, submit and file inputs are left out, so only the clicked
            // button is sent.
            foreach (Match input in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string name = Attribute(input.Value, "name");
                if (name == null) continue;
                string type = (Attribute(input.Value, "type") ?? "text").ToLowerInvariant();
                // Records every named input, buttons included, so Field and Post can find controls
                // that carry no value in _fields.
                _types[name] = type;
                if (type == "checkbox" || type == "radio") { if (input.Value.Contains("checked")) _fields[name] = Attribute(input.Value, "value") ?? "on"; }
                else if (type != "image" && type != "submit" && type != "file") _fields[name] = WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? "");
            }
            // Only double-quoted names match. The option chosen is the first whose tag shows
            // selected before value, otherwise the first option; a select without options is typed
            // but sends nothing.
            foreach (Match select in Regex.Matches(Html, @"<select\b[^>]*name=""([^""]+)""[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match chosen = Regex.Match(select.Groups[2].Value, @"<option[^>]*selected[^>]*value=""([^""]*)""");
                if (!chosen.Success) chosen = Regex.Match(select.Groups[2].Value, @"<option[^>]*value=""([^""]*)""");
                _types[select.Groups[1].Value] = "select";
                if (chosen.Success) _fields[select.Groups[1].Value] = WebUtility.HtmlDecode(chosen.Groups[1].Value);
            }
            foreach (Match area in Regex.Matches(Html, @"<textarea\b[^>]*name=""([^""]+)""[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                _fields[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
        }

        public HttpResponseMessage Response { get; private set; }
        public Uri Url { get; private set; }
        public string Html { get; private set; }

        private static string Attribute(string tag, string name)
        {
            // Only double-quoted values match; returns null for a missing attribute and "" for an
            // empty one.
            Match m = Regex.Match(tag, @"\b" + name + @"=""([^""]*)""", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>The page's text without its tags and scripts.</summary>
        public string Text
        {
            get
            {
                // Scripts go first so their code stays out of the text. Tags then become spaces
                // and the whitespace is collapsed: "<td>Sales</td><td>Engineer</td>" gives " Sales
                // Engineer ".
                string text = Regex.Replace(Html, @"<script.*?</script>", " ", RegexOptions.Singleline);
                return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", " ")), @"\s+", " ");
            }
        }

        /// <summary>The messages of the alerts the page shows when it loads.</summary>
        public IEnumerable<string> Alerts
        {
            // Only single-quoted alert calls are found; Regex.Unescape turns escapes such as \'
            // back into the shown character.
            get { return Regex.Matches(Html, @"alert\('([^']*)'\)").Cast<Match>().Select(m => Regex.Unescape(m.Groups[1].Value)); }
        }

        /// <summary>The full name of the form field whose name ends with this control ID (the first one).</summary>
        public string Field(string id)
        {
            // Matches an exact name or one ending in "$" plus the ID, as ASP.NET names controls
            // inside naming containers; First throws if nothing matches.
            return _types.Keys.First(n => n == id || n.EndsWith("$" + id));
        }

        public IEnumerable<string> Fields(string id)
        {
            return _types.Keys.Where(n => n == id || n.EndsWith("$" + id));
        }

        /// <summary>
        /// Posts the form back: with the given field values (keyed by control ID or full name), as a
        /// click on the named button, or with the named control (a link button, a list) as the
        /// event target.
        /// </summary>
        public WebPage Post(string click = null, string target = null, params string[] values)
        {
            // Works on a copy, so this page keeps its own values and can be posted again.
            Dictionary<string, string> fields = new Dictionary<string, string>(_fields);
            // Values come in name-value pairs, and an odd last item is ignored. A key that is
            // already a full field name is used as is; any other key goes through Field.
            for (int i = 0; i + 1 < values.Length; i += 2) fields[_fields.ContainsKey(values[i]) ? values[i] : Field(values[i])] = values[i + 1];
            if (click != null)
            {
                // A name with '$' is taken as full. An image button sends its click coordinates .x
                // and .y, any other button an empty value; an unknown name throws from _types.
                string name = click.Contains("$") ? click : Field(click);
                if (_types[name] == "image") { fields[name + ".x"] = "1"; fields[name + ".y"] = "1"; }
                else fields[name] = "";
            }
            if (target != null)
            {
                // Finds a __doPostBack call whose first argument ends in "$" plus the target,
                // quoted plainly or as &#39;; with no such call the field's full name is used.
                Match link = Regex.Match(Html, @"__doPostBack\((?:&#39;|')([^&']*\$" + Regex.Escape(target) + @")(?:&#39;|')");
                fields["__EVENTTARGET"] = link.Success ? link.Groups[1].Value : Field(target);
            }
            return _browser.Post(FormUrl, new FormUrlEncodedContent(fields));
        }

        /// <summary>Posts the form with a file chosen in the named file box, as a click on the named button.</summary>
        public WebPage Upload(string fileBox, string fileName, string content, string click)
        {
            // Sends every collected field, then the file under the file box's full name and the
            // button under its own; no event target is set.
            MultipartFormDataContent form = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> field in _fields) form.Add(new StringContent(field.Value), field.Key);
            form.Add(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(content)), Field(fileBox), fileName);
            form.Add(new StringContent(""), Field(click));
            return _browser.Post(FormUrl, form);
        }

        private Uri FormUrl
        {
            // Takes the first form's action, decodes entities such as &amp;, and resolves it
            // against the page URL; without a form the empty match resolves to the page's own URL.
            get { return new Uri(Url, WebUtility.HtmlDecode(Regex.Match(Html, @"<form[^>]*action=""([^""]*)""").Groups[1].Value)); }
        }
    }
}
