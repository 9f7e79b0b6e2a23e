using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Diese Klasse enthält die Informationen einer aufgetretenen Exception, um sie, durch 
    /// Ausnutzung des globalen Exception-Handlers den Entwicklern bequem anzeigen zu können.
    /// </summary>
    public class ExceptionData
    {
        /// <summary>
        /// Die eigentliche Exception
        /// </summary>
        public Exception InnermostException;
        /// <summary>
        /// Die genauen Informationen zur Exception
        /// </summary>
        public string DetailedInformation;

        /// <summary>
        /// Internal, so only this assembly can create instances; callers receive them filled in
        /// rather than building their own.
        /// </summary>
        internal ExceptionData()
        { }

        /// <summary>
        /// Die tiefste Exception-Ebene
        /// </summary>
        public string InnermostMessage
        {
            get
            {
                // Returns an empty string instead of null when no exception is stored, so display
                // code can use the text directly.
                if (this.InnermostException == null || this.InnermostException.Message == null)
                {
                    return string.Empty;
                }

                return this.InnermostException.Message;
            }
        }
    }
}
