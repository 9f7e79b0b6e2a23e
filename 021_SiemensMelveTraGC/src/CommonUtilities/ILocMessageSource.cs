/*
 * Looks up localized message text by key. The result comes back as a bool, with the found text
 * written through the ref parameter.
 */
using System.Diagnostics.CodeAnalysis;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Interface for Loc Messages 
    /// </summary>
    
    public interface ILocMessageSource
    {
        /// <summary>
        /// The attribute only silences a spelling rule for "Loc"; it has no runtime effect.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Loc", Justification = "fixed name (Logcheck)")]
        bool LookupMessageId( string key, ref string value );
    }
}
