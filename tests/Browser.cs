/*
 * Keeps the last response's HTML and, in fields, the name/value pairs a browser would submit from
 * it. Read rebuilds them after each response, Set, Select and Check change them, and Post sends a
 * copy with the event target and the clicked button added. Controls are found by the end of their
 * name, so "txtCode" matches "screen$txtCode". Open must run first, since Html and fields are
 * empty until a response is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

/// <summary>
/// Uses the site as a browser does: GET a page, then post its form back with every field it holds,
/// naming the clicked button, or the link or auto-postback control in __EVENTTARGET.
/// </summary>
public sealed class Browser
{
    /// <summary>
    /// The cookie container carries the session cookie between requests, so server session state
    /// survives across calls.
    /// </summary>
    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    private readonly string address;
    public string Html { get; private set; }
    private Dictionary<string, string> fields;

    public Browser(Site site) { address = site.Address; }

    public Uri Url { get; private set; }

    public async Task Open(string screen) => Read(await client.GetAsync(address + "?screen=" + screen));

    /// <summary>The full name of the form field whose id ends with the control's id.</summary>
    public string Name(string id) =>
        Regex.Matches(Html, "<(?:input|select|textarea)[^>]*name=\"([^\"]*)\"").Select(m => m.Groups[1].Value).FirstOrDefault(n => n == id || n.EndsWith("$" + id))
        ?? throw new Exception("no field " + id + " on the page");

    public void Set(string id, string value) => fields[Name(id)] = value;

    public string Value(string id) => fields.GetValueOrDefault(Name(id));

    /// <summary>The text of the selected option of a dropdown.</summary>
    public string SelectedText(string id)
    {
        string select = SelectHtml(Name(id));
        var options = Regex.Matches(select, "<option([^>]*)>(.*?)</option>", RegexOptions.Singleline);
        return WebUtility.HtmlDecode((options.FirstOrDefault(o => o.Groups[1].Value.Contains("selected")) ?? options.FirstOrDefault())?.Groups[2].Value);
    }

    public string[] Options(string id)
    {
        string select = SelectHtml(Name(id));
        return Regex.Matches(select, "<option[^>]*>(.*?)</option>", RegexOptions.Singleline).Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToArray();
    }

    /// <summary>Chooses the option by its text; posts back when the dropdown does.</summary>
    public async Task Select(string id, string text)
    {
        string name = Name(id);
        string select = SelectHtml(name);
        fields[name] = WebUtility.HtmlDecode(Regex.Matches(select, "<option[^>]*value=\"([^\"]*)\"[^>]*>(.*?)</option>", RegexOptions.Singleline)
            .First(m => WebUtility.HtmlDecode(m.Groups[2].Value) == text).Groups[1].Value);
        // Auto-postback is detected from __doPostBack in the select's opening tag; the post names
        // the dropdown as event target, as its onchange would.
        if (Regex.IsMatch(select, "^<select[^>]*__doPostBack")) await Post(name, null);
    }

    /// <summary>Ticks or clears a checkbox; posts back when the checkbox does.</summary>
    public async Task Check(string id, bool isChecked)
    {
        string name = Name(id);
        // Browsers do not submit an unchecked checkbox, so clearing removes the field; IsChecked
        // relies on that.
        if (isChecked) fields[name] = "on"; else fields.Remove(name);
        if (Regex.IsMatch(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*__doPostBack")) await Post(name, null);
    }

    public bool IsChecked(string id) => fields.ContainsKey(Name(id));

    /// <summary>Clicks a button or link by its id, or the link of that id in the list row that holds rowText.</summary>
    public async Task Click(string id, string rowText = null)
    {
        var button = Inputs().FirstOrDefault(a => a.GetValueOrDefault("type") == "submit" && a["name"].EndsWith("$" + id));
        // With rowText a matching button is ignored and the search goes to the links in that row.
        if (button != null && rowText == null) { await Post(null, button["name"]); return; }
        // Only rows written as a bare <tr> are searched; First throws when no row holds both
        // rowText and id.
        string scope = rowText == null ? Html : Regex.Matches(Html, "<tr>.*?</tr>", RegexOptions.Singleline)
            .Select(m => m.Value).First(r => r.Contains(rowText) && r.Contains(id));
        // LinkButton hrefs carry __doPostBack(&#39;target&#39;...) with HTML-encoded quotes; the
        // first target ending in $id is posted.
        string target = Regex.Matches(scope, "__doPostBack\\(&#39;([^&]*)&#39;").Select(m => m.Groups[1].Value)
            .FirstOrDefault(t => t.EndsWith("$" + id)) ?? throw new Exception("no link " + id + " on the page");
        await Post(target, null);
    }

    /// <summary>The list rows (tr) of the page that hold every text.</summary>
    public int Rows(params string[] texts) => Regex.Matches(Html, "<tr>.*?</tr>", RegexOptions.Singleline).Count(m => texts.All(m.Value.Contains));

    private async Task Post(string target, string button)
    {
        // Posting a copy keeps the clicked button and the event target out of fields.
        var form = new Dictionary<string, string>(fields) { ["__EVENTTARGET"] = target ?? "", ["__EVENTARGUMENT"] = "" };
        if (button != null) form[button] = Inputs().First(a => a.GetValueOrDefault("name") == button).GetValueOrDefault("value", "");
        // A relative form action is resolved against the URL of the last response.
        string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
        Read(await client.PostAsync(new Uri(Url, action), new FormUrlEncodedContent(form)));
    }

    private void Read(HttpResponseMessage response)
    {
        // The URI of the request that produced the response, which after a followed redirect is
        // the final one.
        Url = response.RequestMessage.RequestUri;
        Html = response.Content.ReadAsStringAsync().Result;
        fields = new Dictionary<string, string>();
        foreach (var a in Inputs())
        {
            if (!a.ContainsKey("name") || a.ContainsKey("disabled")) continue;
            string type = a.GetValueOrDefault("type", "text");
            // Submit inputs are left out until clicked, and unchecked checkboxes and radios are
            // not submitted.
            if (type == "submit" || ((type == "checkbox" || type == "radio") && !a.ContainsKey("checked"))) continue;
            // A checked checkbox without a value posts "on", as browsers do.
            fields[a["name"]] = a.GetValueOrDefault("value", type == "checkbox" ? "on" : "");
        }
        foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            var options = Regex.Matches(m.Groups[2].Value, "<option([^>]*)value=\"([^\"]*)\"");
            // With no selected option the first one counts, as a browser shows it.
            var chosen = options.FirstOrDefault(o => o.Groups[1].Value.Contains("selected")) ?? options.FirstOrDefault();
            if (chosen != null) fields[m.Groups[1].Value] = WebUtility.HtmlDecode(chosen.Groups[2].Value);
        }
        // The newline right after <textarea> is not part of its value, so it is trimmed.
        foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value).TrimStart('\r', '\n');
    }

    private string SelectHtml(string name) =>
        Regex.Match(Html, "<select[^>]*name=\"" + Regex.Escape(name) + "\".*?</select>", RegexOptions.Singleline).Value;

    /// <summary>
    /// Each input becomes a map of its attributes; a bare attribute such as checked maps to an
    /// empty string, and the first of duplicate attributes wins.
    /// </summary>
    private IEnumerable<Dictionary<string, string>> Inputs() =>
        Regex.Matches(Html, "<input([^>]*)>").Select(m => Regex.Matches(m.Groups[1].Value, "([\\w-]+)(?:=\"([^\"]*)\")?")
            .GroupBy(a => a.Groups[1].Value).ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value)));
}
