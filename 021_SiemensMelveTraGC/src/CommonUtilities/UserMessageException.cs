using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// This exception is thrown, when a user makes an input error
    /// on the UI.
    /// It contains a user message which used for UI
    /// If these exceptions goes to uppter levels (from DAL to BLL or from BLL to UI)
    /// it should not be catched.
    /// </summary>
    public class UserMessageException : Exception
    {
        private string _userMessage;
        public string UserMessage { get { return _userMessage; } }

        public UserMessageException(string userMessage)
            : base(userMessage)
        {
            _userMessage = userMessage;
        }

        /// <summary>
        /// Message holds technicalDetails here, while UserMessage keeps the text for the UI.
        /// </summary>
        public UserMessageException(string userMessage, string technicalDetails)
            : base(technicalDetails)
        {
            _userMessage = userMessage;
        }

        public UserMessageException(string userMessage, Exception innerException)
            : base(userMessage, innerException)
        {
            _userMessage = userMessage;
        }

        /// <summary>
        /// Walks the InnerException chain and returns the first match, or null if none. ex itself
        /// must not be null.
        /// </summary>
        public static UserMessageException Find(Exception ex)
        {
            if (ex is UserMessageException)
            {
                return ex as UserMessageException;
            }

            if (ex.InnerException != null)
            {
                return Find(ex.InnerException);
            }

            return null;
        }
    }
}
