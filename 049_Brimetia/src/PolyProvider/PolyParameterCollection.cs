/*
 * Keeps a command's parameters in a list whose order is the order they are added or inserted. The
 * DbParameterCollection members that take an object or a DbParameter cast it to PolyParameter, so
 * any other parameter type throws InvalidCastException. The name lookups use the first exact,
 * case-sensitive match. A name that is not found gives -1, which the indexer-based members pass on
 * to List<T>, which throws ArgumentOutOfRangeException. ToArray hands the parameters on in the
 * form the message writer takes.
 */
namespace Brimetia.PolyProvider
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Common;
    using Brimetia.PolyAPI;

    /// <summary>
    /// The parameters of a <see cref="PolyCommand"/>, sent with the statement in their order.
    /// </summary>
    public class PolyParameterCollection : DbParameterCollection
    {
        private List<PolyParameter> m_params = new List<PolyParameter>();

        public PolyParameterCollection()
        {
        }

        /// <summary>
        /// Builds the collection from the parameter descriptions of a statement reply.
        /// </summary>
        internal PolyParameterCollection(object[] parameters)
        {
            // Each element must be a PolyParameter, or the cast throws partway through and the
            // collection is left partly built.
            foreach (object p in parameters)
            {
                m_params.Add((PolyParameter)p);
            }
        }

        /// <summary>
        /// The parameters in the form the message writer takes them.
        /// </summary>
        public IPolyParam[] ToArray()
        {
            // Returns a new array, so later changes to the collection do not reach it. Through
            // array covariance it is a PolyParameter array typed as IPolyParam[], so storing any
            // other IPolyParam in it throws ArrayTypeMismatchException.
            return m_params.ToArray();
        }

        public override int Add(object value)
        {
            m_params.Add((PolyParameter)value);
            // The new parameter is always last, so its index is Count - 1. For example, adding to
            // two parameters returns 2.
            return m_params.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                // Items go through Add one by one, so an element of the wrong type throws after
                // the earlier elements have already been added.
                Add(value);
            }
        }

        public override void Clear()
        {
            m_params.Clear();
        }

        public override bool Contains(object value)
        {
            return m_params.Contains(value as PolyParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)m_params).CopyTo(array, index);
        }

        public override int Count
        {
            get { return m_params.Count; }
        }

        public override IEnumerator GetEnumerator()
        {
            return m_params.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return m_params.IndexOf(value as PolyParameter);
        }

        public override int IndexOf(string parameterName)
        {
            // Uses ordinal equality, so "@Id" and "@id" are different names. If no parameter has
            // the name, the result is -1.
            return m_params.FindIndex(p => p.ParameterName == parameterName);
        }

        public override void Insert(int index, object value)
        {
            m_params.Insert(index, (PolyParameter)value);
        }

        public override void Remove(object value)
        {
            m_params.Remove(value as PolyParameter);
        }

        public override void RemoveAt(int index)
        {
            m_params.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            // For an unknown name the index is -1, and List.RemoveAt throws
            // ArgumentOutOfRangeException.
            RemoveAt(IndexOf(parameterName));
        }

        public override object SyncRoot
        {
            get { return ((ICollection)m_params).SyncRoot; }
        }

        protected override DbParameter GetParameter(int index)
        {
            return m_params[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            // Same as RemoveAt: an unknown name throws instead of returning null.
            return m_params[IndexOf(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            m_params[index] = (PolyParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            m_params[IndexOf(parameterName)] = (PolyParameter)value;
        }
    }
}
