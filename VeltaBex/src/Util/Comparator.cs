using System;

using VeltaBex.GUI.Extension;

using EltaTor.Templates.Grid;

namespace VeltaBex.Util {
	public class Comparator {
		/// <summary>
		/// Tries to compare to Extensions. If we dont work with numbers, we use 
		/// the normal string comparing method from .NET
		/// </summary>
		public static int ExtensionComparator(IGridControlItem x, IGridControlItem y) {
			int xTemp, yTemp;
			// Numeric order only when both IDs parse as int, so "9" sorts before "10".
			if (int.TryParse(x.ID, out xTemp) && int.TryParse(y.ID, out yTemp)) {
				// number based
				if (xTemp < yTemp) {
					// Explicit comparisons avoid the overflow that subtracting two large ints
					// could cause.
					return -1;
				} else if (yTemp < xTemp) {
					return 1;
				}

				return 0;
			}

			// string based
			return String.Compare(x.ID, y.ID, StringComparison.InvariantCulture);
		}

		/// <summary>
		/// Tries to compare to Extensions. If we dont work with numbers, we use 
		/// the normal string comparing method from .NET
		/// </summary>
		public static int ExtensionInfoComparator(ExtensionInfo x, ExtensionInfo y) {
			int xTemp, yTemp;
			if (int.TryParse(x.Id, out xTemp) && int.TryParse(y.Id, out yTemp)) {
				// number based
				if (xTemp < yTemp) {
					return -1;
				} else if (yTemp < xTemp) {
					return 1;
				}

				return 0;
			}

			// string based
			return String.Compare(x.Id, y.Id, StringComparison.InvariantCulture);
		}
	}
}
