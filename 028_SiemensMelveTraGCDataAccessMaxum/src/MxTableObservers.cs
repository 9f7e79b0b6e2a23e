/*
 * Wraps the row and column change events of a MaxumDataTable as Rx observables. Column changes are
 * turned into TableEvent records holding the entity, column, old and new value, and the time since
 * the previous event. WithPrevious supplies that previous event, and TableEvent formats a record
 * as one trace line.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Reactive;
    using System.Reactive.Linq;

    public static class TableObservers
    {
        /// <summary>
        /// Returns the type's default value, boxed, e.g. 0 for int and null for string. It serves
        /// as the old value when a row has no original version yet.
        /// </summary>
        public static object GetDefault(Type type)
        {
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }

        public static IObservable<EventPattern<DataRowChangeEventArgs>> RowChangedToObservable<MX>(this MaxumDataTable<MX> table)
            where MX : IBO, new()
        {
            // The handler is attached only when someone subscribes and is removed when that
            // subscription is disposed.
            return Observable.FromEventPattern<DataRowChangeEventHandler, DataRowChangeEventArgs>(h => table.RowChanged += h, h => table.RowChanged -= h);
        }

        public static IObservable<EventPattern<DataColumnChangeEventArgs>> ToObservable<MX>(this MaxumDataTable<MX> table)
            where MX : IBO, new()
        {
            return Observable.FromEventPattern<DataColumnChangeEventHandler, DataColumnChangeEventArgs>(h => table.ColumnChanged += h, h => table.ColumnChanged -= h);
        }

        public static IObservable<TableEvent<MX>> ToObservableTableEvents<MX>(this MaxumDataTable<MX> table)
            where MX : IBO, new()
        {
            IObservable<EventPattern<DataColumnChangeEventArgs>> observable = Observable.FromEventPattern<DataColumnChangeEventHandler, DataColumnChangeEventArgs>(h => table.ColumnChanged += h, h => table.ColumnChanged -= h);
            // Rows must be MXDataRow<MX>, since Entity is read through the as-cast. OldVal comes
            // from the Original version, which a newly added row lacks, so such rows report the
            // column type's default.
            var res0 = observable.Select(e => new TableEvent<MX> { EventTime = DateTime.Now, Entity = (e.EventArgs.Row as MXDataRow<MX>).Entity, ColumnName = e.EventArgs.Column.ColumnName, NewVal = e.EventArgs.ProposedValue, OldVal = e.EventArgs.Row.HasVersion(DataRowVersion.Original) ? e.EventArgs.Row[e.EventArgs.Column.Ordinal, DataRowVersion.Original] : GetDefault(e.EventArgs.Column.DataType) });
            // The first event has no predecessor and keeps a zero Span. For example, events at
            // 10:00:00.0 and 10:00:01.5 give the second one a Span of 1.5 s.
            return res0.WithPrevious((e1, e2) => { if (e1 != null) { e2.Span = (e2.EventTime - e1.EventTime); } return e2; });
        }





        public static IObservable<TResult> WithPrevious<TSource, TResult>(this IObservable<TSource> source,
           Func<TSource, TSource, TResult> projection)
        {
            // Scan shifts a pair along the stream, so items a, b, c yield (default, a), (a, b),
            // (b, c).
            return source.Scan(Tuple.Create(default(TSource), default(TSource)), (previous, current) => Tuple.Create(previous.Item2, current)).Select(t=>projection(t.Item1,t.Item2));
        }
    }

    public class TableEvent<EntityTyp>
    {
        public DateTime EventTime { get; set; }
        public TimeSpan Span { get; set; }
        public EntityTyp Entity { get; set; }
        public string ColumnName { get; set; }
        public object NewVal { get; set; }
        public object OldVal { get; set; }

        public static string Name { get { return typeof(EntityTyp).Name; } }
        public string ToString(Func<EntityTyp, object> Ident)
        {
            bool moldIsDT = OldVal != null && (OldVal is DateTime || OldVal is DateTime?);
            bool mnewIsDT = NewVal != null && (NewVal is DateTime || NewVal is DateTime?);
            // Dates show as long time strings, and numbers use 0.#, so 3.14 prints as 3.1. Span
            // shows only its seconds component and tenths.
            return string.Format("{4}|{5}|  {6}[{0}].{1}  {2:0.#}->{3:0.#}", Ident(Entity), ColumnName, moldIsDT ? ((DateTime)OldVal).ToLongTimeString() : OldVal, mnewIsDT ? ((DateTime)NewVal).ToLongTimeString() : NewVal, EventTime.ToString("HH:mm:ss.f"), Span.ToString("s'.'f"), Name);
        }

        public void Trace(Func<EntityTyp, object> Ident)
        {
            Console.WriteLine(ToString(Ident));
        }
    }
}
