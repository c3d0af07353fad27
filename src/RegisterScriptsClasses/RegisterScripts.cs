using System;
using System.Collections;
using System.Web.UI;

namespace GarlaNia.RegisterScriptsClasses
{
	/// <summary>
	/// Registers client scripts for the controls. Client script blocks are held per page with an order
	/// and written to the page's ClientScript in ascending order (equal orders in the order they were
	/// registered) when the page raises PreRenderComplete. Startup scripts go straight to the page.
	/// </summary>
	public static class RegisterScripts
	{
		private const string cBlocksKey = "GarlaNia.RegisterScripts";

		private class ScriptBlock
		{
			public string fKey;
			public string fScript;
			public bool fAddScriptTagsB;
			public int fOrder;
		}

		/// <summary>
		/// Makes sure that the blocks registered for the control's page are written to it.
		/// </summary>
		public static void PrepareControl(Control pControl)
		{
			GetBlocks(pControl.Page);
		}

		public static bool IsClientScriptBlockRegistered(Page pPage, string pKey)
		{
			foreach (ScriptBlock vBlock in GetBlocks(pPage))
				if (vBlock.fKey == pKey)
					return true;
			return false;
		}

		public static bool IsStartupScriptRegistered(Page pPage, string pKey)
		{
			return pPage.ClientScript.IsStartupScriptRegistered(typeof(RegisterScripts), pKey);
		}

		/// <summary>
		/// Registers a script that already holds its script tags, ahead of every ordered block.
		/// </summary>
		public static void RegisterClientScriptBlock(Page pPage, string pKey, string pScript)
		{
			RegisterClientScriptBlock(pPage, pKey, pScript, false, 0);
		}

		/// <summary>
		/// Registers a script block. Lower pOrder values are written first. A key already registered is ignored.
		/// </summary>
		public static void RegisterClientScriptBlock(Page pPage, string pKey, string pScript, bool pAddScriptTagsB, int pOrder)
		{
			if (IsClientScriptBlockRegistered(pPage, pKey))
				return;
			ScriptBlock vNew = new ScriptBlock();
			vNew.fKey = pKey;
			vNew.fScript = pScript;
			vNew.fAddScriptTagsB = pAddScriptTagsB;
			vNew.fOrder = pOrder;

			ArrayList vBlocks = GetBlocks(pPage);
			int vPos = vBlocks.Count;
			while (vPos > 0 && ((ScriptBlock)vBlocks[vPos - 1]).fOrder > pOrder)
				vPos--;
			vBlocks.Insert(vPos, vNew);
		}

		public static void RegisterStartupScript(Page pPage, string pKey, string pScript, bool pAddScriptTagsB)
		{
			GetBlocks(pPage);
			pPage.ClientScript.RegisterStartupScript(typeof(RegisterScripts), pKey, pScript, pAddScriptTagsB);
		}

		/// <summary>
		/// Returns the page's list of blocks, creating it and attaching the handler that writes it once.
		/// </summary>
		private static ArrayList GetBlocks(Page pPage)
		{
			ArrayList vBlocks = (ArrayList)pPage.Items[cBlocksKey];
			if (vBlocks == null)
			{
				vBlocks = new ArrayList();
				pPage.Items[cBlocksKey] = vBlocks;
				pPage.PreRenderComplete += new EventHandler(Page_PreRenderComplete);
			}
			return vBlocks;
		}

		private static void Page_PreRenderComplete(object pSender, EventArgs pArgs)
		{
			Page vPage = (Page)pSender;
			foreach (ScriptBlock vBlock in GetBlocks(vPage))
				vPage.ClientScript.RegisterClientScriptBlock(typeof(RegisterScripts), vBlock.fKey, vBlock.fScript, vBlock.fAddScriptTagsB);
		}
	}
}
