using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

namespace eScheduler.Tests
{
    /// <summary>
    /// A browser of the started site (scripts/start.sh): signs in, gets pages, posts them back as the page's own form
    /// would (its hidden fields, __EVENTTARGET/__EVENTARGUMENT), and calls page methods with JSON.
    /// </summary>
    internal class SiteClient
    {
        public const string BaseUrl = "http://127.0.0.1:8080";
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new System.Uri(BaseUrl) };

        public string Html { get; private set; }

        public HttpStatusCode Status { get; private set; }

        public SiteClient SignIn(string user, string company = "100", string language = "en_US")
        {
            Get("/User/LoginForm.aspx?user=" + WebUtility.UrlEncode(user) + "&company=" + company + "&language=" + language);
            return this;
        }

        public string Get(string path)
        {
            return Read(client.GetAsync(path).Result);
        }

        /// <summary>Posts the current page back to itself with all its form fields, the event and the fields given.</summary>
        public string PostBack(string path, string eventTarget, string eventArgument = "", IDictionary<string, string> fields = null)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                string type = Attribute(input.Value, "type") ?? "text";
                string name = Attribute(input.Value, "name");
                if (name == null || type == "submit" || type == "button" || type == "image" || type == "checkbox" && !input.Value.Contains("checked"))
                    continue;
                form[name] = WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? "");
            }
            form["__EVENTTARGET"] = eventTarget;
            form["__EVENTARGUMENT"] = eventArgument;
            if (fields != null)
                foreach (KeyValuePair<string, string> field in fields)
                    form[field.Key] = field.Value;
            return Read(client.PostAsync(path, new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>
        /// Presses a button of the current page: a submit button sends its name and value with the form, one that posts
        /// back by script (UseSubmitBehavior false) is the event target.
        /// </summary>
        public string Click(string path, string buttonId, IDictionary<string, string> fields = null)
        {
            Dictionary<string, string> all = new Dictionary<string, string>(fields ?? new Dictionary<string, string>());
            Match button = Regex.Match(Html, "<input[^>]*name=\"((?:[^\"]*\\$)?" + Regex.Escape(buttonId) + ")\"[^>]*>");
            if (button.Value.Contains("__doPostBack("))
                return PostBack(path, button.Groups[1].Value, "", all);
            all[button.Groups[1].Value] = WebUtility.HtmlDecode(Attribute(button.Value, "value") ?? "");
            return PostBack(path, "", "", all);
        }

        /// <summary>The value of an input of the current page, by the end of its ID.</summary>
        public string ValueOf(string id)
        {
            Match input = Regex.Match(Html, "<input[^>]*id=\"[^\"]*" + Regex.Escape(id) + "\"[^>]*>");
            return input.Success ? WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? "") : null;
        }

        /// <summary>Calls a page method as ScriptManager's PageMethods does; gives the JSON answer.</summary>
        public string PageMethod(string path, string method, string json = "{}")
        {
            return Read(client.PostAsync(path + "/" + method, new StringContent(json, Encoding.UTF8, "application/json")).Result);
        }

        /// <summary>The name the page gives a control of the given ID (its UniqueID, also of links that post back).</summary>
        public string NameOf(string id)
        {
            Match match = Regex.Match(Html, "(?:name=\"|__doPostBack\\((?:'|&#39;))((?:[^\"'&]*\\$)?" + Regex.Escape(id) + ")[\"'&]");
            return match.Success ? match.Groups[1].Value : null;
        }

        private string Read(HttpResponseMessage response)
        {
            Status = response.StatusCode;
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        private static string Attribute(string tag, string name)
        {
            Match match = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : null;
        }
    }
}
