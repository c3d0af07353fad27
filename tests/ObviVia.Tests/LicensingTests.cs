using System;
using System.Collections.Specialized;
using System.IO;
using GarlaNia.LicensingEngine;
using GarlaNia.ObviVia;
using Xunit;

public class LicensingTests
{
  [Fact] // LIC-01: the check is in force; no licence is made for ControlLicensing
  public void UnlicensedDateTextBoxStopsThePageAtPreRender()
  {
    bool loaded = false;
    var (_, _, error) = TestPage.Run(p => {
      p.Form1.Controls.Add(new DateTextBox { ID = "D1" });
      p.Load += (s, e) => loaded = true;
    });
    Assert.True(loaded);
    Assert.Equal("LicenseException", error.GetType().Name);
    Assert.Contains("licenses", error.Message, StringComparison.OrdinalIgnoreCase);
  }

  // The engine is a library whose caller supplies the key: a test-only manager with a test key.
  class TestLicenseMgr : LicenseMgr
  {
    protected override void GetKeyAndIV(out byte[] pKey, out byte[] pIV)
    {
      pKey = new byte[16]; pIV = new byte[16];
      for (int i = 0; i < 16; i++) { pKey[i] = (byte)(i * 7 + 3); pIV[i] = (byte)(i * 5 + 1); }
    }
  }

  static string NewFolder()
  {
    // ValidateLicense lower-cases the path; test.sh sets MONO_IOMAP=all for its trailing backslash.
    var dir = Path.Combine(Path.GetTempPath(), "obvivia-lic-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(dir);
    return dir;
  }

  static NameValueCollection Product()
  {
    return new NameValueCollection { { "ProductName", "ObviVia" } };
  }

  static void Write(LicenseMgr mgr, string dir, string file, LicenseType type, string code, DateTime expires = default(DateTime))
  {
    var data = mgr.CreateLicenseData();
    data.xLicenseType = type;
    data.xRegistrationCode = code;
    data.xExpirationDate = expires == default(DateTime) ? DateTime.MinValue : expires;
    data.xData["ProductName"] = "ObviVia";
    mgr.CreateLicenseFile(data, Path.Combine(dir, file));
  }

  [Fact] // LIC-05 (slip 3.1 item 10): codes that differ only in case are duplicates
  public void DuplicateCodesDifferingInCaseAreRefused()
  {
    var mgr = new TestLicenseMgr();
    var dir = NewFolder();
    Write(mgr, dir, "A.LIC", LicenseType.Site, "ABC123");
    Write(mgr, dir, "B.LIC", LicenseType.Site, "abc123");
    var e = Assert.ThrowsAny<Exception>(() => mgr.ValidateLicense("ABC123", Product(), dir, "127.0.0.1"));
    Assert.Contains("More than one license file contains the same registration code", e.Message);
  }
}
