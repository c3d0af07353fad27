using System;
using System.Web.UI;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Web.UI.Design;
using System.Drawing.Design;

namespace GarlaNia.UITypeEditorClasses
{
	public abstract class BaseDropDownListTypeEditor : UITypeEditor
	{
		/// <summary>
		/// Fills in the ListBox with the items that can be selected.
		/// </summary>
		/// <param name="pContext">The type descriptor context of the property being edited.</param>
		/// <param name="pProvider">The service provider for the control.</param>
		/// <param name="pListBox">The ListBox control to fill in.</param>
		protected abstract void FillInList(ITypeDescriptorContext pContext,
			IServiceProvider pProvider,
			ListBox pListBox);


		/// <summary>
		/// Provides the Editor Style for UI TypeEditor, we select DropDown
		/// </summary>
		/// <param name="pContext"></param>
		/// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext pContext)
		{
			// Without a context instance the base style is used. EditValue then returns the value
			// unchanged in the same case.
			if (pContext != null && pContext.Instance != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}
			else
			{
				return base.GetEditStyle(pContext);
			}
		}


		/// <summary>
		/// Shows a drop down ListBox filled in by FillInList and returns the item selected in it.
		/// </summary>
		/// <param name="pContext"></param>
		/// <param name="pProvider"></param>
		/// <param name="pValue"></param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue)
		{
			if(pContext != null && pContext.Instance != null && pProvider != null)
			{
				try
				{
					// Held in a field so List_Click can close the drop down. It is cleared in the
					// finally block so no service is kept between edits.
					fEdSvc = (IWindowsFormsEditorService)pProvider.GetService(typeof(IWindowsFormsEditorService));
					
					ListBox lb = new ListBox();
					lb.Click += new EventHandler(List_Click);
					FillInList(pContext, pProvider, lb);

					lb.SelectedItem = pValue;
					// DropDownControl blocks until the drop down closes, so SelectedItem
					// afterwards holds the user's choice.
					fEdSvc.DropDownControl(lb);
					pValue = lb.SelectedItem;
					lb.Dispose();
					return pValue;
				}
				finally
				{
					fEdSvc = null;
				}
			}
			else
			{
				return pValue;
			}
		}

		/// <summary>
		/// Handles clicking on the list by closing the drop down.
		/// </summary>
		/// <param name="pSender"></param>
		/// <param name="pArgs"></param>
		protected void List_Click(object pSender, EventArgs pArgs)
		{

			// Clicks can only arrive while DropDownControl is open, and fEdSvc is set during that
			// time.
			fEdSvc.CloseDropDown();
		}

		private IWindowsFormsEditorService fEdSvc = null;
	}
}
