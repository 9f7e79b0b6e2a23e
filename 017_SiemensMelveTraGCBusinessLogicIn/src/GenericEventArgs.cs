using System;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Carries a changed value together with the kind of change (update, insert or delete).
    /// </summary>
    public class GenericEventArgs<Type> : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets the type of the active data notification.
        /// </summary>
        public ActiveDataNotificationType NotificationType { get; private set; }

        /// <summary>
        /// Gets the variable value object.
        /// </summary>
        public Type ValueObject { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericEventArgs&lt;Type&gt;"/> class.
        /// </summary>
        /// <param name="valueObject">The variable value object.</param>
        /// <param name="notificationType">The type of the active data notification.</param>
        public GenericEventArgs(Type valueObject, ActiveDataNotificationType notificationType)
        {
            ValueObject = valueObject;
            NotificationType = notificationType;
        }

        #endregion
    }
}
