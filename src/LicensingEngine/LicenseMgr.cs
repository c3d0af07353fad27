using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using GarlaNia.CollectionsLibrary;

namespace GarlaNia.LicensingEngine
{
	/// <summary>
	/// This class handles the validation of license files for a specified control.
	/// One instance of this class serves many controls.
	/// </summary>
	public abstract class LicenseMgr
	{
		/// <summary>
		/// Cache of scanned license folders, keyed by the lower-cased folder path ending in "\".
		/// Every read and write of this table happens under a lock on the table itself.
		/// </summary>
		protected Hashtable fLicenseFolders=new Hashtable();
		/// <summary>
		/// Counts every folder scan this manager has done, across all folders.
		/// </summary>
		protected int       fUpdateFoldersCounter=0;
		protected LicenseMgr ()
		{
		}
		//--- The expected signature at the start of the license file ---- 

		/// <summary>
		/// Get the expected value of the signature.
		/// </summary>
		public virtual uint xSignature
		{
			get {return fSignature;}
		}

		/// <summary>
		/// The first four bytes of every license file must equal this value. GetLicenseFile rejects
		/// any file whose signature differs.
		/// </summary>
		protected uint fSignature=0xF125B2CC;

		//--- The expected version at the start of the license file ---- 

		/// <summary>
		///	Gets the expected version. A license file with a larger version will not be honored.
		/// </summary>
		public virtual short xVersion
		{
			get {return fVersion;}
		}

		/// <summary>
		/// Files with a version above this are rejected. Files with an equal or lower version are
		/// read with the current layout.
		/// </summary>
		protected short fVersion=1;

		/// <summary>
		/// This optimization has the LicenseMgr support single server licenses
		/// and convert them into one site license if the number of single server licenses
		/// matches the number specified here.
		/// A value of 0 (the default) turns off this functionality.
		/// </summary>
		public virtual short xConvertSingleToSiteAt
		{
			get {return fConvertSingleToSiteAt;}
			set {fConvertSingleToSiteAt=value;}
		}

		/// <summary>
		/// The value is compared against counts of licenses, so a negative value disables the
		/// conversion just like 0.
		/// </summary>
		protected short fConvertSingleToSiteAt=0;

		/// <summary>
		/// This requires that every license in a folder has a unique registration code/serial number
		/// (but ignores the empty values).
		/// If they do not, an exception is generated.
		/// Set this to false to turn off this check.
		/// </summary> 
		public bool xRequireUniqueCodesB
		{
			get {return fRequireUniqueCodesB;}
			set {fRequireUniqueCodesB=value;}
		}

		protected bool fRequireUniqueCodesB=true;

		//-------- API call ---------------
		/// <summary>
		/// This creates a LicenseData or a class that inherits from LicenseData.
		/// It is used by most of the library and can be overrided by your 
		/// implementation of LicenseMgr if you create your own class that
		/// inherits from class LicenseData.
		/// </summary>
		/// <returns>
		/// LicenseData (or class that inherits it)
		/// </returns>
		public virtual LicenseData CreateLicenseData()
		{
			return new LicenseData();
		}

		//-------- API call ---------------
		/// <summary>
		///  This creates a possible file name based on the provided license data
		///  and a custom identifier (from the property Uniqueness on generator pages).
		/// </summary>
		/// <remarks>
		/// Override this to implement your own naming scheme.
		/// </remarks>
		/// <param name="pLicenseData">
		/// LicenseData (can be a class that inherits from it).
		/// </param>
		/// <param name="pUniqueness">
		/// An identifier for your application created by the tool. Can be blank.
		/// </param>
		/// <returns>
		/// A file name to set on the Download link.
		/// </returns>
		public virtual string GetNewFileName(LicenseData pLicenseData,string pUniqueness)
		{
			string retVal="";
			// A LicenseType value not listed here leaves the name empty.
			switch(pLicenseData.xLicenseType)
			{
				case LicenseType.Trial:
					// The date is embedded so that trials with different end dates get different
					// names, for example "Trial expires 2030-01-31.lic".
					retVal="Trial expires "+pLicenseData.xExpirationDate.ToString("yyyy-MM-dd")+".lic";
					break;
				case LicenseType.Development:
					retVal="Development.lic";
					break;
				case LicenseType.SingleServer:
					retVal="SingleServer"+pUniqueness+".lic";
					break;
				case LicenseType.Site:
					retVal="Site"+pUniqueness+".lic";
					break;
				case LicenseType.Redistribution:
					retVal="R"+pUniqueness+".lic";
					break;
			}			
			
			return retVal;
		}

		//-------- API call ---------------
		/// <summary>
		///  Creates the License file with the given license data.
		/// </summary>
		/// <param name="pLicenseData">
		/// LicenseData (can be a class that inherits from it).
		/// </param>
		/// <param name="pFilePath">
		/// The File Path of the license file
		/// </param>
		public virtual void CreateLicenseFile(LicenseData pLicenseData,string pFilePath)
		{
			// The file is deleted first so that no bytes from a longer old file remain after the
			// new, shorter content.
			if (File.Exists(pFilePath))
				File.Delete(pFilePath);

			FileStream outStream=new FileStream(pFilePath,FileMode.OpenOrCreate);
			BinaryWriter writer=new BinaryWriter(outStream);
			try
			{
				RijndaelManaged algorithm=new RijndaelManaged();
				
				byte[] key;
				byte[] iv;
				
				GetEncryptInfo(out key, out iv);
				
				algorithm.Key=key;
				algorithm.IV=iv;
				
				// The signature and version are written through the plain writer, so they stay
				// unencrypted and can be checked before decryption. Only the body goes through
				// this stream.
				CryptoStream cryptStream=new CryptoStream(outStream,
					algorithm.CreateEncryptor(),
					CryptoStreamMode.Write);
				// Write out the signature and version.
				writer.Write(fSignature);
				// Write order matters here: GetLicenseFile reads a UInt32 and then an Int16 before
				// it starts decrypting.
				writer.Write(fVersion);
				
				// Write out the data.
				WriteLicenseData(pLicenseData,cryptStream);
				// This writes the final padded block. Without it the file would be truncated and
				// ReadLicenseData would fail, which reports the file as corrupted.
				cryptStream.FlushFinalBlock();
			}
			finally
			{
				// Closing the writer also closes outStream. The second Close is then a no-op.
				writer.Close();
				outStream.Close();
			}
		}
		//protected-override
		/// <summary>
		///	Write in the body of the license file. By adding new values and changing the file's signature
		///	and version, a new LicenseMgr can update these license files.
		/// </summary>
		/// <remarks>
		/// This can be overrided so you can create and read your own properties in the license file,
		/// but you must do so in a special way.
		///
		/// Create a new class that inherits from LicenseData and includes your properties.
		///
		/// Now, in your class that inherits from LicenseMgr, override CreateLicenseData()
		/// and have this method return your LicenseData-inherited class. Next,
		/// you must override WriteLicenseData and ReadLicenseData to write and read
		/// your data. 
		/// </remarks>
		/// <param name="pLicenseData"></param>
		/// <param name="pCryptoStream"></param>
		protected virtual void WriteLicenseData(LicenseData pLicenseData,CryptoStream pCryptoStream)
		{
			// This can be overriden to write more data in the license.
			BinaryWriter writer=new BinaryWriter(pCryptoStream);
			
			// The field order and types here must exactly mirror ReadLicenseData: byte, string,
			// Int64 ticks, Int16, Int32 count, then key/value string pairs.
			writer.Write((byte)(int)pLicenseData.xLicenseType);
			writer.Write(pLicenseData.xRegistrationCode);
			writer.Write(pLicenseData.xExpirationDate.Ticks);
			writer.Write(pLicenseData.xIPAddressLimit);
			
			// Only the first value of each key is written, because the indexer by key returns the
			// joined values of that key.
			int count=pLicenseData.xData.Count;
			// The pair count is stored up front so the reader knows when to stop, since the stream
			// has no end marker before padding.
			writer.Write(count);  // Write the count here to quickly read in the license file later.
			int i;
			string key;
			string val;
			for (i=0;i<count;i++)
			{
				key=pLicenseData.xData.Keys[i];
				val=pLicenseData.xData[key];
				writer.Write(key);
				writer.Write(val);
			}
		}
		//-------- API call ---------------
		/// <summary>
		/// This method does the work to find a file that matches, validate the license data,
		/// and return it with all information filled in.
		/// </summary>
		/// <param name="pRegistrationCodes">
		/// The registration codes/serial numbers provided in the control properties
		/// </param>
		/// <param name="pMatchData">
		/// This is the standard data in all license files that must match to the current application
		///	for this LicenseMgr. Use a NameObjectCollectionBase-based class, like NameValueCollection
		///	Pass null if there is no data.
		/// </param>
		/// <param name="pLicenseFilePath">
		/// This is the path to the Licenses folder
		/// </param>
		/// <param name="pIPAddress">
		/// The current users IPAddress.
		/// </param>
		/// <returns></returns>
		public LicenseData ValidateLicense(string pRegistrationCodes, NameValueCollection pMatchData, string pLicenseFilePath, string pIPAddress)
		{
			// Whenever this method returns, the result is non-null. Any failure to find or
			// validate a license throws a LicenseException instead.
			LicenseData retVal=null;

			// Clean up the license file path. Make sure it ends with "\\"
			pLicenseFilePath=pLicenseFilePath.ToLower(); 
			// The path is normalised so that "C:\Lic" and "c:\lic\" share one cache entry.
			if (!pLicenseFilePath.EndsWith("\\"))
				pLicenseFilePath+="\\";

			LicensePathItem licensePathItem=null;
			// The lookup is done under the lock, and the folder scan happens only inside the
			// second lock. This stops two threads that both miss the cache from scanning the same
			// folder twice.
			lock(fLicenseFolders)
			{
				licensePathItem=(LicensePathItem)fLicenseFolders[pLicenseFilePath];
			}
			if (licensePathItem==null)
			{
				// This check runs outside the lock so that a missing folder fails fast. The false
				// passed to LicenseException means no cleanup is requested.
				if (!Directory.Exists(pLicenseFilePath))
					throw new LicenseException("The file path "+pLicenseFilePath+" cannot be found.",false);

				lock(fLicenseFolders)
				{
					// The entry is looked up again because another thread may have added it
					// between the two locks.
					licensePathItem=(LicensePathItem)fLicenseFolders[pLicenseFilePath];
					if (licensePathItem==null)
					{
						licensePathItem=UpdateLicenseFolders(pLicenseFilePath,null,pMatchData);
						// AddPrivateLicenses runs only on the first scan of a folder. Later
						// rescans build a fresh item and do not call it again.
						AddPrivateLicenses(licensePathItem);
						fLicenseFolders[pLicenseFilePath]=licensePathItem;
					}
				}
			}
			else {
				// See if we should update the folders. Refresh every 15 minutes,
				// or every minute when the last validation failed.
				int min=15;
				// After a failure the folder is rescanned every minute, so that a license file
				// dropped in to fix the error is picked up quickly.
				if (licensePathItem.fLastWasErrorB)
					min=1;
				// Each rescan creates a new item with a fresh fLastUpdated, so the timer restarts
				// from the moment of the rescan.
				if (licensePathItem.fLastUpdated.AddMinutes(min)<DateTime.Now)
				{
					// The item is marked as failed before the rescan, so that if the rescan
					// throws, the next call retries after one minute instead of fifteen.
					licensePathItem.fLastWasErrorB=true;
					// This snapshot of fUpdateCount lets the code tell, once inside the lock,
					// whether another thread has already replaced the item.
					int refreshCounter=licensePathItem.fUpdateCount;
					lock(fLicenseFolders)
					{
						licensePathItem=(LicensePathItem)fLicenseFolders[pLicenseFilePath];
						if (refreshCounter==licensePathItem.fUpdateCount)
						{
							// Nothing else updated it
							LicensePathItem updatedLicensePathItem=UpdateLicenseFolders(pLicenseFilePath,licensePathItem,pMatchData);
							fLicenseFolders[pLicenseFilePath]=updatedLicensePathItem;
							licensePathItem=updatedLicensePathItem;
						}
					}
				}
			}
			// The flag is cleared only after validation succeeds, so an exception from FindLicense
			// or ValidateLicenseData leaves the short refresh interval in place.
			licensePathItem.fLastWasErrorB=true;  // If an exception happens, this remains set.

			retVal=FindLicense(pRegistrationCodes,pMatchData,licensePathItem.fLicenses);
			if (retVal!=null)
				ValidateLicenseData(retVal,pIPAddress);
			else 
				throw new LicenseException("Could not locate a license file in "+pLicenseFilePath+
					" which matches the registration code/serial number string provided to the control.");

			licensePathItem.fLastWasErrorB=false;
			return retVal;
		}
		/// <summary>
		/// Create a LicensePathItem whose fLicenses holds the licenses read from disk.
		/// </summary>
		/// <param name="pLicenseFilePath">
		/// FilePath for the Licenses folder.
		/// </param>
		/// <param name="pOrigLicensePathItem">
		/// Original LicensePathItem. I will copy LicenseData items already read from this item into the new, if
		/// the file wasn't updated.
		/// </param>
		/// <param name="pMatchData">
		/// Data just like in ValidateLicense. For the API call, this is only used for
		/// the single server to site conversion.
		/// </param>
		/// <returns></returns>
		protected virtual LicensePathItem UpdateLicenseFolders(string pLicenseFilePath, LicensePathItem pOrigLicensePathItem, NameValueCollection pMatchData)
		{
			// This builds a brand-new item. The caller swaps it into the cache, and the old item's
			// list is never changed in place.
			LicensePathItem retVal=new LicensePathItem();
			bool anyUpdated=false;
			// This list is kept sorted without regard to case, so equal registration codes end up
			// next to each other for the uniqueness check below.
			AutoSortArrayList regCodes=new AutoSortArrayList(new CaseInsensitiveComparer());
			regCodes.xDuplicatesAllowedB=true;
			// A file whose signature, version or contents are bad makes GetLicenseFile throw,
			// which aborts the whole scan. The cached item for the folder is then left unchanged.
			string[] paths=Directory.GetFiles(pLicenseFilePath,"*.LIC");
			foreach (string path in paths)
			{
				FileInfo fileInfo=new FileInfo(path);
				bool foundOldLicense=false;
				if (pOrigLicensePathItem!=null)
				{
					for (int oldIdx=0;!foundOldLicense && oldIdx<pOrigLicensePathItem.fLicenses.Count;oldIdx++)
					{
						LicenseData oldLicense=(LicenseData)pOrigLicensePathItem.fLicenses[oldIdx];
						if (string.Compare(fileInfo.Name,oldLicense.fFileName,true)==0)
						{
							// A file is treated as unchanged when its name and its creation time
							// are the same as before. A file rewritten in place, keeping its
							// creation time, is not reread.
							if (fileInfo.CreationTime==oldLicense.fFileDateTime)
								// File hasn't changed
								retVal.fLicenses.Add(oldLicense);
							else {
								// File changed
								oldLicense=GetLicenseFile(fileInfo.FullName);
								retVal.fLicenses.Add (oldLicense);
								anyUpdated=true;
							}
							foundOldLicense=true;
							// Empty codes are skipped, so any number of licenses without a code
							// can share a folder.
							if (oldLicense.xRegistrationCode!="")
								regCodes.Add(oldLicense.xRegistrationCode);
							break;
						}
					}
				}
				if (!foundOldLicense)
				{
					// First time to read this license.
					LicenseData licenseData=GetLicenseFile(fileInfo.FullName);
					retVal.fLicenses.Add(licenseData);
					anyUpdated=true;
					if (licenseData.xRegistrationCode!="")
						regCodes.Add(licenseData.xRegistrationCode);
				}
			}				
			// New collection is ready.

			// Require unique codes?
			if (xRequireUniqueCodesB)
			{
				string lastCode="";
				foreach (string regCode in regCodes)
				{
					// This relies on the sorted order: a duplicate code always sits directly after
					// its twin.
					if (string.Compare(lastCode,regCode,true)==0)
						throw new LicenseException("More than one license file contains the same registration code/serial number. All license files must have unique codes.");
					lastCode=regCode;
				}
			}

			// convert single server licenses to site if anything was updated.
			if (anyUpdated && xConvertSingleToSiteAt>0 && retVal.fLicenses.Count>=xConvertSingleToSiteAt)
			{
				// Count to see if all the license are single server licenses that match.
				short countMatched=0;
				foreach (LicenseData license in retVal.fLicenses)
				{
					if (license.xLicenseType==LicenseType.SingleServer)
					{
						try
						{
							// MatchData throws when a license does not match. Such licenses are
							// not counted, and they keep their single server type.
							license.MatchData(pMatchData);
							countMatched++;
						}
						catch (Exception) {}
					}
				}
				// As an example, with a threshold of 3 and three single server licenses matching
				// the product data, all three become site licenses. With only two matching, none
				// are converted.
				if (countMatched>=xConvertSingleToSiteAt)
				{
					foreach (LicenseData license in retVal.fLicenses)
					{
						if (license.xLicenseType==LicenseType.SingleServer)
						{
							try
							{
								license.MatchData(pMatchData);
								license.xLicenseType=LicenseType.Site;
							}
							catch (Exception) {}
						}
					}
				}
			}
			

			fUpdateFoldersCounter++;
			if (pOrigLicensePathItem!=null)
				retVal.fUpdateCount=pOrigLicensePathItem.fUpdateCount+1;
			return retVal;
		}
		/// <summary>
		/// Find the license that matches the provided registration codes/serial numbers.
		/// </summary>
		/// <param name="pRegistrationCodes">
		/// The registration codes/serial numbers provided in the control properties
		/// </param>
		/// <param name="pMatchData">
		/// This is the standard data in all license files that must match to the current application
		///	for this LicenseMgr. Use a NameObjectCollectionBase-based class, like NameValueCollection
		///	Pass null if there is no data.
		/// </param>
		/// <param name="pLicenses">
		/// Array of LicenseData items read from a folder.
		/// </param>
		/// <returns></returns>
		protected virtual LicenseData FindLicense(string pRegistrationCodes, NameValueCollection pMatchData,
			ArrayList pLicenses )
		{
			// The codes are lower-cased here. The server name after '|' is compared
			// case-sensitively later, against a computer name that is also lower-cased.
			pRegistrationCodes=pRegistrationCodes.Trim().ToLower();

			// Get the computer name.
			string localComputerName="";
			try
			{
				// If the computer name cannot be read it stays empty, and then the server-name
				// check for single server licenses is skipped.
				localComputerName=SystemInformation.ComputerName.ToLower();
			}
			catch (Exception) {}

			string[] codeStreams=pRegistrationCodes.Split(';');
			ArrayList codes=new ArrayList();
			string[] codeSet;
			// A registration code normally isn't paired with a name, BUT it can be for
			// multiserver websites running off one license. It must be paired with the
			// web server name that is allowed to use it. Multiple codes must be delimited with ';'
			// So you might have "ABCDEFG ; WEBSERVER2|ABCD1 ; WEBSERVER1|ABCD2"
			for (int i=0;i<codeStreams.Length;i++)
			{
				string codeStream= codeStreams[i];
				
				// Any text after a second '|' is kept in the set, so that set has more than two
				// parts and matches neither branch of the search below.
				codeSet=codeStream.Split('|');
				if (codeSet.Length>1)
				{
					codeSet[0]=codeSet[0].Trim();
					codeSet[1]=codeSet[1].Trim();
					if (codeSet[0]!="")
					{
						// A code followed by an empty server name is treated as a code given on
						// its own.
						if (codeSet[1]=="")
							codeSet=new string[] {codeSet[0]};
						codes.Add(codeSet);
					}
				}
				else if (codeSet.Length>0)
				{
					codeSet[0]=codeSet[0].Trim();
					if (codeSet[0]!="")
						codes.Add(codeSet);
				}
			}
			// Check for duplicates after pruning invalid entries.
			int count=codes.Count;
			// Only the code part is compared. The same code paired with two different server names
			// still counts as a duplicate.
			for (int i=0;i<count-1;i++)
			{
				string[] cp=(string[])codes[i];
				for (int j=i+1;j<count;j++)
				{
					string[] cp2=(string[])codes[j];
					if (cp[0]==cp2[0])
						throw new LicenseException("The registration code/serial number string contains duplicate codes. It must contain unique codes.");						
				}
			}

			// Search for a license that matches the codes given.

			LicenseData freeLicenseSpecificDataFailed=null;
			bool matchA=false;
			foreach (LicenseData licData in pLicenses)
			{
				// Check for case of registration codes is empty. Then only match it if the license is a Trial.
				if (codes.Count==0)
				{
					matchA=licData.MatchTrialVersion(pMatchData);
				}
				else {
					// Look for Development account match.
					if (licData.xLicenseType==LicenseType.Development)
					{
						// A Development license is never matched by code. The last matching one in
						// the list is kept as a fallback in case no coded license matches.
						if (licData.MatchDevelopment(pMatchData))
							freeLicenseSpecificDataFailed=licData;
						// Go to next licData
						continue;
					}

					// Codes are tried in the order they were given, and the search stops at the
					// first one that matches.
					for (int codeIdx=0;!matchA && codeIdx<codes.Count;codeIdx++)
					{
						codeSet=(string[])codes[codeIdx];
						if (codeSet.Length==1)
						{
							matchA=licData.MatchRegCode(codeSet[0]);
							// A single server license must be named together with its server.
							// Giving its code on its own is an error rather than a plain mismatch.
							if (matchA && licData.xLicenseType==LicenseType.SingleServer)
								throw new LicenseException("The registration code/serial number "+codeSet[0]+" matched to a single server license. A single server license requires the registration code to be followed by '|' and the computer name that runs the web server for this license. Please add it.",false);
						}
						else if (codeSet.Length==2)
						{
							matchA=licData.MatchRegCode(codeSet[0]);
							// A single server license only matches the computer it names. Other
							// license types ignore the server name.
							if (matchA && licData.xLicenseType==LicenseType.SingleServer 
								&& localComputerName.Length>0 && string.Compare(codeSet[1],localComputerName,false)!=0)
								matchA=false;
						}
					}
					// Only if this license matched the reg code do we check the matchdata.
					if (matchA)
						licData.MatchData(pMatchData);
				}				
				if (matchA)
					return licData;
			}
			// If nothing found, return the matching Development license, if any.
			if (!matchA && freeLicenseSpecificDataFailed!=null)
				return freeLicenseSpecificDataFailed;
			return null;
		}

		/// <summary>
		/// Validates the IP Address limit and the expiration date of the license.
		/// This is called by ValidateLicense.
		/// </summary>
		/// <remarks>
		/// If validation fails, an Exception is thrown.
		/// </remarks>
		/// <param name="pLicenseData"></param>
		/// <param name="pIPAddress"></param>
		protected virtual void ValidateLicenseData(LicenseData pLicenseData,string pIPAddress)
		{
			// IP Check
			pLicenseData.CheckIPAddress(pIPAddress);
			// Expiration Check
			pLicenseData.CheckExpireDate();
		}

		/// <summary>
		///	Read the license file.
		/// </summary>
		/// <param name="pFilePath"></param>
		/// <returns></returns>
		protected virtual LicenseData GetLicenseFile(string pFilePath)
		{
			LicenseData licenseData=null;
			FileStream inStream=new FileStream(pFilePath,FileMode.Open,FileAccess.Read,FileShare.Read);
			BinaryReader reader=new BinaryReader(inStream);
			try
			{
				// Read the signature at the start of the file
				uint signature=0;
				// The header is read unencrypted, matching the order used by CreateLicenseFile.
				signature=reader.ReadUInt32();
				if (signature!=fSignature)
					throw new LicenseException("The file "+pFilePath+" is not a valid license file.");

				// Read the version.
				short version=0;
				version=reader.ReadInt16();
				if (version> fVersion)
					throw new LicenseException("The file "+pFilePath+" is a newer version than this control supports.");

				// Read the data into an instance of LicenseData
				RijndaelManaged algorithm=new RijndaelManaged();
				
				byte[] key;
				byte[] iv;
				
				GetEncryptInfo(out key, out iv);
				
				algorithm.Key=key;
				algorithm.IV=iv;

				// Decryption starts right after the six header bytes, at the point where the
				// encrypted body begins.
				CryptoStream cryptStream=new CryptoStream(inStream,
					algorithm.CreateDecryptor(),
					CryptoStreamMode.Read);
				licenseData=CreateLicenseData();
				try
				{
					ReadLicenseData(licenseData,cryptStream);
					FileInfo fileInfo=new FileInfo(pFilePath);
					licenseData.fFileName=fileInfo.Name;
					// The creation time is recorded so that UpdateLicenseFolders can tell on a
					// later rescan whether the file has changed.
					licenseData.fFileDateTime=fileInfo.CreationTime;
					licenseData.fExistsB=true;
				}
				catch (Exception)
				{
					licenseData=null;
					// Any failure while decrypting or parsing is reported as a corrupted file,
					// whatever the underlying cause was.
					throw new LicenseException("The file "+pFilePath+" appears to be corrupted. Remove it from the folder. If it belongs in the folder, replace it with a fresh copy.");
				}			
			}
			finally
			{
				reader.Close();
				inStream.Close();
			}
			return licenseData;
		}
		//protected-override
		/// <summary>
		///	Read the body of the license file. By adding new values and changing the file's signature
		///	and version, a new LicenseMgr can update these license files.
		/// </summary>
		/// <param name="pLicenseData"></param>
		/// <param name="pCryptoStream"></param>
		protected virtual void ReadLicenseData(LicenseData pLicenseData,CryptoStream pCryptoStream)
		{
			// Override this to read the license data in a new format.
			BinaryReader reader=new BinaryReader(pCryptoStream);
			
			// The read order must exactly mirror WriteLicenseData. Subclasses that extend the
			// format should add their fields after these.
			pLicenseData.xLicenseType=(LicenseType)reader.ReadByte();
			pLicenseData.xRegistrationCode=reader.ReadString();
			// An Int64 tick count rebuilds the date. The DateTimeKind is not stored, so the date
			// comes back as Unspecified.
			pLicenseData.xExpirationDate=new DateTime(reader.ReadInt64());
			pLicenseData.xIPAddressLimit=reader.ReadInt16();
			
			int count=reader.ReadInt32();  // Read the count to know how to stop.
			int i;
			string key;
			string val;
			for (i=0;i<count;i++)
			{
				key=reader.ReadString();
				val=reader.ReadString();
				// Add appends to any value already stored under the key, so a key repeated in the
				// file yields a comma-joined value.
				pLicenseData.xData.Add(key,val);
			}
		}

		/// <summary>
		/// Get the Key and IV from the classes that inherit from LicenseMgr.
		/// </summary>
		/// <param name="pKey">
		/// The key byte array of at least 16 bytes. Do not pad it with larger values.
		/// </param>
		/// <param name="pIV">
		/// The IV byte array of at least 16 bytes. Do not pad it with larger values.
		/// </param>
		private void GetEncryptInfo(out byte[] pKey, out byte[] pIV)
		{
			// Let the control generator inherit this class and override this method
			// to supply the key and IV.
			GetKeyAndIV(out pKey, out pIV);
			// Only a minimum length is enforced here. RijndaelManaged itself rejects key and IV
			// sizes it does not support.
			if (pKey==null || pKey.Length<16)
				throw new Exception("Programming error: Did not provide a valid Key in GetKeyAndIV.");
			if (pIV==null || pIV.Length<16)
				throw new Exception("Programming error: Did not provide a valid IV in GetKeyAndIV.");
		}
		/// <summary>
		/// Get the Key and IV from the classes that inherit from LicenseMgr. The length of this
		/// byte array must be large enough.
		/// </summary>
		/// <param name="pKey">
		/// The key byte array of at least 16 bytes. Do not pad it with larger values.
		/// </param>
		/// <param name="pIV">
		/// The IV byte array of at least 16 bytes. Do not pad it with larger values.
		/// </param>
		protected abstract void GetKeyAndIV(out byte[] pKey, out byte[] pIV);

		/// <summary>
		/// Optional override method used for a certain control whose registration code could exist
		/// in memory rather than on disk.
		/// </summary>
		/// <param name="pLicensePathItem">
		/// </param>
		protected virtual void AddPrivateLicenses(LicensePathItem pLicensePathItem)
		{
		}
	}
}
