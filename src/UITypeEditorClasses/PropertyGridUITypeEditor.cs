/*
 * Provides a design-time editor that opens a modal dialog holding a PropertyGrid, so an
 * object-valued property can be edited as a whole. It also provides a converter that shows a fixed
 * prompt in the grid cell, and the dialog form itself. EditValue builds the form and titles it
 * from the property name and the value's type name. It puts the value in the grid, raises the
 * changing and changed notices around the dialog, and returns the value. The form's buttons set
 * DialogResult, which ends ShowDialog.
 */
using System;
using System.ComponentModel;

namespace GarlaNia.UITypeEditorClasses {
  #region PropertyGridUITypeEditor - handles the Design-Time editor
  ///********************************************************************************
  /// <summary>
  /// Implements the UITypeEditor to provide the PropertyGrid editor
  /// Use this class as an attribute like this:
  ///  [Editor(typeof(PropertyGridUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
  /// </summary>
  public class PropertyGridUITypeEditor: System.Drawing.Design.UITypeEditor
  {
    /// <summary>
    /// Set only while EditValue runs; the finally block clears it even when the dialog throws.
    /// </summary>
    private System.Windows.Forms.Design.IWindowsFormsEditorService fEdSvc = null;


    public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext pContext) 
    {
      // Without an instance the base style applies, so the dialog is offered only when there is an
      // object to edit.
      if (pContext != null && pContext.Instance != null)
      {
        return System.Drawing.Design.UITypeEditorEditStyle.Modal;
      }
      return base.GetEditStyle(pContext);
    } // GetEditStyle

    public override object EditValue(System.ComponentModel.ITypeDescriptorContext pContext, System.IServiceProvider pProvider, object pValue)
    {
      // Without a context, instance or provider, the value is returned unchanged.
      if (pContext != null && pContext.Instance != null && pProvider != null)
      {
        try
        {
          fEdSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)
              pProvider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
          // The dialog opens only when the host supplies the editor service; otherwise pValue
          // comes back as given.
          if (fEdSvc != null)
          {
            PropertyGridForm lForm = new PropertyGridForm();
            // Fills the template "Properties for {0} (class: {1})" with the property name and the
            // value's runtime type name, e.g. property Options holding a MyOptions gives
            // "Properties for Options (class: MyOptions)".
            lForm.Text = string.Format(lForm.Text, pContext.PropertyDescriptor.Name, pValue.GetType().Name);
            lForm.propertyGrid1.SelectedObject = pValue;

            // The changing notice is raised before the dialog opens. The grid edits the object in
            // place, so the changed notice is raised however the dialog closes.
            pContext.OnComponentChanging();
            if (lForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
              pValue = lForm.propertyGrid1.SelectedObject;
            }
            pContext.OnComponentChanged();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            lForm.Dispose();
          }
        }
        finally
        {
          fEdSvc = null;
        }
      }//if

      return pValue;
    }

  } // class
  #endregion

  #region PropertyGridTypeConverter - tells the property editor how to display
  /// <summary>
  /// A TypeConverter class to use with PropertyGridUITypeEditor
  /// </summary>
  public class PropertyGridTypeConverter: TypeConverter
  {
    public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture, object pValue, Type pDestinationType) 
    {    
			// Any conversion to string yields the prompt, whatever the value; other targets use
			// the base converter.
			if (pDestinationType == typeof(string)) {
        return "Click here to edit";
      } else {
        return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
    }

  } // class
  #endregion

  #region PropertyGridForm - editor for PropertyGridUITypeEditor
  /// <summary>
  /// Summary description for PropertyGridForm.
  /// </summary>
  public class PropertyGridForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// Public so that EditValue can set and read SelectedObject.
    /// </summary>
    public System.Windows.Forms.PropertyGrid propertyGrid1;
    private System.Windows.Forms.Button OKButton;
    private System.Windows.Forms.Button CancelBtn;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// InitializeComponent makes OKButton the AcceptButton and CancelBtn the CancelButton, so Enter
    /// and Esc work as OK and Cancel.
    /// </summary>
    public PropertyGridForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
        this.OKButton = new System.Windows.Forms.Button();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // propertyGrid1
        // 
        this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.propertyGrid1.CommandsVisibleIfAvailable = true;
        this.propertyGrid1.LargeButtons = false;
        this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
        this.propertyGrid1.Location = new System.Drawing.Point(0, 2);
        this.propertyGrid1.Name = "propertyGrid1";
        this.propertyGrid1.Size = new System.Drawing.Size(636, 288);
        this.propertyGrid1.TabIndex = 0;
        this.propertyGrid1.Text = "propertyGrid1";
        this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
        this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
        // 
        // OKButton
        // 
        this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.OKButton.Location = new System.Drawing.Point(462, 300);
        this.OKButton.Name = "OKButton";
        this.OKButton.TabIndex = 1;
        this.OKButton.Text = "OK";
        this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(556, 300);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.TabIndex = 2;
        this.CancelBtn.Text = "Cancel";
        this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
        // 
        // PropertyGridForm
        // 
        this.AcceptButton = this.OKButton;
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.CancelButton = this.CancelBtn;
        this.ClientSize = new System.Drawing.Size(636, 330);
        this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                      this.CancelBtn,
                                                                      this.OKButton,
                                                                      this.propertyGrid1});
        this.Name = "PropertyGridForm";
        this.Text = "Properties for {0} (class: {1})";
        this.ResumeLayout(false);

    }
    #endregion

    private void OKButton_Click(object sender, System.EventArgs e)
    {
      // Setting DialogResult on a modal form closes it, and ShowDialog returns OK, the only result
      // for which EditValue reads the grid's object back.
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    private void CancelBtn_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    }
  } // class
  #endregion

} // namespace
