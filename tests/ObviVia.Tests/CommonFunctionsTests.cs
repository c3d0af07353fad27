/*
 * Checks the static helpers of CommonFunctions and RegisterScripts. They convert text to values in
 * a given culture, find controls across naming containers, build URLs from the script folder,
 * encode command keys per browser, and put attributes, variables and script blocks on the page.
 * Helpers that need a live request and page run inside TestPage.Run, mostly in a Load handler. The
 * plain conversions are called directly.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.UI;
using GarlaNia.ObviVia;
using GarlaNia.RegisterScriptsClasses;
using Xunit;

public class CommonFunctionsTests
{
  [Fact] // CF-01
  public void ValuesAreConverted()
  {
    Assert.Equal(new DateTime(2021, 3, 7), CommonFunctions.NormalizeDate("3/7/2021", Cultures.US));
    // "27:45" is 27 hours, which comes back as one day, 3 hours and 45 minutes. "1.5" is decimal
    // hours, 1 hour 30 minutes. Blank text gives TimeSpan.MinValue instead of an error, while a
    // negative duration throws.
    Assert.Equal(new TimeSpan(1, 3, 45, 0), CommonFunctions.ConvertStringToDuration("27:45", Cultures.US));
    Assert.Equal(new TimeSpan(1, 30, 0), CommonFunctions.ConvertStringToDuration("1.5", Cultures.US));
    Assert.Equal(TimeSpan.MinValue, CommonFunctions.ConvertStringToDuration(" ", Cultures.US));
    Assert.Throws<ArgumentException>(() => CommonFunctions.ConvertStringToDuration("-1:00", Cultures.US));
    // A named colour comes back as its web name, so LightGray becomes "LightGrey". An unnamed
    // colour comes back as #RRGGBB, and Color.Empty as "".
    Assert.Equal(new[] { "LightGrey", "Blue", "#0A0B0C", "" }, new[] { CommonFunctions.GetWebColor(Color.LightGray),
      CommonFunctions.GetWebColor(Color.Blue), CommonFunctions.GetWebColor(Color.FromArgb(10, 11, 12)), CommonFunctions.GetWebColor(Color.Empty) });
    // The en-US long pattern "dddd, MMMM d, yyyy" comes back with its weekday part as "ww".
    Assert.Equal("ww, MMMM d, yyyy", CommonFunctions.PrepLongDatePattern(Cultures.US));
  }

  [Fact] // CF-02: lookups walk up through the naming containers
  public void ControlsAreFoundAcrossNamingContainers()
  {
    Control inner = null;
    TestPage.Run(p => {
      p.Form1.Controls.Add(new DateTextBox { ID = "D1" });
      var user = new UserControl { ID = "U" };
      p.Form1.Controls.Add(user);
      user.Controls.Add(inner = new DateTextBox { ID = "D2" });
      user.Controls.Add(new DateTextBox { ID = "D3" });
    });
    // inner sits inside the user control U. D1 lies outside it and keeps its bare id. D3 shares
    // U's naming container, so it comes back as the client id "U_D3". An id found nowhere gives
    // "".
    Assert.Equal("D1", CommonFunctions.FindID(inner, "D1"));
    Assert.Equal("U_D3", CommonFunctions.FindID(inner, "D3"));
    Assert.Equal("", CommonFunctions.FindID(inner, "Nowhere"));
  }

  [Fact] // CF-03: script and image urls
  public void UrlsFollowTheScriptFolderAndAreLowerCased()
  {
    string script = null, image = null, home = null;
    // These helpers read the current request, so they run in Load, once the page has one.
    TestPage.Run(p => p.Load += (s, e) => {
      script = CommonFunctions.GetScriptFileRegString("DateTextBox.js");
      image = CommonFunctions.ConvertUrlWithSiteRoot("/aspnet_client/ObviVia/Appearance/HelpCmd.gif");
      home = CommonFunctions.ApplyAppPath("~/Licenses");
    });
    // The folder part of the script path is lower-cased, but the file name keeps its case. The
    // image URL is lower-cased whole, and "~/" resolves to the application root.
    Assert.Equal("<script language='JavaScript' src='/aspnet_client/obvivia/DateTextBox.js' ></script>\n", script);
    Assert.Equal("/aspnet_client/obvivia/appearance/helpcmd.gif", image);
    Assert.Equal("/Licenses", home);
  }

  [Fact] // CF-04, DTB-07: key lists as the browser can catch them
  public void CommandKeysAreEncodedForTheBrowser()
  {
    // AddCommandKeys appends to the builder it is given, so each call starts from a new one and
    // returns only its own text.
    string Keys(string keys, short id, TrueBrowser browser) { var sb = new StringBuilder(); CommonFunctions.AddCommandKeys(sb, keys, id, browser); return sb.ToString(); }
    var ie = new TrueBrowser(new HttpContext(new FakeWorkerRequest("/", "", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)")).Request);
    var chromium = new TrueBrowser(new HttpContext(new FakeWorkerRequest("/", "", TestPage.Chromium)).Request);
    // Each key becomes "{code|id}". IE gets DOWN as the key code "#40", while Chromium drops it
    // and keeps only the printable keys. CTRL appends "C" and SHIFT appends "S" to the key, and F5
    // is written as "#116".
    Assert.Equal("{#40|1}{,|1}{-|1}{<|1}", Keys("DOWN , - <", 1, ie));
    Assert.Equal("{,|1}{-|1}{<|1}", Keys("DOWN , - <", 1, chromium));
    Assert.Equal("{NC|10}{ |33}{#116C|5}", Keys("CTRL+N", 10, ie) + Keys("SPACE", 33, ie) + Keys("CTRL+F5", 5, ie));
    Assert.Equal("{#116S|5}{NCS|10}", Keys("SHIFT+F5", 5, ie) + Keys("CTRL+SHIFT+N", 10, ie));
  }

  [Fact] // CF-05: attributes (Safari drops underscores), variables, and the blocks in their order
  public void ControlDataReachesTheClient()
  {
    DateTextBox box = null;
    var list = new ArrayList();
    // Only the rendered HTML, the middle part of the result, is used here.
    var (_, html, _) = TestPage.Run(p => {
      p.Controls.Add(new LiteralControl("<!-- page -->"));
      p.Form1.Controls.Add(box = new DateTextBox { ID = "D1", Visible = false });
      p.Load += (s, e) => {
        // With no list, the attribute goes on the control with its underscore removed,
        // "TodayYear". With a list, a JavaScript variable named from the client id is added
        // instead, with its quote escaped.
        CommonFunctions.AddCustomAttribute(box, null, "Today_Year", "2026");
        CommonFunctions.AddCustomAttribute(box, list, "Inv_Msg", "It's wrong");
        CommonFunctions.SetupMonthArrays(p, Cultures.US);
        // A second block under the key "First" is dropped, so "gAgain" never reaches the page.
        // This block, registered with order 1, is written ahead of the month arrays that
        // SetupMonthArrays registered earlier.
        RegisterScripts.RegisterClientScriptBlock(p, "First", "var gFirst = 1;", true, 1);
        RegisterScripts.RegisterClientScriptBlock(p, "First", "var gAgain = 1;", true, 1);
        Assert.True(RegisterScripts.IsClientScriptBlockRegistered(p, "PDP_Months"));
      };
    });
    Assert.Equal("2026", box.Attributes["TodayYear"]);
    Assert.Equal("var D1_Inv_Msg='It\\'s wrong';", list[0]);
    Assert.True(html.IndexOf("var gFirst = 1;") < html.IndexOf("var PDP_Months = new Array('January'"), html);
    Assert.DoesNotContain("gAgain", html);
  }
}
