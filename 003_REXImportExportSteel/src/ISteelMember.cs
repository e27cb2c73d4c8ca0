using System;

using REX.Common.Geometry;

namespace REX.ImportExport.Steel
{
    #region MemberBase
    /// <summary>
    /// Declares  functions that should be implemented by all member objects
    /// </summary>
    public interface ISteelMember
    {
        /// <summary>
        /// Each operation reports success as a bool instead of throwing.
        /// </summary>
        bool CreateElement();
        bool UpdateElement();
        bool UpdateInfo();
        bool DeleteElement();
        bool DeleteInfo();
        /// <summary>
        /// Untyped so each host can supply its own element and id types.
        /// </summary>
        Object Element { get; }
        object ElementId { get; set; }
    }
    #endregion
}
