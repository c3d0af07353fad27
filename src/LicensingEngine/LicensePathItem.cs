using System;
using System.Collections;

namespace GarlaNia.LicensingEngine
{
	/// <summary>
	/// Strategy information about a Licenses folder, including a collection of LicenseData
	/// objects as they exist for a folder.
	/// </summary>
	public class LicensePathItem
	{
		///<summary>
		/// Last time this class was refreshed with its licenses loaded
		/// from disk.
		/// </summary>
		public DateTime     fLastUpdated=DateTime.Now;

		/// <summary>
		///	Holds all the LicenseData objects for this folder.
		/// </summary>
		public ArrayList    fLicenses=new ArrayList();
		/// <summary>
		/// ValidateLicense compares this counter before and after taking the lock to tell whether
		/// another thread has already refreshed the folder.
		/// </summary>
		public int			fUpdateCount=0;	// Used to see if updated between locks.
		
		// Stores if the validation last failed. Then the folder is rescanned sooner.
		public bool		fLastWasErrorB=false;  
		public LicensePathItem()
		{
		}
	}
}
