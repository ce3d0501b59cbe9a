/*
 * Enumerates three replacement-match modes, each with a fixed numeric value.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Solmetia.WinApp.IronLivetube
{
    public enum ReplacementMatch
    {
        /// <summary>
        /// Zero, so an unset ReplacementMatch defaults to ToText.
        /// </summary>
        ToText = 0,
        ExceptText = 1,
        All = 2
    }
    
}
