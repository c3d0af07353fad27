using System;
using System.Collections;

namespace GarlaNia.CollectionsLibrary
{
	/// <summary>
	/// An ArrayList that keeps its items sorted: Add inserts each item at its sorted position.
	/// </summary>
	public class AutoSortArrayList : ArrayList
	{
		private IComparer fComparer;
		private bool fDuplicatesAllowedB = false;

		/// <summary>
		/// Sorts with the given comparer.
		/// </summary>
		public AutoSortArrayList(IComparer pComparer)
		{
			fComparer = pComparer;
		}

		/// <summary>
		/// Sorts by the items' own IComparable.
		/// </summary>
		public AutoSortArrayList(bool pDuplicatesAllowedB)
		{
			fComparer = Comparer.Default;
			fDuplicatesAllowedB = pDuplicatesAllowedB;
		}

		/// <summary>
		/// When false, Add ignores an item equal to one already in the list.
		/// </summary>
		public bool xDuplicatesAllowedB
		{
			get { return fDuplicatesAllowedB; }
			set { fDuplicatesAllowedB = value; }
		}

		/// <summary>
		/// Inserts the item at its sorted position. Returns that position, or -1 when the item
		/// was not added because an equal one is held and duplicates are not allowed.
		/// </summary>
		public override int Add(object pValue)
		{
			int vPos = base.BinarySearch(pValue, fComparer);
			if (vPos >= 0)
			{
				if (!fDuplicatesAllowedB)
					return -1;
			}
			else
				vPos = ~vPos;
			base.Insert(vPos, pValue);
			return vPos;
		}

		/// <summary>
		/// Compares with the list's comparer.
		/// </summary>
		public override bool Contains(object pItem)
		{
			return base.BinarySearch(pItem, fComparer) >= 0;
		}
	}
}
