using System;
using System.Collections;
using System.Collections.Specialized;
using GarlaNia.CollectionsLibrary;

namespace GarlaNia.LicensingEngine
{
	/// <summary>
	/// Store all license data except the file signature and version. The class is serializable
	/// so it can be passed around applications and domains efficiently.
	/// </summary>
	[Serializable]
	public class LicenseData: System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Default state: a Trial license with no expiration, no IP limit, no registration code and
		/// no data.
		/// </summary>
		protected LicenseType fLicenseType=LicenseType.Trial;
		protected DateTime    fExpirationDate=DateTime.MinValue;
		protected short       fIPAddressLimit=0;
		protected string	  fRegistrationCode="";
		protected NameValueCollection fData=new NameValueCollection();

		/// <summary>
		/// Gets or sets the license type.
		/// </summary>
		public LicenseType xLicenseType
		{
			get {return fLicenseType;}
			set {fLicenseType=value;}
		}
		
		/// <summary>
		/// Gets/sets the expiration date. DateTime.MinValue (a constant) or
		/// DateTime.MaxValue (another constant) will represent no expiration.
		/// </summary>
		public DateTime xExpirationDate
		{
			get {return fExpirationDate;}
			set {fExpirationDate=value;}
		}

		/// <summary>
		/// Gets/sets the IP limit. 0 implies no limit.
		/// </summary>
		public short xIPAddressLimit
		{
			get {return fIPAddressLimit;}
			set {fIPAddressLimit=value;}
		}

		/// <summary>
		/// Gets/sets the reg key. The value is trimmed, so a key of only spaces
		/// becomes an empty string, meaning no reg key.
		/// </summary>
		public string xRegistrationCode
		{
			get {return fRegistrationCode;}
			// A null value throws here, because Trim is called on it.
			set {fRegistrationCode=value.Trim();}
		}

		/// <summary>
		/// Gets the name/value pairs to pack the license with.
		/// </summary>
		public NameValueCollection xData
		{
			get {return fData;}
		}

		/// <summary>
		/// Holds the IP Addresses that used the control. This static list
		/// is shared by all instances of LicenseData, regardless of the license file count.
		/// </summary>
		protected static AutoSortArrayList fIPAddresses=
			new AutoSortArrayList(new CaseInsensitiveComparer());

		/// <summary>
		/// The serializable information about a license.
		/// </summary>
		public LicenseData()
		{
		}
		/// <summary>
		/// Construct the data from previously stored information.
		/// </summary>
		/// <param name="pInfo"></param>
		/// <param name="pContext"></param>
		public LicenseData(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext )
		{
			fLicenseType=(LicenseType)pInfo.GetValue("LicType",typeof(LicenseType));
			fExpirationDate=pInfo.GetDateTime("ExpDate");
			fIPAddressLimit=pInfo.GetInt16("IPAddr");
			fRegistrationCode=pInfo.GetString("RegCode");
			// The serialization keys must stay in step with GetObjectData. File bookkeeping fields
			// such as fFileName are not serialized.
			fData=(NameValueCollection)pInfo.GetValue("Data",typeof(NameValueCollection));
		}

		/// <summary>
		/// Stores this instance of the data in a serializable format.
		/// </summary>
		/// <param name="pInfo"></param>
		/// <param name="pContext"></param>
		public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext)
		{
			pInfo.AddValue("LicType",fLicenseType);
			pInfo.AddValue("ExpDate",fExpirationDate);
			pInfo.AddValue("IPAddr",fIPAddressLimit);
			pInfo.AddValue("RegCode",fRegistrationCode);
			pInfo.AddValue("Data",fData);
		}

		/// <summary>
		/// Check if matches a Trial version.
		/// </summary>
		/// <returns>True if matches, false if not.
		/// </returns>
		public bool MatchTrialVersion(NameValueCollection pMatchData)
		{
			bool match=false;
			if (this.xLicenseType==LicenseType.Trial)
			{				
				try
				{
					this.MatchData(pMatchData);
					match=true;
				}
				catch (Exception)
				{					
				}
			}
			return match;
		}
		/// <summary>
		/// Check if matches a Development version.
		/// </summary>
		/// <returns>True if matches, false if not.
		/// </returns>
		public bool MatchDevelopment(NameValueCollection pMatchData)
		{
			bool match=false;
			if (this.xLicenseType==LicenseType.Development)
			{				
				try
				{
					this.MatchData(pMatchData);
					match=true;
				}
				catch (Exception)
				{					
				}
			}
			return match;
		}
		/// <summary>
		/// Check if the registration code matches this license. A Trial license
		/// matches only an empty code.
		/// </summary>
		/// <param name="pRegistrationCode"></param>
		public bool MatchRegCode(string pRegistrationCode)
		{
			bool match=true;

			// Registration codes are compared without regard to case. Non-Trial licenses need a
			// non-empty code that equals their own.
			if (xLicenseType!=LicenseType.Trial)
			{
				if (pRegistrationCode=="")
					match=false;
				else if (string.Compare(fRegistrationCode,pRegistrationCode,true)!=0)
					match=false;
			}
			else if (pRegistrationCode!="")
				// There must be no code for a trial version
				match=false;
			return match;
		}

		/// <summary>
		/// If this LicenseData does not match the pMatchData, throw an exception.
		/// </summary>
		/// <param name="pMatchData"></param>
		public void MatchData(NameValueCollection pMatchData)
		{
			try
			{
				// pMatchData usually holds INFO about the current product, like ProductName and 
				// as many version info as the product offers: Version, Build, Plus and License Name (which 
				// identifies the type of license, Developer, OEM, Customer, etc.).

				foreach (string key in pMatchData.Keys)
				{
					string val=this.xData[key];
					string passedVal=pMatchData[key];
					// Every key the caller supplies must exist in the license. Extra keys in the
					// license are ignored.
					if (val==null || passedVal==null)
						throw new LicenseException("The license file does not contain data requested by the control. Most likely, it is not a license file designed for this control.");
					if (string.Compare(passedVal,val,true)!=0)
						throw new LicenseException("The license did not match the value from "+key+" that was supplied by the control.");
				}
			}
			catch (LicenseException e)
			{
				// The LicenseException is rethrown so that its specific message is not replaced by
				// the general one below.
				throw e;
			}
			catch (Exception)
			{
				throw new LicenseException("The license file does not contain data requested by the control. Most likely, it is not a license file designed for this control.");
			}
		}

		/// <summary>
		/// Check to see if the IP Address can be accepted. Must be called after Match Data
		/// or at the same time.
		/// </summary>
		/// <param name="pIPAddress">
		/// Given IPAddress
		/// </param>
		public void CheckIPAddress(string pIPAddress)
		{
			if (this.xIPAddressLimit>0)
			{
				// An address is compared without regard to case. An address already recorded never
				// counts against the limit again.
				if (!fIPAddresses.Contains(pIPAddress))
				{
					if(fIPAddresses.Count<this.xIPAddressLimit)
					{
						// Register new IP Address
						fIPAddresses.Add(pIPAddress);
					}
					else
						// Filled up the number of addresses
						throw new LicenseException("This control has a restricted license which limits you to "+this.xIPAddressLimit.ToString()+
							" unique IP Addresses accessing it. That limit has been reached and this browser will not create this control.");
				}
			}
		}
		/// <summary>
		/// Check to see if the license expired.
		/// </summary>
		public void CheckExpireDate()
		{
			// Only DateTime.MinValue means no expiration in this check. A license stops working on
			// its expiration day itself, not the day after.
			if (fExpirationDate!=DateTime.MinValue 
				&& fExpirationDate.Date<=DateTime.Today)
			{
				// LicenseExpiredException is a subtype of LicenseException, so handlers can treat
				// expiry apart from other failures.
				throw new LicenseExpiredException("The license in " + this.fFileName +
					" expired on "+fExpirationDate.ToShortDateString()+
					". Please contact the control developer for ordering instructions.");
			}
		}


		/// <summary>
		/// This file name. Used in messages and to find the license again when the folder is rescanned.
		/// </summary>
		public string		fFileName="";

		// Used with fFileName to see if it was updated.
		public DateTime		fFileDateTime;

		// Set when the license was read from its file.
		public bool			fExistsB=true;
	}
}
