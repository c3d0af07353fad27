/*
 * Tests TrueBrowser, which turns a request's user agent, or capability flags set by hand, into the
 * feature flags the controls use. Detect builds a request with a given agent, and Features gathers
 * six flags in a fixed order. The second test shows that changing one capability recomputes the
 * features that depend on it.
 */
using System.Linq;
using System.Web;
using GarlaNia.ObviVia;
using Xunit;

public class TrueBrowserTests
{
  static TrueBrowser Detect(string userAgent)
  {
    FakeHosting.Ensure();
    return new TrueBrowser(new HttpContext(new FakeWorkerRequest("/Default.aspx", "", userAgent)).Request);
  }

  // JavaScript 1.2, popups, calendar, context menu, validators, ClientID in scripts
  static bool[] Features(TrueBrowser b) => new[] { b.xSupportsJavaScript1_2B, b.xSupportsPopupsB, b.xSupportsCalendarB,
    b.xSupportsContextMenuB, b.xSupportsValidatorsB, b.fUseClientIDB };

  [Fact] // TB-01: today's Chromium and Firefox, a text browser and IE 6
  public void AgentsGetTheirFeatures()
  {
    var chromium = Detect(TestPage.Chromium);
    Assert.Equal(new[] { true, true, true, true, false, true }, Features(chromium));
    // The TestPage.Chromium agent is also flagged through xSafariB.
    Assert.True(chromium.xSafariB);
    Assert.Equal(new[] { true, true, true, true, false, false }, Features(Detect("Mozilla/5.0 (X11; Linux x86_64; rv:128.0) Gecko/20100101 Firefox/128.0")));
    // Only the first five flags are compared for the text-only agent.
    Assert.Equal(new[] { false, false, false, false, false }, Features(Detect("Lynx/2.8.9rel.1 libwww-FM/2.14 SSL-MM/1.4.1")).Take(5));
    // Of the four agents, only this old one gets validator support.
    Assert.Equal(new[] { true, true, true, true, true, true }, Features(Detect("Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)")));
  }

  [Fact] // TB-02: each capability recomputes the product features
  public void CapabilitiesDecideTheProductFeatures()
  {
    var browser = new TrueBrowser();
    Assert.False(browser.xSupportsJavaScript1_2B);
    Assert.True(browser.xSupportsPopupCalendarB);
    // Setting a capability triggers a recompute of the product features.
    browser.xSupportsFocusOnTableB = true;
    Assert.True(browser.xSupportsPopupCalendarB, "the default scripts reliably, so its features survive a recompute");
    browser.xReliableScriptingB = false;
    // Turning off reliable scripting drops popups.
    Assert.False(browser.xSupportsPopupsB);
    browser.xReliableScriptingB = true;
    // Without innerHTML support, neither the calendar nor the popup calendar is offered, though
    // popups remain.
    browser.xSupportsInnerHTMLB = false;
    Assert.False(browser.xSupportsCalendarB);
    Assert.False(browser.xSupportsPopupCalendarB);
    Assert.True(browser.xSupportsPopupsB);
  }
}
