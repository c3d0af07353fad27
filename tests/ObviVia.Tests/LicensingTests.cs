/*
 * Tests the licensing engine on real folders. A manager with a fixed test key writes .LIC files,
 * and ValidateLicense scans a folder and matches the given codes, the product data, the expiry and
 * the client IP. Every folder is new, so one test's files never meet another's. Refusal wraps the
 * write-then-validate steps for the cases that must throw, and reports the exception's type name
 * and message. The first test shows that, with no licence present, a page holding a DateTextBox
 * still loads and then fails.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using GarlaNia.LicensingEngine;
using GarlaNia.ObviVia;
using Xunit;

public class LicensingTests
{
  [Fact] // LIC-04: the check is in force; no licence is made for ControlLicensing
  public void UnlicensedDateTextBoxStopsThePageAtPreRender()
  {
    bool loaded = false;
    // Load runs, so the licence check comes later in the page cycle. TestPage.Run returns the
    // exception as the third part of its result instead of letting it escape.
    var (_, _, error) = TestPage.Run(p => {
      p.Form1.Controls.Add(new DateTextBox { ID = "D1" });
      p.Load += (s, e) => loaded = true;
    });
    Assert.True(loaded);
    // The exception is matched by type name only.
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
    // This is the product data the validating side passes. Write stores a ProductName in each file
    // so the two can be compared.
    return new NameValueCollection { { "ProductName", "ObviVia" } };
  }

  static LicenseData Write(LicenseMgr mgr, string dir, string file, LicenseType type, string code, DateTime expires = default(DateTime),
    short ipLimit = 0, string product = "ObviVia")
  {
    var data = mgr.CreateLicenseData();
    data.xLicenseType = type;
    data.xRegistrationCode = code;
    // default(DateTime) means no expiry was given and is stored as DateTime.MinValue. Such a Site
    // licence validates with no expiry error in these tests.
    data.xExpirationDate = expires == default(DateTime) ? DateTime.MinValue : expires;
    data.xIPAddressLimit = ipLimit;
    data.xData["ProductName"] = product;
    // The engine scans a folder for *.LIC, and Linux file names keep their case.
    mgr.CreateLicenseFile(data, Path.Combine(dir, file));
    return data;
  }

  // Validates codes against a folder holding one licence file.
  static string Refusal(LicenseType type, string code, string given, DateTime expires = default(DateTime), short ipLimit = 0, string product = "ObviVia")
  {
    var mgr = new TestLicenseMgr();
    var dir = NewFolder();
    Write(mgr, dir, "ONE.LIC", type, code, expires, ipLimit, product);
    // The last argument is the caller's IP address, which counts toward a licence's IP limit.
    var e = Assert.ThrowsAny<Exception>(() => mgr.ValidateLicense(given, Product(), dir, "127.0.0.9"));
    return e.GetType().Name + ": " + e.Message;
  }

  [Fact] // LIC-01: the maker's file names, and a file that the engine reads back
  public void IssuedLicenceFileValidates()
  {
    var mgr = new TestLicenseMgr();
    var data = mgr.CreateLicenseData();
    data.xLicenseType = LicenseType.Trial;
    data.xExpirationDate = new DateTime(2030, 1, 31);
    // A trial file is named after its type and expiry date in yyyy-MM-dd form, and a site file
    // after its type and the given suffix.
    Assert.Equal("Trial expires 2030-01-31.lic", mgr.GetNewFileName(data, ""));
    data.xLicenseType = LicenseType.Site;
    Assert.Equal("Site7.lic", mgr.GetNewFileName(data, "7"));
    var dir = NewFolder();
    Write(mgr, dir, "SITE7.LIC", LicenseType.Site, "ABC-123");
    // Given codes are split at ";", trimmed and matched without regard to case. "other" finds
    // nothing and "abc-123" finds the site licence, reported under the file name it was written
    // with.
    var found = mgr.ValidateLicense("other ; abc-123", Product(), dir, "127.0.0.1");
    Assert.Equal(new object[] { LicenseType.Site, "ABC-123", "SITE7.LIC" }, new object[] { found.xLicenseType, found.xRegistrationCode, found.fFileName });
  }

  [Fact] // LIC-02: a trial for no code, a development licence as the fallback, and the refusals
  public void LicenceFolderIsValidatedForTheCodes()
  {
    var mgr = new TestLicenseMgr();
    var dir = NewFolder();
    Write(mgr, dir, "TRIAL.LIC", LicenseType.Trial, "", DateTime.Today.AddDays(30));
    Write(mgr, dir, "DEV.LIC", LicenseType.Development, "");
    // With no code, the trial in the folder is chosen. A code that matches nothing falls back to
    // the development licence.
    Assert.Equal(LicenseType.Trial, mgr.ValidateLicense("", Product(), dir, "127.0.0.1").xLicenseType);
    Assert.Equal(LicenseType.Development, mgr.ValidateLicense("NO-SUCH-CODE", Product(), dir, "127.0.0.1").xLicenseType);

    // A licence that expires today already counts as expired.
    Assert.StartsWith("LicenseExpiredException: The license in ONE.LIC expired on", Refusal(LicenseType.Site, "S1", "S1", DateTime.Today));
    Assert.Contains("did not match the value from ProductName", Refusal(LicenseType.Site, "S1", "S1", product: "Other"));
    // A SingleServer licence expects the code to be followed by '|' and the computer name, so a
    // bare code is refused.
    Assert.Contains("followed by '|' and the computer name", Refusal(LicenseType.SingleServer, "S1", "S1"));
    Assert.Contains("Could not locate a license file", Refusal(LicenseType.Site, "S1", "S2"));
    // The same code given twice, differing only in case, is refused as a duplicate.
    Assert.Contains("contains duplicate codes", Refusal(LicenseType.Site, "S1", "s1;S1"));
    Assert.Contains("cannot be found", Assert.ThrowsAny<Exception>(() => mgr.ValidateLicense("", Product(), dir + "-missing", "127.0.0.1")).Message);

    var limited = NewFolder();
    Write(mgr, limited, "IP.LIC", LicenseType.Site, "IP1", ipLimit: 1);
    mgr.ValidateLicense("IP1", Product(), limited, "127.0.0.7");
    // Repeating the same IP does not use up the limit of 1, but a second distinct address from the
    // same manager is refused.
    mgr.ValidateLicense("IP1", Product(), limited, "127.0.0.7");
    Assert.Contains("limits you to 1 unique IP Addresses", Assert.ThrowsAny<Exception>(() => mgr.ValidateLicense("IP1", Product(), limited, "127.0.0.8")).Message);

    var corrupt = NewFolder();
    File.WriteAllBytes(Path.Combine(corrupt, "BAD.LIC"), new byte[] { 0xCC, 0xB2, 0x25, 0xF1, 1, 0, 9, 9, 9 });
    // A .LIC file that cannot be read as licence data stops validation with a corruption error
    // instead of being skipped.
    Assert.Contains("appears to be corrupted", Assert.ThrowsAny<Exception>(() => mgr.ValidateLicense("", Product(), corrupt, "127.0.0.1")).Message);
  }

  [Fact] // LIC-03: matching codes and data, and the serialised form
  public void LicenceDataMatchesAndSerialises()
  {
    var data = new LicenseData { xLicenseType = LicenseType.Site, xRegistrationCode = " Code-1 " };
    data.xData["ProductName"] = "ObviVia";
    // The stored code matches after trimming and ignoring case, and an empty code does not match.
    // A site licence is not a trial, and a trial without the product's data does not match the
    // trial check either.
    Assert.True(data.MatchRegCode("code-1"));
    Assert.False(data.MatchRegCode(""));
    Assert.False(data.MatchTrialVersion(Product()));
    var trial = new LicenseData { xLicenseType = LicenseType.Trial };
    Assert.False(trial.MatchRegCode("code-1"));
    Assert.False(trial.MatchTrialVersion(Product()), "a trial without the product's data");
    var stream = new MemoryStream();
    var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
    formatter.Serialize(stream, data);
    stream.Position = 0;
    var copy = (LicenseData)formatter.Deserialize(stream);
    // The binary round trip keeps the type and the product data. The code comes back as "Code-1",
    // without its surrounding spaces.
    Assert.Equal(new object[] { LicenseType.Site, "Code-1", "ObviVia" }, new object[] { copy.xLicenseType, copy.xRegistrationCode, copy.xData["ProductName"] });
  }

  [Fact] // LIC-02 (slip 3.1 item 10): codes that differ only in case are duplicates
  public void DuplicateCodesDifferingInCaseAreRefused()
  {
    var mgr = new TestLicenseMgr();
    var dir = NewFolder();
    Write(mgr, dir, "A.LIC", LicenseType.Site, "ABC123");
    Write(mgr, dir, "B.LIC", LicenseType.Site, "abc123");
    // Two files whose codes differ only in case hold the same code, so validation refuses instead
    // of picking one.
    var e = Assert.ThrowsAny<Exception>(() => mgr.ValidateLicense("ABC123", Product(), dir, "127.0.0.1"));
    Assert.Contains("More than one license file contains the same registration code", e.Message);
  }
}
