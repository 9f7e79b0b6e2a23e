/*
 * Walks an exception's InnerException chain. It can return the deepest exception, or build a text
 * report of every level's message and stack trace together with that deepest exception.
 */
using System;
using System.Text;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public class ExceptionHelper
    {
        /// <summary>
        /// Recurses until it reaches an exception with no inner exception; a null input gives null.
        /// </summary>
        public static Exception GetInnermostException(Exception ex) {
            if (ex == null) {
                return null;
            }
            else if (ex.InnerException == null) {
                return ex;
            }
            else {
                return GetInnermostException(ex.InnerException);
            }
        }

        public static ExceptionData GetExceptionData(Exception ex) {
            StringBuilder description = new StringBuilder(4000);
            // A null exception still produces a report, containing only the header line, and a
            // null InnermostException.
            string errorType = ex != null ? ex.GetType().ToString() : "null";
            description.AppendFormat("An exception of type {0} was thrown.", errorType);
            description.AppendLine();
            return new ExceptionData() {
                InnermostException = AddExceptionsToDescription(ex, 0, ref description),
                DetailedInformation = description.ToString()
            };
        }

        /// <summary>
        /// Appends one numbered section per level, with the outermost exception as level 0, and
        /// returns the last exception reached. For example, a wrapper around an IOException
        /// produces levels 0 and 1 and returns the IOException.
        /// </summary>
        private static Exception AddExceptionsToDescription(Exception ex, int level, ref StringBuilder description) {
            if (ex != null) {
                description.AppendLine();
                description.AppendLine("---- Exception Level " + level);
                description.AppendLine();
                description.AppendLine(ex.Message);
                description.AppendLine();
                description.AppendLine(ex.StackTrace);
            }
            if (ex != null && ex.InnerException != null) {
                return AddExceptionsToDescription(ex.InnerException, ++level, ref description);
            }

            return ex;
        }
    }
}
