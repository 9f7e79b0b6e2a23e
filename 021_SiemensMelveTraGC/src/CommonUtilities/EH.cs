using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Class to allow simple check preconditions that throw an exception if its not
    ///
    /// Usage: using (EH eh = new EH(this.Logging))
    /// {
    /// 	eh.Check_NotNull(basePoint, "basePoint");
    /// }
    /// </summary>
    public class EH : IDisposable
    {
        /// <summary>
        /// Only stored and exposed; none of the shown checks write to it.
        /// </summary>
        private Logging _EventLogger;

        #region Context
        /// <summary>
        /// Gets the logger.
        /// </summary>
        public Logging Logger {
            get {
                return _EventLogger;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EH"/> class.
        /// </summary>
        /// <param name="logging">Logger logger.</param>
        public EH(Logging logging) {
            _EventLogger = logging;
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose() {
        }

        /// <summary>
        /// Leaves this instance.
        /// </summary>
        public void Exit() {
        }

        /// <summary>
        /// Checks if an object is null.
        /// </summary>
        /// <param name="check">Object to check.</param>
        /// <param name="checkName">Name of the variable.</param>
        public void Check_NotNull(object check, string checkName) {
            string text = string.Empty;

            // Only null is rejected, so empty strings and default values pass.
            if (check == null) {
                text = text + "\nCheck Info = " + checkName;
                text = text + "\nCheck is null = " + (check == null).ToString();
                // A plain Exception carrying the parameter name, so callers cannot catch it by a
                // narrower type.
                throw new Exception(text);
            }
        }
    }
}
