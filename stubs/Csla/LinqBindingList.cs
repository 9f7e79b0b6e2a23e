// Replacement for the CSLA .NET 3.x framework (not served here): the list a query over a business
// list returns. It holds the source's items that the filter accepted and can be queried further.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Csla
{
    public class LinqBindingList<C> : BindingList<C>, IQueryable<C>
    {
        [NonSerialized]
        private IQueryable<C> _query;

        internal LinqBindingList(IEnumerable<C> source, Func<C, bool> predicate)
        {
            foreach (C item in source)
            {
                if (predicate(item))
                {
                    Add(item);
                }
            }
        }

        // Queries run over the items themselves, so the query does not lead back to this list.
        private IQueryable<C> Query
        {
            get { return _query ?? (_query = new EnumerableQuery<C>(Items)); }
        }

        Type IQueryable.ElementType
        {
            get { return typeof(C); }
        }

        Expression IQueryable.Expression
        {
            get { return Query.Expression; }
        }

        IQueryProvider IQueryable.Provider
        {
            get { return Query.Provider; }
        }
    }
}
