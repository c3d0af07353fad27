using System;
using System.Collections.Specialized;
using System.Web.UI;
using GarlaNia.LicensingEngine;

namespace GarlaNia.ObviVia
{
	/// <summary>
	/// Checks the license of a control against the license files in the site's ~/Licenses folder.
	/// A failure throws a LicenseException, which stops the page with its message.
	/// </summary>
	public static class ControlLicensing
	{
		private static LicenseMgr fLicenseMgr = new ObviViaLicenseMgr();

		public static void CheckLicense(string pLicensing, Control pControl)
		{
			NameValueCollection vProductData = new NameValueCollection();
			vProductData["ProductName"] = "ObviVia";
			fLicenseMgr.ValidateLicense(pLicensing == null ? "" : pLicensing, vProductData,
				pControl.Page.MapPath("~/Licenses"), pControl.Page.Request.UserHostAddress);
		}

		/// <summary>
		/// The key and IV belong to the maker's license generator and are not part of this source.
		/// </summary>
		private class ObviViaLicenseMgr : LicenseMgr
		{
			protected override void GetKeyAndIV(out byte[] pKey, out byte[] pIV)
			{
				throw new LicenseException("This build of ObviVia holds no license key, so it cannot read the license files.");
			}
		}
	}
}
