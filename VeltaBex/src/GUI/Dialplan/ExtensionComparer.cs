/*
 * Orders extensions by Id alphabetically, ignoring case, using ordinal character comparison.
 */
using System;
using System.Collections.Generic;
using VeltaBex.GUI.Extension;

namespace VeltaBex.GUI.Dialplan
{
	public class ExtensionComparer : IComparer<ExtensionInfo>
	{
		public int Compare(ExtensionInfo x, ExtensionInfo y)
		{
			return String.Compare(x.Id, y.Id, StringComparison.OrdinalIgnoreCase);
		}
	}
}
