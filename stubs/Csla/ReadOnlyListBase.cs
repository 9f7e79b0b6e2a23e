// Replacement for the CSLA .NET 3.x framework (not served here): ReadOnlyListBase<T, C>, a list the
// user can not change; it is filled by its own data portal methods.
using System;
using System.Linq;
using Csla.Core;

namespace Csla
{
    [Serializable]
    public abstract class ReadOnlyListBase<T, C> : ReadOnlyBindingList<C>
        where T : ReadOnlyListBase<T, C>
    {
        protected ReadOnlyListBase()
        {
        }

        /// <summary>The items the predicate accepts, as a list of its own.</summary>
        public LinqBindingList<C> Where(Func<C, bool> predicate)
        {
            return new LinqBindingList<C>(this, predicate);
        }

        /// <summary>A query of the items projected by the selector.</summary>
        public IQueryable<R> Select<R>(Func<C, R> selector)
        {
            return Enumerable.Select(this, selector).AsQueryable();
        }

        /// <summary>A deep copy of the list and its items.</summary>
        public T Clone()
        {
            return (T)ObjectCloner.Clone(this);
        }
    }
}
