using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using GarlaNia.ObviVia;


namespace GarlaNia.PopupBaseClasses
{
    /// <summary>
    /// PopupBasePanel encapsulates a Panel and additional
    /// properties to apply CSS2 Position Properties.
    /// If you never set CSS2 Position Properties, there is no impact on
    /// your client HTML.
    /// If you do set them, the Style object is updated with those
    /// styles during rendering.
    /// </summary>
    public class PopupBasePanel : Panel, IPopupBasePanel, ITrueBrowser
    {
    #region Properties
        /// <summary>
        ///  Sets the style 'position' to the panel enclosing the popups in
        ///  Internet Explorer.
        /// </summary>
        [Category("Layout"), Description("Determines the setting of the style sheet attribute 'Position'.")]
        [DefaultValue(Positioning.Default)]
        public Positioning xPositioning {
            get{ return fPositioning;}
            set{ fPositioning = value;}
        }
        /// <summary>
        /// Sets the style 'top' to the panel enclosing the popups in
        /// Internet Explorer.
        /// </summary>
        [Category("Layout"), DefaultValue( typeof(Unit), "")]
        [Description("The top position when xPositioning is Relative or Absolute.")]
        public Unit xTop {
            get{ return fTop;}
            set{ fTop = value;}
        } // xTop
        /// <summary>
        /// Sets the style 'left' to the panel enclosing the popups in
        /// Internet Explorer.
        /// </summary>
        [Category("Layout"), DefaultValue(typeof(Unit), "")]
        [Description("The left position when xPositioning is Relative or Absolute.")]
        public Unit xLeft {
            get{ return fLeft;}
            set{ fLeft = value;}
        } // xLeft
        /// <summary>
        /// Sets the style 'zIndex' to the panel enclosing the popups in
        /// Internet Explorer.
        /// </summary>
        [Category("Layout"), DefaultValue(0)]
        [Description("The z-order position when xPositioning is Relative or Absolute.")]
        public int xZOrder {
            get{ return fZOrder;}
            set{ fZOrder = value;}
        }

        /// <summary>
        /// Determines if the popup display is initiallly visible.
        /// For popups that display over controls, this should be false to avoid
        /// a brief appearances of the popup in the browser when the web page initially loads.
        /// </summary>
        [DefaultValue (true), Browsable (false)]
        [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        public virtual bool xInitiallyVisibleB {
            get{ return fInitiallyVisibleB;}
            set{ fInitiallyVisibleB = value;}
        }


        /// <summary>
        /// A TrueBrowser instance that describes the browser that this component is running within.
        /// </summary>
        [Browsable (false)]
        [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        public TrueBrowser xTrueBrowser{
            get {
                // Worked out once, on first use, then cached; Page must be available by then.
                if (fTrueBrowser == null)
                    fTrueBrowser = CommonFunctions.GetTrueBrowser (Page);
                return fTrueBrowser;
            }
        }
    #endregion


    protected bool fInDesignModeB = false;
    protected Positioning fPositioning = Positioning.Default;
    protected Unit fTop = Unit.Empty;
    protected Unit fLeft = Unit.Empty;
    protected int fZOrder = 0;
    protected bool fInitiallyVisibleB = true;
    protected TrueBrowser fTrueBrowser = null;

    #region Methods and Events

        /// <summary>
        /// Applies the CSS Positioning properties if they're present.
        /// Always call this before you render the HTML
        /// </summary>
        protected void ApplyPositioning( ) {
            // Does nothing in design mode or when positioning is Default, so Style keeps whatever
            // the user set.
            if (fInDesignModeB == false && fPositioning != Positioning.Default)  {
                // clean out any existing values, in case the user set this through Style.
                object[] oCSSKeys = new object[Style.Count];
                Style.Keys.CopyTo (oCSSKeys,0);
                for (int j = 0; j < oCSSKeys.Length; j++) {
                    string sName = oCSSKeys[j].ToString ().ToLower();
                    if (sName == "position" || sName == "top" || sName == "left" || sName == "z-index")
                        Style.Remove (oCSSKeys[j].ToString());
                }
                // now put them in place
                Style["position"] = fPositioning.ToString().ToLower();
                if (!fTop.IsEmpty)
                    Style["top"] = fTop.ToString().ToLower();
                if (!fLeft.IsEmpty)
                    Style["left"] = fLeft.ToString().ToLower();
                // Zero or a negative value writes no z-index, so the browser's default stacking
                // applies.
                if (fZOrder > 0)
                    Style["z-index"] = fZOrder.ToString ();
            }
        } // ApplyPositioning

        /// <summary>
        /// Sets up fTrueBrowser.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Reading xTrueBrowser fills fTrueBrowser from Page before Render needs it; the local
            // value itself is not used.
            TrueBrowser oBr = xTrueBrowser;
            base.CreateChildControls ();
        } // CreateChildControls

        /// <summary>
        /// Adds positioning to the DIV if set and calls the base class.
        /// </summary>
        /// <param name="e">Event Args represesting the prerender step.</param>
        protected override void OnPreRender(System.EventArgs e) {
            // Positioning runs after base.OnPreRender and before rendering, so the CSS values are
            // in Style when the tag is written.
            base.OnPreRender (e);
            ApplyPositioning ();
            // Hidden through visibility rather than Visible=false, so the DIV is still sent to the
            // browser and script can show it later.
            if (!fInitiallyVisibleB)
                Style["visibility"] = "hidden";

            // jscript relies on IsPopup="false" for a resting DIV that is not a popup.
            // Always written as "true" or "false"; a panel that starts visible is marked
            // IsPopup="false".
            Attributes["IsPopup"] = (!fInitiallyVisibleB).ToString().ToLower();
        } // OnPreRender

        /// <summary>
        /// Render the panel's tags (DIV or SPAN).
        /// But if the writer is Html32 and we know the browser supports DIVs, use this
        /// Render method to get the DIVs.
        /// This was done to support IE4.
        /// </summary>
        /// <param name="pWriter">HtmlTextWriter used to render the tags.</param>
        protected override void Render(HtmlTextWriter pWriter) {
            // Swaps an Html32TextWriter for a plain HtmlTextWriter on the same output so the panel
            // renders as a DIV when the browser handles DIVs well. fTrueBrowser is read directly
            // here, so it must already be set, which CreateChildControls does.
            if (pWriter is System.Web.UI.Html32TextWriter && fTrueBrowser.xDIVGoodContainerB)  {
                // base behavior based on "this Panel might be in a table".  Here we know better.
                HtmlTextWriter oWriter = new HtmlTextWriter(pWriter.InnerWriter);
                try {
                    base.Render(oWriter);
                }
                finally {
                    // Flushes the buffered output into the shared inner writer, then detaches it
                    // so the temporary writer no longer holds the page's output stream.
                    oWriter.Flush();
                    oWriter.InnerWriter = null;
                }
            }
            else  {
                base.Render(pWriter);
            }
        } // Render

        #endregion


    } // PopupBasePanel
}
