namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// UI Class that holds an ID-Value pair. Both can be of any type.
    /// </summary>
    /// <typeparam name="T_ID">Any type can be used.</typeparam>
    /// <typeparam name="T_Value">Any type can be used.</typeparam>
    public class IdValuePair<T_ID, T_Value>
    {
        #region Private Fields

        /// <summary>
        /// Internal Storage for the Id
        /// </summary>
        private T_ID _id;

        /// <summary>
        /// Internal Storage for the value
        /// </summary>
        private T_Value _value;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets the ID.
        /// </summary>
        public T_ID Id
        {
            get
            {
                return this._id;
            }

            private set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public T_Value Value
        {
            get
            {
                return this._value;
            }

            private set
            {
                this._value = value;
            }
        }
        #endregion Public Properties

        #region c'tors

        /// <summary>
        /// Initializes a new instance of the <see cref="IdValuePair&lt;T_ID, T_Value&gt;"/> class.
        /// </summary>
        /// <param name="id">The id, which might help you to identify a certain value.</param>
        /// <param name="value">The value.</param>
        public IdValuePair(T_ID id, T_Value value)
        {
            this._id = id;
            this._value = value;
        }

        #endregion c'tors

        #region Public Methods

        #region object overrides
        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if ids are equal false otherwise.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Pairs with a different generic type never compare equal, even when their ids match.
            IdValuePair<T_ID, T_Value> other = obj as IdValuePair<T_ID, T_Value>;
            if (null != other)
            {
                // Use Ids of the pairs as keys to find out if the pair can be considered as equal.
                if (null != other.Id)
                {
                    if (other.Id.Equals(this.Id))
                    {
                        return true;
                    }
                }
                else if ((null == other.Id) && (null == this.Id))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Matches Equals, since all pairs with a null id are equal to each other and share
            // hash 0.
            if (null == this.Id)
            {
                return 0;
            }

            return this.Id.GetHashCode();
        }
        #endregion object overrides

        /// <summary>
        /// Check if the list contains a pair with the given ID.
        /// </summary>
        /// <param name="pairList">The pair list, to search in.</param>
        /// <param name="id">The ID, to search for.</param>
        /// <returns>True, if such an ID-Value pair is in the list of ID-Value pairs.</returns>
        public static bool Contains(IEnumerable<IdValuePair<T_ID, T_Value>> pairList, T_ID id)
        {
            // Throws on a null list; a null id on any pair in the list throws when Equals is
            // called on it.
            foreach (IdValuePair<T_ID, T_Value> pair in pairList)
            {
                if (pair.Id.Equals(id))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // A null id or value is formatted as an empty string between the quotes.
            return string.Format("ID='{0}' Value='{1}'", this.Id, this.Value);
        }

        #endregion Public Methods

    }
}
