using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Returns object, so callers must cast the encoded result themselves.
    /// </summary>
    public interface ICopyPasteEncode
    {
        /// <summary>
        ///  Encode to a SmartlabCopyPasteObject
        /// </summary>
        /// <returns></returns>
        object EncodeToObject();
    }
}
