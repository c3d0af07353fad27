using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarlaNia.UITypeEditorClasses
{
	/// <summary>
	/// A drop down list of the IDs of the controls in the designer whose types the subclass supports.
	/// </summary>
	public abstract class BaseControlTypeEditor : BaseDropDownListTypeEditor
	{
		private ArrayList fSupportedTypes = null;

		/// <summary>
		/// Calls AddSupportedType for each type of control that the list offers.
		/// </summary>
		protected abstract void DefineSupportedTypes();

		protected void AddSupportedType(Type pType)
		{
			fSupportedTypes.Add(pType);
		}

		/// <summary>
		/// Adds the ID of each control of a supported type, other than the one being edited.
		/// </summary>
		protected override void FillInList(ITypeDescriptorContext pContext,
			IServiceProvider pProvider,
			ListBox pListBox)
		{
			if (fSupportedTypes == null)
			{
				fSupportedTypes = new ArrayList();
				DefineSupportedTypes();
			}
			foreach (IComponent vComponent in pContext.Container.Components)
			{
				if (vComponent != pContext.Instance && fSupportedTypes.Contains(vComponent.GetType()))
					pListBox.Items.Add(((System.Web.UI.Control)vComponent).ID);
			}
		}
	}
}
