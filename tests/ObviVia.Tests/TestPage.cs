using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

// A page whose controls a test builds in a form; Run takes it through the real life cycle.
public class TestPage : Page
{
  public const string Chromium = "Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/156.0.0.0 Safari/537.36";
  public HtmlForm Form1;
  readonly Action<TestPage> build;
  public TestPage(Action<TestPage> build) { this.build = build; ID = "P"; }

  protected override void FrameworkInitialize()
  {
    base.FrameworkInitialize();
    Form1 = new HtmlForm { ID = "form1" };
    Controls.Add(Form1);
    build(this);
  }

  // The page's controls stop at the licence check in PreRender: error holds that refusal (or any other failure).
  public static (TestPage page, string html, Exception error) Run(Action<TestPage> build, string postData = null, string userAgent = Chromium)
  {
    FakeHosting.Ensure();
    var worker = new FakeWorkerRequest("/Default.aspx", "", userAgent, postData);
    var context = new HttpContext(worker);
    HttpContext.Current = context;
    var page = new TestPage(build);
    Exception error = null;
    try { page.ProcessRequest(context); context.Response.Flush(); }
    catch (HttpUnhandledException e) { error = e.InnerException; }
    return (page, worker.ResponseText, error);
  }
}
