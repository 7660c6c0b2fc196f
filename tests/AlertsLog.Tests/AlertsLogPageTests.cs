/*
 * Drives the running Alerts Log page over HTTP and checks its grid, scrip and condition text,
 * paging, refresh, export, device-dependent controls, engine choice and error log. Each test makes
 * a cookie-keeping client and signs in through SignIn.axd, so the session holds a user. It then
 * reads the first page or posts back with the hidden WebForms fields scraped from it. Shown turns
 * the grid HTML into five-cell rows, and Row picks one by its Remarks. Tests that edit Web.config
 * or the database undo it in finally. After a Web.config edit they wait through UntilServed until
 * the application serves the expected data again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;
using Xunit;

/// <summary>
/// The Alerts Log page as a user runs it: served by start.sh, signed in through the stand-in.
/// One class, so the tests that change the store or Web.config run one at a time.
/// </summary>
public class AlertsLogPageTests
{
    /// <summary>
    /// ALERTSLOG_URL overrides the server address.
    /// </summary>
    private static readonly string BaseUrl = Environment.GetEnvironmentVariable("ALERTSLOG_URL") ?? "http://127.0.0.1:8080";
    /// <summary>
    /// Computed once, when the class is first used. Web.config and App_Data/ErrorLog.txt are found
    /// under this folder.
    /// </summary>
    private static readonly string Root = FindRoot();
    private const string PagePath = "/Reports/AlertsLog.aspx";
    private const string Desktop = "Mozilla/5.0 (X11; Linux x86_64) Chrome/120.0";
    private const string IPhone = "Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) Mobile/15E148";
    private const string IPad = "Mozilla/5.0 (iPad; CPU OS 17_0 like Mac OS X) Safari/604.1";

    /// <summary>
    /// Walks up from the test binaries' folder to the first folder holding AlertsLog.csproj. If
    /// there is none, the directory becomes null, Path.Combine throws, and the class fails to
    /// initialize.
    /// </summary>
    private static string FindRoot()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "AlertsLog.csproj")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }

    /// <summary>
    /// Each client has its own CookieContainer, so the session cookie set at sign-in carries into
    /// its postbacks, and two clients are two separate sessions.
    /// </summary>
    private static HttpClient Browser(string userAgent = Desktop)
    {
        HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        client.BaseAddress = new Uri(BaseUrl);
        client.DefaultRequestHeaders.Add("User-Agent", userAgent);
        return client;
    }

    /// <summary>
    /// Returns the HTML of the Alerts Log page, because HttpClient follows the sign-in's redirect.
    /// GroupId is always 1.
    /// </summary>
    private static string SignIn(HttpClient client, int userId = 1, string userCode = "USER1")
    {
        return client.GetStringAsync("/SignIn.axd?UserId=" + userId + "&GroupId=1&UserCode=" + userCode).Result;
    }

    /// <summary>
    /// Copies every hidden input from the page, such as __VIEWSTATE, with HTML entities decoded,
    /// then overlays the name and value pairs given. For example, "__EVENTTARGET",
    /// "FTReportGridUC1$gvReport", "__EVENTARGUMENT", "Page$2" is a click on the pager's page 2.
    /// The pattern only matches attributes in the order type, name, id, value.
    /// </summary>
    private static HttpResponseMessage PostBack(HttpClient client, string page, params string[] fields)
    {
        Dictionary<string, string> form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\"")
            .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        for (int i = 0; i < fields.Length; i += 2)
        {
            form[fields[i]] = fields[i + 1];
        }
        return client.PostAsync(PagePath, new FormUrlEncodedContent(form)).Result;
    }

    private static string Body(HttpResponseMessage response)
    {
        return response.Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// The grid's rows as their shown cells (those not hidden with display:none), header first; the
    /// pager row has fewer.
    /// </summary>
    private static List<string[]> Shown(string html)
    {
        // Only a bare <tr> opens a matched row. Spaces are stripped before the hidden-cell check,
        // so "display: none" counts too.
        return Regex.Matches(html, "<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
            .Select(row => Regex.Matches(row.Groups[1].Value, "<t[hd]([^>]*)>(.*?)</t[hd]>", RegexOptions.Singleline).Cast<Match>()
                .Where(cell => !cell.Groups[1].Value.Replace(" ", "").Contains("display:none"))
                .Select(cell => WebUtility.HtmlDecode(cell.Groups[2].Value).Trim()).ToArray())
            .Where(cells => cells.Length == 5).ToList();
    }

    /// <summary>
    /// Gives null when no row has those Remarks and throws when two do, so duplicate remarks fail
    /// the test.
    /// </summary>
    private static string[] Row(List<string[]> rows, string remarks)
    {
        return rows.SingleOrDefault(r => r[0] == remarks);
    }

    /// <summary>
    /// An absent log counts as empty text, so Substring(logBefore.Length) still works on a fresh
    /// log.
    /// </summary>
    private static string ErrorLogText()
    {
        string file = Path.Combine(Root, "App_Data", "ErrorLog.txt");
        return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
    }

    /// <summary>
    /// Rewrites, in place, the value that directly follows key="..." with one space between them.
    /// </summary>
    private static void SetAppSetting(string key, string value)
    {
        string file = Path.Combine(Root, "Web.config");
        string text = File.ReadAllText(file);
        File.WriteAllText(file, Regex.Replace(text, "(key=\"" + key + "\" value=\")[^\"]*", "${1}" + value));
    }

    /// <summary>
    /// Tries up to 60 times, one second apart, until the page contains the expected text. While the
    /// application restarts, a failed request surfaces from .Result as an AggregateException and is
    /// ignored. The last page, possibly empty, is returned, so the caller's asserts fail if the
    /// text never appears.
    /// </summary>
    private static string UntilServed(Func<string> request, string expected)
    {
        string page = string.Empty;
        for (int i = 0; i < 60 && !page.Contains(expected); i++)
        {
            Thread.Sleep(1000);
            try { page = request(); } catch (AggregateException) { }
        }
        return page;
    }

    /// <summary>
    /// A header plus ten alert rows for user 1. User 2 sees only its own two alerts, in the query's
    /// order.
    /// </summary>
    [Fact]
    public void Lists_the_signed_in_users_alerts_under_the_culture_names()
    {
        List<string[]> rows = Shown(SignIn(Browser()));
        Assert.Equal(new[] { "Remarks", "Alert Set Time", "Alert Triggered Time", "Scrip Description", "Alert Condition" }, rows[0]);
        Assert.Equal(11, rows.Count);
        Assert.Equal("01 Dec 2026 09:26:00", Row(rows, "Kotak low")[1]);
        Assert.Null(Row(rows, "Airtel"));

        List<string[]> other = Shown(SignIn(Browser(), 2, "USER2"));
        Assert.Equal(new[] { "ONGC", "Airtel" }, other.Skip(1).Select(r => r[0]));
    }

    /// <summary>
    /// One alert per FormatScripDesc case: a cash scrip with ExpiryDate "0", a future without CE or
    /// PE, and an option whose strike shows two decimals.
    /// </summary>
    [Fact]
    public void Describes_cash_future_and_option_scrips()
    {
        List<string[]> rows = Shown(SignIn(Browser()));
        Assert.Equal("KOTAKBANK EQ", Row(rows, "Kotak low")[3]);
        Assert.Equal("FUTCUR USDINR 29DEC2026", Row(rows, "Rupee")[3]);
        Assert.Equal("OPTSTK RELIANCE 28DEC2026 CE 1500.00", Row(rows, "Call volume")[3]);
    }

    /// <summary>
    /// Names come from dicAlertParams and signs from dicOperators. "Above close" compares two
    /// parameters. The bad row gives an empty cell and a FormatException entry, checked only in the
    /// log text written since the test began.
    /// </summary>
    [Fact]
    public void Forms_each_alert_condition_by_its_rules_and_logs_a_bad_one()
    {
        string logBefore = ErrorLogText();
        List<string[]> rows = Shown(SignIn(Browser()));
        Assert.Equal("Low <= 1700.00", Row(rows, "Kotak low")[4]);
        Assert.Equal("Volume > 1500", Row(rows, "Call volume")[4]);
        Assert.Equal("% Change >= 2.50", Row(rows, "Infosys move")[4]);
        Assert.Equal("LTP >= 83.2525", Row(rows, "Rupee")[4]);
        Assert.Equal("LTP <= 101.125", Row(rows, "Bond")[4]);
        Assert.Equal("LTP > Prev Close", Row(rows, "Above close")[4]);
        Assert.Equal("", Row(rows, "Incomplete")[4]);
        Assert.Contains("| AlertsLog.aspx | FormAlertCondition | System.FormatException", ErrorLogText().Substring(logBefore.Length));
    }

    /// <summary>
    /// Page$2 is one-based, so this shows grid page index 1. Its rows still get scrip and condition
    /// text.
    /// </summary>
    [Fact]
    public void Pages_to_freshly_loaded_rows()
    {
        HttpClient client = Browser();
        List<string[]> rows = Shown(Body(PostBack(client, SignIn(client), "__EVENTTARGET", "FTReportGridUC1$gvReport", "__EVENTARGUMENT", "Page$2")));
        Assert.Equal(new[] { "Nifty future", "Reliance breakout" }, rows.Skip(1).Select(r => r[0]));
        Assert.Equal("FUTIDX NIFTY 28DEC2026", rows[1][3]);
        Assert.Equal("LTP >= 1500.50", rows[2][4]);
    }

    /// <summary>
    /// Its SetTime is later than any other alert of user 1, so ORDER BY SetTime DESC puts it first
    /// and moves "Kotak low" to second place. The refresh posted from page 2 answers with page one.
    /// AlertNumber 99 is how the finally block finds the row to delete.
    /// </summary>
    [Fact]
    public void Refresh_shows_a_new_alert_on_page_one()
    {
        HttpClient client = Browser();
        string page2 = Body(PostBack(client, SignIn(client), "__EVENTTARGET", "FTReportGridUC1$gvReport", "__EVENTARGUMENT", "Page$2"));
        using (NpgsqlConnection con = new NpgsqlConnection("Host=127.0.0.1;Database=om;Username=alerts;Password=alerts"))
        {
            con.Open();
            NpgsqlCommand insert = new NpgsqlCommand("INSERT INTO tsm_alerts_log (\"UserId\", \"GroupId\", \"UserCode\", \"MarketSegmentID\", " +
                "\"Token\", \"AlertNumber\", \"Decimals\", \"Symbol\", \"Series\", \"Param1\", \"Operator\", \"Param2\", \"Val1\", \"Remarks\", \"SetTime\") " +
                "VALUES (1, 1, 'USER1', 1, 4963, 99, 2, 'ICICIBANK', 'EQ', 1, 2, 24, 1300, 'Added now', '2026-12-05')", con);
            insert.ExecuteNonQuery();
            try
            {
                List<string[]> rows = Shown(Body(PostBack(client, page2, "btnRefresh", "Refresh")));
                Assert.Equal(new[] { "Added now", "Kotak low" }, rows.Skip(1).Take(2).Select(r => r[0]));
                Assert.Equal("ICICIBANK EQ", rows[1][3]);
            }
            finally
            {
                new NpgsqlCommand("DELETE FROM tsm_alerts_log WHERE \"AlertNumber\" = 99", con).ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// An image button posts its click point as .x and .y. Thirteen rows are a header and all
    /// twelve of user 1's alerts, with no pager and no form. No hidden cell is in the file, so
    /// nothing is display:none.
    /// </summary>
    [Fact]
    public void Exports_every_row_bordered_without_the_technical_columns()
    {
        HttpClient client = Browser();
        HttpResponseMessage response = PostBack(client, SignIn(client), "FTReportGridUC1$ibtnExport.x", "4", "FTReportGridUC1$ibtnExport.y", "4");
        string body = Body(response);
        Assert.Equal("attachment; filename=AlertsLog.xls", response.Content.Headers.GetValues("Content-Disposition").Single());
        Assert.Contains("border-width:1px", body);
        Assert.DoesNotContain("<form", body);
        Assert.DoesNotContain("display:none", body);
        List<string[]> rows = Shown(body);
        Assert.Equal(13, rows.Count);
        Assert.Equal(13, Regex.Matches(body, "<tr>").Count);
        Assert.Equal("RELIANCE EQ", Row(rows, "Reliance breakout")[3]);
    }

    /// <summary>
    /// Engine 2 makes the page read nesper_alerts_log. The finally block restores engine 1 and
    /// waits until the TSM data is served again.
    /// </summary>
    [Fact]
    public void Reads_the_log_of_the_configured_engine()
    {
        SetAppSetting("ALERT_ENGINE", "2");
        try
        {
            List<string[]> rows = Shown(UntilServed(() => SignIn(Browser()), "Wipro on Nesper"));
            Assert.Equal(new[] { "Nifty put", "Wipro on Nesper" }, rows.Skip(1).Select(r => r[0]));
            Assert.Equal("OPTIDX NIFTY 28DEC2026 PE 24500.00", rows[1][3]);
        }
        finally
        {
            SetAppSetting("ALERT_ENGINE", "1");
            UntilServed(() => SignIn(Browser()), "Kotak low");
        }
    }

    /// <summary>
    /// The iPhone agent counts as a phone and the iPad agent as a tablet; both keep the pager and
    /// export. An email postback from the desktop still returns the page.
    /// </summary>
    [Fact]
    public void Phones_and_tablets_get_no_email_or_print_but_export_and_paging()
    {
        string desktop = SignIn(Browser());
        Assert.Contains("FTReportGridUC1$btnEmail", desktop);
        Assert.Contains("onclick=\"window.print();\"", desktop);
        foreach (string agent in new[] { IPhone, IPad })
        {
            HttpClient client = Browser(agent);
            string page = SignIn(client);
            Assert.DoesNotContain("btnEmail", page);
            Assert.DoesNotContain("window.print", page);
            Assert.Contains("Page$2", page);
            Assert.Contains("AlertsLog.xls", PostBack(client, page, "FTReportGridUC1$ibtnExport.x", "1", "FTReportGridUC1$ibtnExport.y", "1").Content.Headers.ContentDisposition.FileName);
        }
        HttpResponseMessage email = PostBack(Browser(), desktop, "FTReportGridUC1$btnEmail", "Email");
        Assert.Equal(HttpStatusCode.OK, email.StatusCode);
        Assert.Contains("<form", Body(email));
    }

    /// <summary>
    /// With no sign-in the session holds no user, so the bind throws, the grid is empty and the
    /// failure is logged. With the setting off, the entry has no stack frame. UntilServed waits for
    /// the page title after the restart.
    /// </summary>
    [Fact]
    public void Logs_a_failed_bind_with_the_stack_trace_only_when_set()
    {
        string logBefore = ErrorLogText();
        string page = Browser().GetStringAsync(PagePath).Result;
        Assert.Empty(Shown(page));
        string entry = ErrorLogText().Substring(logBefore.Length);
        Assert.Contains("| AlertsLog.aspx | BindAlertsLog | System.NullReferenceException", entry);
        Assert.Contains("at Reports_AlertsLog.BindAlertsLog", entry);

        SetAppSetting("EXCEPTION_STACKTRACE_STATUS", "false");
        try
        {
            logBefore = ErrorLogText();
            UntilServed(() => Browser().GetStringAsync(PagePath).Result, "Alerts Log");
            entry = ErrorLogText().Substring(logBefore.Length);
            Assert.Contains("| AlertsLog.aspx | BindAlertsLog |", entry);
            Assert.DoesNotContain("at Reports_AlertsLog.BindAlertsLog", entry);
        }
        finally
        {
            SetAppSetting("EXCEPTION_STACKTRACE_STATUS", "true");
            UntilServed(() => SignIn(Browser()), "Kotak low");
        }
    }
}
