/*
 * Keeps an analyzer table in a DataTable whose rows are MXDataRow<BO>, and each row gives lazy
 * access to an entity of type BO. CreateAdapterAndFill must run first: it builds the
 * PolyDataAdapter, fills the table and queues each later DeltaAvailable delta onto the calling
 * thread's dispatcher. New entities come from CreateBO and enter the table through Persist. Save
 * and Cancel then act on the rows' change states, and column edits are forwarded to the row's
 * entity.
 */
using System;
using System.Linq;
using System.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using System.ComponentModel;
using Brimetia.PolyProvider;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    [DesignerCategory("Code")]
    public class MaxumDataTable<BO> : DataTable, IMaxumDataTable, IDisposable where BO : IBO, new()
    {
        /// <summary>
        /// Save1 and Save2 call this without a null check, so they need a successful
        /// CreateAdapterAndFill and no Dispose before them.
        /// </summary>
        public PolyDataAdapter pda;
        private IDisposable activeQuery;

        public string BOName { get { return typeof (BO).Name; } }

        public MxAnalyzer DAL { get; set; }

        public string Fields { get; set; }

        public MaxumDataTable()  { }

        public MaxumDataTable(MxAnalyzer dal, string tableName,  string fields)
        {
            DAL = dal;
            TableName = tableName;
            Fields = fields;
        }

        public void CreateAdapterAndFill()
        {
            var trc = this.CS3Trace();
            {
                try 
                {
                    // The query is plain formatting: Fields "id,name" and TableName
                    // "system_control" give "Select id,name from system_control".
                    pda = new PolyDataAdapter()
                    {
                        QueryMode = PolyQueryMode.DeltaMerge | PolyQueryMode.Active | PolyQueryMode.Updateable,
                        SelectCommand = new PolyCommand(
                            string.Format("Select {0} from {1}", Fields, TableName), DAL.PC)
                    };

                    pda.Fill(this);

                    // This is captured once, so every later delta is handed to the dispatcher of
                    // the thread that called this method, whichever thread raises DeltaAvailable.
                    var dispatcher = Dispatcher.CurrentDispatcher;
                    activeQuery = Observable.FromEventPattern<PolyDeltaAvailableEventargs>(pda, "DeltaAvailable")
                        .Subscribe(args => dispatcher.BeginInvokeAction(pda.ApplyDeltas),
                             ex => trc.Error(Msg => ex.Message),    // On error, there will be no new entries.
                             () =>
                            {
                                pda.Dispose(); 
                                 
                            });
                    // If creating the adapter or filling fails, the failure is logged, the adapter
                    // is released and the exception is passed on to the caller.
                    trc.Log(3, Analyzer_IP => DAL.IpAddress, TAB => BOName);  //47060011
                }
                catch(Exception ex)
                {
                      trc.Warn2(Msg => ex.Message);   //837
                      // If Fill threw, no subscription exists yet, hence the checks; nulling both
                      // fields keeps Dispose from releasing them a second time.
                      if (activeQuery != null)
                      {
                          activeQuery.Dispose();
                          activeQuery = null;
                      }
                      if (pda != null)
                      {
                          pda.Dispose();
                          pda = null;
                      }
                      throw;
                }
            }
        }

        /// <summary>
        /// Because the class lists IDisposable itself, this method implements that interface and
        /// using blocks reach it; a call through a DataTable reference runs only the base Dispose
        /// and leaves the adapter and subscription open.
        /// </summary>
        public new void Dispose()
        {
            try
            {
                base.Dispose();

                if(activeQuery != null)
                {
                    activeQuery.Dispose();
                }

                if(pda != null)
                {
                    pda.Dispose();
                }
                
            }
            catch(Exception ex)
            {
                    this.CS3Trace().Error(Msg => ex.Message);    //585
            }

            // These are cleared even when a disposal threw and was logged, so a second call does
            // not dispose the subscription or adapter again.
            activeQuery = null;
            pda = null;
            DAL = null;
        }

        /// <summary>
        /// This reads Rows directly, so deleted rows still count here, while Items uses Select()
        /// and leaves them out.
        /// </summary>
        public BO this[int idx]
        {
            get
            {
                return (Rows[idx] as MXDataRow<BO>).Entity;
            }
        }

        public BO[] Items
        {
            get
            {
                return Select()
                        .Select(dr => (dr as MXDataRow<BO>).Entity)
                        .ToArray();
            }
        }


        /// <summary>
        /// The row is detached: its entity can be filled in, but it joins the table only when
        /// Persist adds its DR.
        /// </summary>
        public BO CreateBO()
        {
            return (NewRow() as MXDataRow<BO>).Entity;
        }

        /// <summary>
        /// DataRowCollection.Add throws ArgumentException for a row that is already in a table, so
        /// each BO can be persisted only once.
        /// </summary>
        public void Persist(IBO bo)
        {
            Rows.Add(bo.DR);
        }

        public bool IsChanged
        {
            get
            {
                var changedRows = Select(null, null, DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
                return changedRows.Any();
            }
        }

        /// <summary>
        /// Saving takes two passes: Save1 sends edits and deletions while new rows are held back,
        /// then Save2 sends those new rows and refills the table.
        /// </summary>
        public void Save()
        {
            Save1();
            Save2();
        }
        public void Save1()
        {
            var added = Select(null, null, DataViewRowState.Added).Cast<MXDataRow<BO>>();
            
            // Make a shallow copy of the added rows - see diary 5764, because the NET framework
            // enumerates these added rows on an update.
            var partAdded = added.Select(dr => 
            { 
                    // Each Added row is swapped for a detached copy with the same values and
                    // entity. RejectChanges removes the Added original, so the Update below
                    // inserts nothing.
                    var r = (NewRow() as MXDataRow<BO>);
                    r.ItemArray = dr.ItemArray.Clone() as object[];
                    r.Entity = dr.Entity;
                    dr.Entity.DR = r;
                    dr.RejectChanges();
                    return r;
            })
               .ToList();


            // These rows are taken before AcceptChanges, because afterwards they are Unchanged and
            // this filter would find none.
            var modified = Select(null, null, DataViewRowState.ModifiedCurrent).Cast<MXDataRow<BO>>();
            
            pda.Update();
            AcceptChanges();

            // The copies are added back after AcceptChanges, so they are Added again when Save2
            // runs.
            modified.ForEach(r => r.Entity.RaisePropertyChanged("IsModified"));
            partAdded.ForEach(dr => Rows.Add((DataRow)dr));
        }

        public void Save2()
        {
            var added = Select(null, null, DataViewRowState.Added).Cast<MXDataRow<BO>>();

            pda.Update();
            AcceptChanges();
            pda.Fill(this);

            added.ForEach(dr => dr.Entity.RaisePropertyChanged("IsModified"));
        }

        public void Cancel()
        {
            // These rows are taken before RejectChanges, which turns them back to Unchanged;
            // rejected Added rows are removed and never reach UnfreezeRow.
            var deleted = Select(null, null, DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);

            RejectChanges();

            deleted.ForEach(row => pda.UnfreezeRow(row));
        }

        #region prohibited implementation of DataTable

        /// <summary>
        /// Together with NewRowFromBuilder, this makes NewRow and Fill create MXDataRow&lt;BO&gt;,
        /// which every cast in this class depends on.
        /// </summary>
        protected override Type GetRowType()
        {
            return typeof(MXDataRow<BO>);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new MXDataRow<BO>(builder);
        }
        #endregion

        #region change handling
        protected override void OnColumnChanged(DataColumnChangeEventArgs e)
        {
            base.OnColumnChanged(e);
            // Reading Entity builds the entity on first access, so the first edit to a row may
            // create it here; only failures in RaiseFieldChanged are caught and logged.
            var bo = (e.Row as MXDataRow<BO>).Entity;
            try
            {
                if (bo != null)
                    bo.RaiseFieldChanged(e.Column.ColumnName);
            }
            catch (Exception ex)
            {
                this.CS3Trace().Warn(Column => e.Column.ColumnName, Msg => ex.Message);   //58196
            }
        }

        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            base.OnRowChanged(e);
        }
        #endregion

        DataColumn[] IMaxumDataTable.PrimaryKey {get {return base.PrimaryKey;} }
    }

    /// <summary>
    /// Row type created for every MaxumDataTable row; it holds the entity tied to that row.
    /// </summary>
    public class MXDataRow<Mx> :DataRow where Mx : IBO, new()
    {
        private Mx mx;
        #region constructors and codegen
        internal MXDataRow(DataRowBuilder builder) : base(builder) { }
        #endregion
         
        public Mx Entity 
        { 
            get
            {
                try
                {
                    if (mx == null) 
                    {
                        // For a reference type Mx, default(Mx) is null, so the ternary constructs
                        // a new Mx. Init then needs the row's Table to be an IMaxumDataTable.
                        mx = default(Mx) == null ? new Mx() : default(Mx);
                        mx.Init((Table as IMaxumDataTable).DAL, this);
                    }
                    return mx;
                }
                catch(Exception ex)
                {
                        // Any failure, including a Table of another kind, becomes a plain
                        // Exception whose message starts with the prefix shown.
                        throw new Exception("BO initialization failure: " + ex.Message);
                }

            }
            // Save1 uses this setter to move an entity onto its copied row.
            set
            { mx = value; }
        }
    }
}
