using System;

namespace GarlaNia.LicensingEngine
{
	/// <summary>
	///	Base class for a variety of possible reasons for certain failures when 
	/// validating the license. Some cases, like a license expiring, are completely
	/// normal and require another handler.
	/// </summary>
	internal class LicenseException : System.Exception
	{
		// Tells the handler whether to clean up on error.
		public bool fCleanupB=true;  

		/// <summary>
		/// This overload always asks for cleanup. The overload below lets the caller decline it.
		/// </summary>
		public LicenseException(string pMessage): base(pMessage)
		{
			fCleanupB=true;
		}
		public LicenseException(string pMessage,bool pCleanupB): base(pMessage)
		{
			fCleanupB=pCleanupB;
		}
	}

	/// <summary>
	/// Thrown by CheckExpireDate so that expiry can be handled separately from other license
	/// failures.
	/// </summary>
	internal class LicenseExpiredException : LicenseException
	{
		public LicenseExpiredException(string pMessage): base(pMessage)
		{
		}
		public LicenseExpiredException(string pMessage,bool pCleanupB): base(pMessage,pCleanupB)
		{
		}
	}
}
