using System.Collections.Generic;

namespace VeltaBex
{
    /// <summary>
    /// Used to find call and other extensions in the system by their relative ids. Usually used for Leased line connection.
    /// </summary>
    public interface IOutsideLine
    {
        /// <summary>
        /// Returns identifier of the outside line instance.
        /// </summary>
        string LineId { get; }

        /// <summary>
        /// Returns the list of phone numbers where the extension can receive outside calls at.
        /// </summary>
        /// <returns>List of phone numbers.</returns>
        IEnumerable<string> GetPhoneNumbers();
    }
}
