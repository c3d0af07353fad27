using System.IO;
using System.Web.UI;

// The design-time route: RenderAtDesignTime (as the designers call it), then RenderControl.
public static class Rendering
{
  public static string AtDesignTime(Control control, System.Action designTime, string userAgent = TestPage.Chromium)
  {
    string html = null;
    var run = TestPage.Run(p => {
      p.EnableEventValidation = false;
      p.Form1.Controls.Add(control);
      p.Load += (s, e) => {
        designTime();
        var sw = new StringWriter();
        // Text boxes render only inside their form.
        (control is System.Web.UI.WebControls.TextBox ? p.Form1 : control).RenderControl(new HtmlTextWriter(sw));
        html = sw.ToString();
      };
    }, null, userAgent);
    if (html == null) throw new System.Exception("design-time rendering failed", run.error);
    return html;
  }
}
