using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace GarlaNia.ObviVia
{
    /// <summary>
    /// Determines the type of browser and assigns the public properties that reflect the browser's version and capabilities.
    /// This duplicates part of the .NET browser capabilities but needs to do all browser types, including older ones.
    /// The older .NET versions never detect IE 4 and early, or most Opera, Netscapes, and Mozilla versions.
    /// </summary>
    public class TrueBrowser
    {
        public bool xNetscapeNavB
        {
            get { return fNetscapeNavB; }
        }
        public bool xNetscapeMozB
        {
            get { return fNetscapeMozB; }
        }
        public bool xGeckoB
        {
            get { return fGeckoB; }
        }
        public bool xIEB
        {
            get { return fIEB; }
        }
        public bool xOperaB
        {
            get { return fOperaB; }
        }
        public bool xOperaPrestoB
        {
            get { return fOperaPrestoB; }
        }
        public bool xKonquerorB
        {
            get { return fKonquerorB; }
        }
        public bool xOmniWebB
        {
            get { return fOmniWebB; }
        }
        public bool xWebTVB
        {
            get { return fWebTVB; }
        }
        public bool xICabB
        {
            get { return fICabB; }
        }
        public bool xIceBrowserB
        {
            get { return fIceBrowserB; }
        }
        public bool xSafariB
        {
            get { return fSafariB; }
        }
        public Version xVersion
        {
            get { return fVersion; }
            // Setting the version does not recompute the product features. Call
            // DetermineProductFeatures afterwards when the IE 5.0/5.1 or Mac IE 5.2 rules must see
            // the new value.
            set { fVersion = value; }
        }
        /// <summary>
        /// A YYYYMMDD value of the Gecko Date (within the user agent). 
        /// This date can be compared with branch_date listed below:
        /// 2002-11-20     1.0+, Netscape 7.0+
        /// 2002-08-26     1.1 beta+, Galeon 1.2.0+, Netscape 6.2.3+
        /// Emperically, it allows easy year-month-day comparisions.
        /// </summary>
        public int xGeckoVersionDate
        {
            get { return fGeckoVersionDate; }
            set { fGeckoVersionDate = value; }
        }
        public string xUserAgent
        {
            get { return fUserAgent; }
        }
        public bool xWindowsB
        {
            get { return fWindowsB; }
        }
        public bool xMacB
        {
            get { return fMacB; }
        }
        /// <summary>
        /// Returns true if its a Unix based OS, but not Linux. Not set for Solaris. 
        /// </summary>
        public bool xUnixB
        {
            get { return fUnixB; }
        }
        /// <summary>
        /// Returns true if its a Linux based OS. 
        /// </summary>
        public bool xLinuxB
        {
            get { return fLinuxB; }
        }
        public bool xSupportsFocusOnTableB
        {
            get { return fSupportsFocusOnTableB; }
            // Each capability setter recomputes the derived product features at once. Any manual
            // override of a derived property must therefore come after the last capability change.
            set { fSupportsFocusOnTableB = value; DetermineProductFeatures(); }
        }
        public bool xSupportsInnerHTMLB
        {
            get { return fSupportsInnerHTMLB; }
            set { fSupportsInnerHTMLB = value; DetermineProductFeatures(); }
        }
        public bool xSupportsMultilineTooltipB
        {
            get { return fSupportsMultilineTooltipB; }
            set { fSupportsMultilineTooltipB = value; DetermineProductFeatures(); }
        }
        /// <summary>
        /// The developer can set this to determine whether the DIV tag is supported within a table cell.
        /// </summary>
        public bool xDIVGoodContainerB
        {
            get { return fDIVGoodContainerB; }
            set { fDIVGoodContainerB = value; DetermineProductFeatures(); }
        }
        /// <summary>
        /// The developer can set this to determine whether the DIV tag supports style.visibility "hidden".
        /// </summary>
        public bool xDIVSupportsStyleVisibilityB
        {
            get { return fDIVSupportsStyleVisibilityB; }
            set { fDIVSupportsStyleVisibilityB = value; DetermineProductFeatures(); }
        }
        public bool xDIVSupportsAbsolutePositioningB
        {
            get { return fDIVSupportsAbsolutePositioningB; }
            set { fDIVSupportsAbsolutePositioningB = value; DetermineProductFeatures(); }
        }
        public bool xTABLESupportsStyleWidthB
        {
            get { return fTABLESupportsStyleWidthB; }
            set { fTABLESupportsStyleWidthB = value; DetermineProductFeatures(); }
        }
        /// <summary>
        /// Used to evaluate whether the keydown event fired is one that we need (function keys).
        /// The list is separated by spaces in all caps.
        /// This is used to manage OnKeyDown client-side events.
        /// </summary>
        public string xOnKeyDownExtendedKeys
        {
            get { return fOnKeyDownExtendedKeys; }
            set { fOnKeyDownExtendedKeys = value; }
        }
        /// <summary>
        /// If Javascript is being used, this browser supports setting custom attribute for an
        /// HTML element.
        /// </summary>
        public bool xSupportsCustomAttributesB
        {
            get { return fSupportsCustomAttributesB; }
            set { fSupportsCustomAttributesB = value; DetermineProductFeatures(); }
        }
        public bool xSupportsGetElementByIdB
        {
            get { return fSupportsGetElementByIdB; }
            set { fSupportsGetElementByIdB = value; DetermineProductFeatures(); }
        }
        public bool xSupportsDocument_AllB
        {
            get { return fSupportsDocument_AllB; }
            set { fSupportsDocument_AllB = value; DetermineProductFeatures(); }
        }
        public bool xSupportsAttachEventOrAddEventListenerB
        {
            get { return fSupportsAttachEventOrAddEventListenerB; }
            set { fSupportsAttachEventOrAddEventListenerB = value; DetermineProductFeatures(); }
        }
        /// <summary>
        /// Returns whether the browser can display PNG images correctly. They need
        /// to support alphatransparency.
        /// </summary>
        public bool xSupportsPNGImagesB
        {
            get { return fSupportsPNGImagesB; }
            set { fSupportsPNGImagesB = value; DetermineProductFeatures(); }
        }
        /// <summary>
        /// Returns whether the browser supports the onContextMenu event so that the browser will
        /// not show its context menu when the event is canceled.
        /// </summary>
        public bool xSupportsOnContextMenuEventB
        {
            get { return fSupportsOnContextMenuEventB; }
            set { fSupportsOnContextMenuEventB = value; DetermineProductFeatures(); }
        }
        /// <summary>
        /// IE supports disabled on Img and Span. Other browsers don't. There is no way to adjust this
        /// through a property. To apply this change, it will require custom browser code.
        /// </summary>
        public bool xSupportsDisabledOnImgAndSpanB
        {
            get { return fSupportsDisabledOnImgAndSpanB; }
            set { fSupportsDisabledOnImgAndSpanB = value; }
        }
        // Public features of the browser
        /// <summary>
        /// True indicates that the browser has a full DOM and will run the Javascript without
        /// errors. This does not establish whether we need the ability to get an element
        /// by id, nor does it check the JavaScript version. Other features must be  determined and checked.
        /// </summary>
        public bool xReliableScriptingB
        {
            get { return fReliableScriptingB; }
            set { fReliableScriptingB = value; DetermineProductFeatures(); }
        }
        /// <summary>
        /// True allows us to use the JavaScript language feature, ===.
        /// xReliableScriptingB must be true before using this.
        /// </summary>
        public bool xSupportsJavaScript1_2B
        {
            get { return fSupportsJavaScript1_2B; }
            set { fSupportsJavaScript1_2B = value; DetermineProductFeatures(); }
        }
        /// <summary>
        /// True allows popups to work. This is determined by a combination of
        /// other browser properties including:
        /// xReliableScriptingB, xSupportsGetElementByIdB
        /// xSupportsDocument_AllB,
        /// xDIVSupportsAbsolutePositioningB, xDIVSupportsStyleVisibilityB.
        /// </summary>
        public bool xSupportsPopupsB
        {
            get { return fSupportsPopupsB; }
            // The setter only stores the value. The next call to DetermineProductFeatures,
            // including any capability setter, replaces it.
            set { fSupportsPopupsB = value; }
        }
        /// <summary>
        /// Based on the browser type and features.
        /// </summary>
        public bool xSupportsCalendarB
        {
            get { return fSupportsCalendarB; }
            set { fSupportsCalendarB = value; }
        }
        /// <summary>
        /// True allows the popup calendar to work.
        /// </summary>
        public bool xSupportsPopupCalendarB
        {
            get { return fSupportsPopupCalendarB; }
            set { fSupportsPopupCalendarB = value; }
        }
        public bool xSupportsContextMenuB
        {
            get { return fSupportsContextMenuB; }
            set { fSupportsContextMenuB = value; }
        }
        public bool xSupportsMonthYearPickerB
        {
            get { return fSupportsMonthYearPickerB; }
            set { fSupportsMonthYearPickerB = value; }
        }
        public bool xSupportsValidatorsB
        {
            get { return fSupportsValidatorsB; }
            set { fSupportsValidatorsB = value; }
        }
        public bool xSupportsTimeArrowButtonsB
        {
            get { return fSupportsTimeArrowButtonsB; }
            set { fSupportsTimeArrowButtonsB = value; }
        }
        /// <summary>
        /// Determines whether the server-side controls assign their ID property at the start (default) or the
        /// UniqueID property at the start. Netscape Browsers have problems with an ID that
        /// starts with a number.
        /// </summary>
        public bool fUseClientIDB = true;

        // Code end Public features of the browser

        // Private vars that store the browser type and version

        protected bool fNetscapeNavB = false;
        protected bool fNetscapeMozB = false;
        protected bool fGeckoB = false;
        protected bool fIEB = false;
        protected bool fOperaB = false;
        protected bool fOperaPrestoB = false;
        protected bool fKonquerorB = false;
        protected bool fOmniWebB = false;
        protected bool fWebTVB = false;
        protected bool fICabB = false;
        protected bool fIceBrowserB = false;
        protected bool fSafariB = false;
        protected Version fVersion = null;
        protected int fGeckoVersionDate = 0;
        protected string fUserAgent = "";
        protected bool fWindowsB = false;
        protected bool fMacB = false;
        protected bool fUnixB = false;
        protected bool fLinuxB = false;

        protected bool fSupportsFocusOnTableB = false;
        protected bool fSupportsInnerHTMLB = false;
        protected bool fSupportsMultilineTooltipB = false;
        protected bool fDIVGoodContainerB = false;
        protected bool fDIVSupportsStyleVisibilityB = false;
        protected bool fDIVSupportsAbsolutePositioningB = false;
        protected bool fTABLESupportsStyleWidthB = false;
        protected string fOnKeyDownExtendedKeys = "";
        protected bool fSupportsCustomAttributesB = false;
        protected bool fSupportsGetElementByIdB = false;
        protected bool fSupportsDocument_AllB = false;
        protected bool fSupportsAttachEventOrAddEventListenerB = false;
        protected bool fSupportsPNGImagesB = false;
        protected bool fSupportsOnContextMenuEventB = false;
        protected bool fSupportsDisabledOnImgAndSpanB = false;

        protected bool fReliableScriptingB = false;
        protected bool fSupportsJavaScript1_2B = false;
        protected bool fSupportsPopupsB = false;
        protected bool fSupportsCalendarB = false;
        protected bool fSupportsPopupCalendarB = false;

        protected bool fSupportsContextMenuB = false;
        protected bool fSupportsMonthYearPickerB = false;
        protected bool fSupportsValidatorsB = false;
        protected bool fSupportsTimeArrowButtonsB = false;

        // Code end Private vars that store the browser type and version


        /// <summary>
        /// Assigns the browser type and version
        /// </summary>
        /// <param name="pRequest"></param>
        public TrueBrowser(HttpRequest pRequest)
        {
            // This isn't compatible with a decimal number in other cultures.
            System.Globalization.CultureInfo currentculture;
            currentculture = System.Globalization.CultureInfo.CurrentCulture;
            // The thread culture is switched only for the parsing in this block. The finally below
            // puts the caller's culture back, even when parsing throws.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");  // use for conversions for now.
            
            try
            {
            	int geckoPos;
	            fUserAgent = pRequest.ServerVariables["HTTP_USER_AGENT"];
            	
            	// A missing header becomes "blank/1.0". It matches none of the browser names, so
            	// all browser flags stay false and fVersion falls back to 0.0.
            	if (fUserAgent != null)
            		fUserAgent = fUserAgent.ToLower();
            	else
            		fUserAgent = "blank/1.0";
              
	            /***** BROWSERS *****/
	            // Safari 
	            // 3.0 User-Agent:(HTTP Header information): 
	            //      "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US) 
	            //		 AppleWebKit/522.11.3 (KHTML, like Gecko) 
	            //		 Version/3.0 Safari/522.11.3 "
	            //	1.0 User-Agent: "Safari/85 CFNetwork/128.3"
	            //		AppleWebKit/100?
	            // Konqu 3.2: "mozilla/5.0 (compatible; konqueror/3.2; linux 2.4.18-24smp; x86; ; i386"
	            // Opera 7.11: "mozilla/4.0 (compatible; msie 6.0; windows nt 5.0) opera 7.11  [en]"
	            // Opera 9.00: "Opera/9.00 (X11; Linux i386; U; en)"
	            // Mac IE bug: this version has problems submitting a form which has no
	            //            ACTION="XXX" - so assign it .
	            // NetScape 4.76 Linux:"mozilla/4.76 [en] (x11; u; linux 2.4.18-19.7.x i686; nav)"
	            // NetScape 4.8 Windows,Mac: Wants you to use JavaScript 1.3. JavaScript1_2 is OK.
	            //		"mozilla/4.8 [en] (windows nt 5.0; u)"
	            //      "mozilla/4.8 [en] (macintosh; u; ppc)"
            	// Mozilla:
            	// 		Netscape 7: "mozilla/5.0 (x11; u; linux i686; en-us; rv:1.3) gecko/20030312 netscape/7.0"
            	// 		Mozilla 1.1 Beta: "mozilla/5.0 (windows; u; win98; en-us; rv:1.0rc3) gecko/20020520"
            	//	    Mozilla 1.1: "Mozilla/5.0 (X11; U; OpenBSD 2.8 i386; en-US; rv:0.9.4.1) Gecko/20020313"
            	// Netscape 6.2.3: "Mozilla/5.0 (X11; U; FreeBSD 4.7-STABLE i386; en-US; rv:1.0) Gecko/20021110"
            	// Netscape 6.2.3: "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.0.1) Gecko/20021104" 
            	// Netscape 6.2.3: "Mozilla/5.0 (X11; U; Linux i686; en-US; rv:1.0.1) Gecko/20020823 Netscape/7.0"
                // Galeon 1.3.2: [Gecko], "Mozilla/5.0 (X11; U; Linux i686; en-US; rv:1.1.1) Gecko/20020722 Galeon/1.3.2"
                // Galeon 1.2.9: [Gecko], "Mozilla/5.0 (X11; U; Linux i686; en-US; rv:1.0.0) Gecko/20020523 Galeon/1.2.9 (Debian package 1.2.9-1)"
                // Galeon 1.2.1: [Gecko], "Mozilla/5.0 (X11; U; Linux i686; en-US; rv:1.0.0) Gecko/20020529 Galeon/1.2.1 (Debian package 1.2.1-5)"
                // Galeon 1.3.0b: [Gecko], "Mozilla/5.0 (X11; U; Linux i686; en-US; rv:1.1.1) Gecko/20020604 Galeon/1.2.7 (Debian package 1.2.7-2)"
                // Galeon 1.3.5: [Gecko], "Mozilla/5.0 (X11; U; Linux i686; en-US; rv:1.1.3) Gecko/20030119 (Debian pkg 6:1.3.5-2; Debian pkg 20021227afb9d32a-2) Galeon/1.3.5 (Debian pkg 1.3.5-2)",
                // Phoenix 0.5[Gecko]:
                //   "Mozilla/5.0 (X11; U; Linux i686; en-US; rv:1.7) Gecko/20040628 Firefox/0.9.3 Beta", 
                // Firebird 0.6[Gecko]:
                //   "Mozilla/5.0 (X11; U; Linux i686; en-US; rv:1.7) Gecko/20040616 Firebird/0.6
                // Epiphany
                //   "mozilla/5.0 (x11; u; linux i686; en-us) applewebkit/85.7 (khtml, like gecko) epiphany/1.0.0",
                //
            	
	            if (CheckIt("konqueror",1,ref fKonquerorB) ||
		            CheckIt("safari",1,ref fSafariB) ||
		            CheckIt("opera",1,ref fOperaB) ||
		            CheckIt("msie",1,ref fIEB) ||
		            CheckIt("netscape",1,ref fNetscapeMozB) ||
		            CheckIt("mozilla",1,ref fNetscapeNavB) ||
		            CheckIt("icab",1,ref fICabB) ||
		            CheckIt("omniweb",1,ref fOmniWebB) ||
		            CheckIt("webtv",1,ref fWebTVB)) {
	            } else if (CheckIt("ice browser",2,ref fIceBrowserB)) {
	            }
	            // The detection chain above stops at its first match, so its order decides the
	            // browser. Opera can send "msie 6.0" in its agent string and is tested before
	            // "msie". Netscape 7 also contains "mozilla", so "netscape" comes first. Any agent
	            // left over that contains "mozilla", Gecko browsers included, ends up as
	            // fNetscapeNavB. After this block fVersion is never null, so every CompareTo below
	            // can run without a null check.
	            if (fVersion == null)
	            {
		            xVersion = new Version(0,0);
	            }
	            // From here on, fOperaB means Opera below 7.0 only. Opera 7.0 and later is carried
	            // by fOperaPrestoB, which every feature test below lists separately.
	            if (fOperaB && 
		            fVersion.CompareTo(new Version(7,0)) >= 0) {
		            // The new Opera (release 7.0) behaves differently
		            // and is too new to be tested yet. For now, they want to be treated
		            // as a new browser.
		            fOperaB = false;
		            fOperaPrestoB = true;
	            }
	            // Have to evaluate AppleWebKit before Gecko, since AppleWebKit has a unique AppleWebKit/######
	            // terms
	            if (fUserAgent.IndexOf("applewebkit") == -1) {               
		            // Only reached when "applewebkit" is absent, because WebKit agents contain
		            // "like gecko" and would otherwise be taken as Gecko.
		            geckoPos = fUserAgent.IndexOf("gecko");
		            fGeckoB = geckoPos > -1;
		            if (fGeckoB)
		            {
		                int geckoDate;
		                // The date is expected as "gecko/" plus eight digits. geckoPos + 6 skips
		                // "gecko/", and geckoPos + 14 keeps Substring inside the string. For example
		                // "gecko/20030312" gives 20030312. A short or non-numeric date leaves
		                // fGeckoVersionDate at 0, which fails the 20020826 test for time arrow
		                // buttons.
		                if (geckoPos + 14 <= fUserAgent.Length &&
		                    Int32.TryParse(fUserAgent.Substring(geckoPos + 6, 8), out geckoDate))
		                    fGeckoVersionDate = geckoDate;
                    }
	            }
	            // These work for Safari
	            if (fKonquerorB || fUserAgent.IndexOf("linux") > -1) {
		            // The order matters. Linux agents also contain "x11", so Linux is tested
		            // before Unix. Konqueror is always counted as Linux. Safari is counted as Mac
		            // only when no earlier OS word matched. At most one OS flag is ever set, and
		            // none is set when no word matches.
		            fLinuxB = true;
	            } else if (fUserAgent.IndexOf("x11") > -1) {
		            fUnixB = true;
	            } else if (fUserAgent.IndexOf("win") > -1) {
		            fWindowsB = true;
	            } else if (fSafariB || fUserAgent.IndexOf("mac") > -1) {
		            fMacB = true;
                }
            }
            finally
            {
                // This restores the culture saved above, so a request thread never keeps en-US
                // after construction.
                System.Threading.Thread.CurrentThread.CurrentCulture = currentculture;
            }
		
	            // Determine versions for IE
	            // IE 5 Win: "mozilla/4.0 (compatible; msie 5.0; windows nt 5.0)"
	            // IE 5.5 Win: "mozilla/4.0 (compatible; msie 5.5; windows nt 5.0)"
	            // IE 6 Win: "mozilla/4.0 (compatible; msie 6.0; windows nt 5.1)"
	            //******** 
	            //******** Problem is that Opera 4.0 uses MSIE 6.0 as its user-agent. Requires us to check for Opera first.
	            //********
	            // IE 4: "mozilla/4.0 (compatible; msie 4.0; windows 98)"
	            // IE 5 Mac: "mozilla/4.0 (compatible; msie 5.0, mac_powerpc)" -- old

            // Common Results:
    
	            bool f_ie_4plus_win_B = (fWindowsB && (fIEB && 
		            !(fVersion.CompareTo(new Version(4,0)) < 0))); // Handles IE 4
	            // Version comparison is by number, so 6.0 and 5.5 both pass the 5.5 test, while
	            // 5.0 and 5.01 do not.
	            bool f_ie_5plus_win_B = (fWindowsB && (fIEB && 
		            !(fVersion.CompareTo(new Version(5,0)) < 0))); // Handles IE 5 and 5.5
	            bool f_ie_5_5plus_win_B = (fWindowsB && (fIEB &&
		            !(fVersion.CompareTo(new Version(5,5)) < 0))); // Handles IE 5.5 Win and IE 6 Win
	            bool f_ie_4plus_mac_B = (fMacB && (fIEB && 
		            !(fVersion.CompareTo(new Version(4,0)) < 0))); // Handles IE 4 mac
	            bool f_ie_5plus_mac_B = (fMacB && (fIEB && 
		            !(fVersion.CompareTo(new Version(5,0)) < 0))); // Handles IE 5 and 5.5 mac
	            bool f_opera_5plus_B  = (fOperaB && 
		            !(fVersion.CompareTo(new Version(5,0)) < 0));  // Handles Opera 5 and Opera 7
	            // Keep for historical purposes: Opera 6 (same as 5)
	            if (fOperaB) {
		            fVersion.CompareTo(new Version(6,0));
	            }
	            bool f_konqueror_2plus_B = (fKonquerorB && 
		            !(fVersion.CompareTo(new Version(2,0)) < 0)); // Handles 2 and above
	            bool f_netscape_4_7plus_B = (fNetscapeNavB && 
		            !(fVersion.CompareTo(new Version(4,7)) < 0)); // _ns_4_7plus_win_B
	            bool f_ice_5_2plus_B = (fIceBrowserB && 
		            !(fVersion.CompareTo(new Version(5,2)) < 0)); 

            // Do we have a fully functioning DOM?
	            fReliableScriptingB = f_ie_4plus_win_B || 
		            fGeckoB || f_konqueror_2plus_B || f_ie_5plus_mac_B || fOperaPrestoB || fSafariB ;

	            // Supports W3C JavaScript 1.2
	            //  IE 4 Windows: "2001-12-12 Support web standards (e.g. full JavaScript 1.2 support)." (The new version has full JavaScript 1.2 support ... same language as 4.0, plus the addition of rewrite and ability to change style attributes.).
	            //  2001-08-22: On Mac, Support added for Microsoft JScript 5.0. Still not enough for the majority of truly complex interactive scripts: Certainly JScript 5.5 is required. 
	            //  IE 5.5: "IE5.5 supports both JavaScript 1.5 and JavaScript 1.2 or each page can use its defined version.")
                fSupportsJavaScript1_2B = f_ie_4plus_win_B || f_ie_4plus_mac_B ||
                    fGeckoB || (fNetscapeNavB && !(fVersion.CompareTo(new Version(4,0)) < 0)) || // Only in this case, versions 4.0 AND GREATER 
                    (fOperaB && !(fVersion.CompareTo(new Version(4,0)) < 0)) || // supports JavaScript 1.2
                    fOperaPrestoB ||
                    f_ice_5_2plus_B || fKonquerorB || fSafariB; // Opera 4 and plus - according to QA test 2001-08-21: supports JavaScript 1.2

                fSupportsFocusOnTableB = f_ie_5plus_win_B;
	            fSupportsInnerHTMLB = f_ie_4plus_win_B || f_ie_5plus_mac_B || 
		            fGeckoB || f_konqueror_2plus_B || f_ice_5_2plus_B ||
		            fOperaPrestoB || fSafariB;
	            fSupportsMultilineTooltipB = f_ie_4plus_win_B || f_ie_5plus_mac_B;
	            // Only Netscape Navigator, that is the "mozilla" fallback, is treated as a poor
	            // DIV container.
	            fDIVGoodContainerB = !fNetscapeNavB; // cuts off on the right. Not good
	            fDIVSupportsStyleVisibilityB = f_ie_4plus_win_B || fGeckoB || f_opera_5plus_B || f_konqueror_2plus_B || 
		            f_ice_5_2plus_B || f_ie_5plus_mac_B || fOperaPrestoB || fSafariB;
	            fDIVSupportsAbsolutePositioningB = f_ie_4plus_win_B || fGeckoB || f_opera_5plus_B || f_konqueror_2plus_B || 
		            f_ice_5_2plus_B || f_ie_5plus_mac_B || fOperaPrestoB || fSafariB;
	            // Table supports style.width - doesn't support style.visibility.
	            fTABLESupportsStyleWidthB = f_ie_4plus_win_B || f_ie_5plus_mac_B || 
		            fGeckoB || f_opera_5plus_B || f_konqueror_2plus_B || f_ice_5_2plus_B || fOperaPrestoB || fSafariB;

	            // Document does not support focus. Well, Opera 6 seems to support focus().
	            if (f_ie_5plus_win_B || fGeckoB) {
		            // A space-separated, upper-case list of key names that the client-side
		            // OnKeyDown handling acts on. It stays empty for browsers not listed here.
		            fOnKeyDownExtendedKeys = "UP DOWN LEFT RIGHT HOME END PAGEUP PAGEDOWN DELETE ENTER ESC HELP F1 F2 F3 F4 F5 F6 F7 F8 F9 F10 F11 F12";
	            } else if (f_ie_5plus_mac_B) {
		            fOnKeyDownExtendedKeys = "UP DOWN LEFT RIGHT";
	            } else if (fOperaPrestoB) {
		            fOnKeyDownExtendedKeys = "ENTER ESC";
	            }

	            // Can you set your own HTML attributes? IE 4+: Yes; Netscape 4: No
	            fSupportsCustomAttributesB = f_ie_4plus_win_B || 
		            fGeckoB || f_opera_5plus_B || f_konqueror_2plus_B ||  fIceBrowserB || 
		            f_ie_5plus_mac_B || fOperaPrestoB || fSafariB;
	            // Do you have getElementById: Supported by Gecko, IE 5+ on Windows, Opera 5.0+
	            fSupportsGetElementByIdB = f_ie_5plus_win_B || f_ie_5plus_mac_B ||
		            fGeckoB || f_opera_5plus_B || fKonquerorB || fICabB || fIceBrowserB || fOperaPrestoB || fSafariB;
	            // Does it support the deprecated Document.all?
	            fSupportsDocument_AllB = f_ie_4plus_win_B || fICabB || fOmniWebB || fIceBrowserB || f_ie_5plus_mac_B || fOperaPrestoB;
	            // does it support attachEvent or Netscape's addEventListener function?
	            fSupportsAttachEventOrAddEventListenerB = f_ie_5plus_win_B ||
		            fGeckoB || fOperaPrestoB || fSafariB;
	            // supports PNG images
	            fSupportsPNGImagesB = f_ie_5plus_win_B || fGeckoB || f_netscape_4_7plus_B || f_ie_5plus_mac_B || fOperaPrestoB || fSafariB || 
		            ( fOperaB && !(fVersion.CompareTo(new Version(4,0)) < 0) );
	            // supports the OnContextMenu event - for disabling Context menu.
	            fSupportsOnContextMenuEventB = f_ie_5plus_win_B || fGeckoB;
	            // Supports the Disabled Property on Img and Span. Gecko ignores this and
	            // inherits from container div's. It does not ignore the style.display='none' 
	            //                  because the calendar disappears when style.display=''none'
	            fSupportsDisabledOnImgAndSpanB = (fIEB && f_ie_5_5plus_win_B);

	            /***** Supported Features of the Product ******/
	            fSupportsValidatorsB = f_ie_5plus_win_B || f_ie_5plus_mac_B;
                // Earlier Gecko versions didn't implement the time arrow buttons.
                fSupportsTimeArrowButtonsB = f_ie_5plus_win_B ||
                    (fGeckoB && (fGeckoVersionDate.CompareTo(20020826) >= 0)) ||
                    fOperaPrestoB || fSafariB;

            // fNetscapeNavB covers every agent whose last chain match was "mozilla". Those pages
            // then start with UniqueID instead of ID.
            if (fNetscapeNavB)
            {
                // Numbers at the start cause an error!!!
                fUseClientIDB = false;
            }


            // Runs last, after all the capability flags are final, because it only reads them.
            DetermineProductFeatures();
			
        }

        /// <summary>
        /// Sets the browser's capabilities to IE 6 with full scripting, reasonable to assume DHTML features existed.
        /// </summary>
        public TrueBrowser()
        {

            // This constructor must emulate the default for the types of browsers
            // we still support. We are motivated not to use page.request because
            // we don't have it. 
            // Currently, that is IE 5.5, not 6.0. But setting it to 6.0 because
            // almost everyone has it.
            fIEB = true;
            fVersion = new Version(6,0);
            fReliableScriptingB = true;
            fSupportsFocusOnTableB = true;
            fSupportsInnerHTMLB = true;
            fSupportsMultilineTooltipB = true;
            fDIVGoodContainerB = true;
            fDIVSupportsStyleVisibilityB = true;
            fDIVSupportsAbsolutePositioningB = true;
            fTABLESupportsStyleWidthB = true;
            fSupportsCustomAttributesB = true;
            fSupportsGetElementByIdB = true;
            fSupportsDocument_AllB = true;
            fSupportsPNGImagesB = true;

             // DetermineProductFeatures - manually assign
            fSupportsPopupsB = true;
            fSupportsPopupCalendarB = true;
            fSupportsCalendarB = true;
            fSupportsContextMenuB = true;
            fSupportsMonthYearPickerB = true;
            fSupportsValidatorsB = true;
        }

        /// <summary>
        /// Looks for pSearch in the lower-cased agent and sets pFlagB when it is found. It also
        /// sets fVersion from the first run of digits and dots after the name. pVersionOffset skips
        /// the separator, for example the space in "msie 6.0" or the two characters after "ice
        /// browser". Characters before the first digit or dot are skipped, and the first other
        /// character after that ends the number. For example "opera 7.11  [en]" yields "7.11".
        /// Returns true on a match so the caller's || chain stops there.
        /// </summary>
        protected bool CheckIt(string pSearch, int pVersionOffset, ref bool pFlagB)
        {
	        string versionstr;

	        int offset = fUserAgent.IndexOf(pSearch);
	        if (offset > -1) {
		        pFlagB = true;
		        versionstr = "";
		        bool end = false;
 		        bool inVersion = false;

                for (int i = offset + pVersionOffset + pSearch.Length;
                    !end && (i < fUserAgent.Length); i++)
                {
                    char c = fUserAgent[i];
                    // For Apple's Fusion browser, version numbers use underscores… properly convert it to a
				    // decimal version.
				    if (inVersion && c == '_') c = '.';
                    if ((c == '.') || ((c >= '0') && (c <= '9')))
                    {
					    versionstr = versionstr + c ;
					    inVersion = true;
				    } else if (inVersion) {
					    end = true;
				    }
			    }
                // Empty parts and parts past the fourth, which Version(string) refuses, are
                // dropped: "7." gives "7" and "1.2.3.4.5" gives "1.2.3.4".
                string[] versionparts = versionstr.Split(new char[] {'.'}, StringSplitOptions.RemoveEmptyEntries);
                versionstr = string.Join(".", versionparts, 0, Math.Min(versionparts.Length, 4));
                if (versionstr != "")
                {
                    // Version(string) needs at least a major and a minor part, so "safari/85"
                    // gives "85", which becomes "85.0".
                    if (versionstr.IndexOf(".") == -1)
                        versionstr += ".0"; // incase its expecting a full number
                    fVersion = new Version(versionstr);
                } else {
                    // A name found with no number after it still counts as a match, at version
                    // 1.0.
                    fVersion = new Version(1,0);
                }
                return true;

	        } else {
	            return false;
	        }
        }

        /// <summary>
        /// Recomputes the derived product features from the capability flags. Every capability
        /// setter calls this, so changing one capability updates popups, calendar, context menu and
        /// month/year picker. It overwrites any value assigned directly to those derived
        /// properties, so assign them after the capabilities. Validators and time arrow buttons are
        /// not recomputed here.
        /// </summary>
        public void DetermineProductFeatures()
        {
            // Popups need reliable scripting, a DIV that can be hidden and absolutely positioned,
            // and some way to find elements, either getElementById or document.all.
            fSupportsPopupsB = fReliableScriptingB && fDIVSupportsStyleVisibilityB && fDIVSupportsAbsolutePositioningB &&
                (fSupportsGetElementByIdB || fSupportsDocument_AllB);

            fSupportsCalendarB = fReliableScriptingB && fSupportsInnerHTMLB && (fSupportsGetElementByIdB || fSupportsDocument_AllB);
            
            // AS of 6/15/2004, this was the same thing as popups.
            fSupportsContextMenuB = fSupportsPopupsB;
            
            fSupportsMonthYearPickerB = fReliableScriptingB && fSupportsInnerHTMLB && 
                (fSupportsGetElementByIdB || fSupportsDocument_AllB);

            // The popup calendar needs both the popup support and the inline calendar support.
            fSupportsPopupCalendarB = fSupportsPopupsB && fSupportsCalendarB;

            // IE 5.0 and 5.1 on Windows are excluded by exact match. An agent string like "msie
            // 5.01" parses to 5.1 and is excluded too, while 5.5 is not.
            if ( fSupportsPopupCalendarB && fIEB && fWindowsB)
            {
                // See if this is IE 5.0 or IE 5.1.
                if (fVersion.CompareTo(new Version(5,0)) == 0 || 
                    fVersion.CompareTo(new Version(5,1)) == 0)
                    fSupportsPopupCalendarB = false;
            }

            // Mac IE 5.2 and later loses both calendar forms, even when every capability flag
            // allows them.
            bool f_ie_5_2plus_mac_B = fMacB && (fIEB && 
                !(fVersion.CompareTo(new Version(5,2)) < 0)); // IE 5.2 and higher, for Mac.

            // Bug In Build 60 on Mac IE causes the calendar not to pop up!!! 
            if (f_ie_5_2plus_mac_B)
            {
                fSupportsCalendarB = false;
                fSupportsPopupCalendarB = false;
            }
        }

    }
}
