using Siemens.MelveTra.GC.GcModel;
using System;
using System.Linq;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.DbAccess;
using System.Data;
using Common;

namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Keeps one application's methods in step with the analyzer's live method table. Rows added or
    /// deleted there are mirrored into this list while it is subscribed.
    /// </summary>
    [Serializable]
    public class MethodList : GcBusinessListBase<MethodList, Method>
    {
        /// <summary>
        /// Must use AddNewMethod to add child to MethodList
        /// </summary>
        public Method AddNewMethod()
        {
            GcApplication app = AnalyzerContext.GetParentApplication(this);
            Method met = Method.NewMethod(app.Id);

            met.Id = LowestMethodIdAvailable;
            met.Name = string.Format("Method-{0}", met.Id);

            // Inserting before the first method with a higher Id keeps the list sorted by Id,
            // matching the method_id ASC load order. Example: with Ids 1, 2 and 4, the new Id 3
            // goes in before 4.
            Method headNode = this.FirstOrDefault(p => p.Id > met.Id);
            if (headNode == null)
            {
                this.Add(met);
            }
            else
            {
                int headNodeIndex = IndexOf(headNode);
                Insert(headNodeIndex, met);
            }
            return met;
        }

        public Method GetMethod(int metId)
        {
             return this.FirstOrDefault(p => p.Id == metId);
        }

        /// <summary>
        /// Returns the smallest positive Id not in use, filling gaps first. Example: Ids 1, 2 and 4
        /// give 3, and an empty list gives 1. Each probe scans the list, so the cost grows with the
        /// square of the count.
        /// </summary>
        internal int LowestMethodIdAvailable
        {
            get
            {
                int id = 1;
                while (this.FirstOrDefault(p => p.Id == id) != null)
                {
                    id++;
                }
                return id;
            }
        }

        /// <summary>
        /// Returns null, leaving the list unchanged, when the method is not in this list, has no
        /// Binary source flag, or has no file path.
        /// </summary>
        public Method ReloadMethodFromBinaryFile(Method oldMethod)
        {
            Method newMet = null;

            // The list position is kept so that the rebuilt method takes the same slot the old one
            // had.
            int id = this.IndexOf(oldMethod);
            if (id >= 0)
            {
                if ((oldMethod.Source & ObjectSource.File) != ObjectSource.None)
                {
                    // add datafile based on file node
                    if (!string.IsNullOrEmpty(oldMethod.FilePath))
                    {
                        newMet = Method.NewMethod(oldMethod.ApplicationId);
                        // The file is opened before the old method is removed, so an exception
                        // here leaves the list as it was.
                        newMet.OpenMbmFile(oldMethod.FilePath);

                        // Keeps the old Id so lookups by Id still find the method after the
                        // reload.
                        newMet.Id = oldMethod.Id;

                        // must set source because scan may get other source if
                        // DataSource = "CS", Automation" or "binary"
                        newMet.Source = oldMethod.Source;

                        // The old method is removed without undo and disposed. It is then replaced
                        // at the same index.
                        RemoveWithoutUndo(oldMethod);
                        oldMethod.Dispose();

                        if (id >= 0)
                        {
                            this.Insert(id, newMet);
                        }
                        else
                        {
                            this.Add(newMet);
                        }

                        // A reload counts as a revert, so the fresh object starts with no pending
                        // changes.
                        newMet.MarkAllClean();
                    }
                }
            }
            return newMet;
        }

        /// <summary>
        /// Returns null, leaving the list unchanged, when the method is not in this list, has no
        /// Analyzer source flag, the analyzer is not connected, or no row matches the
        /// (application_id, method_id) key.
        /// </summary>
        public Method ReloadMethodFromAnalyzer(Method oldMethod)
        {
            Method newMet = null;

            int id = this.IndexOf(oldMethod);
            if (id >= 0)
            {
                if ((oldMethod.Source & ObjectSource.Database) != ObjectSource.None)
                {
                    if (AnalyzerContext.Analyzer != null && AnalyzerContext.Analyzer.Connection != null)
                    {
                        RtrdbConnection conn = AnalyzerContext.Analyzer.Connection;

                        if (conn.IsConnected)
                        {
                            // The lookup uses the table's primary key, which is application id
                            // then method id.
                            DataRow row = conn.method.Rows.Find(new object[] { oldMethod.ApplicationId, oldMethod.Id });
                            if (row != null)
                            {
                                // must re-construct Method object, because Mode changes
                                // type between Gc Method and Lec/Gpc. We are treating 
                                // re-constructing as revert.
                                newMet = Method.GetMethod(row);

                                // must set source because scan may get other source if
                                // DataSource = "CS", Automation" or "binary"
                                newMet.Source = oldMethod.Source;

                                // store the filepath back so the method knows how
                                // to upload and save
                                newMet.FilePath = oldMethod.FilePath;

                                RemoveWithoutUndo(oldMethod);
                                oldMethod.Dispose();

                                if (id >= 0)
                                {
                                    this.Insert(id, newMet);
                                }
                                else
                                {
                                    this.Add(newMet);
                                }

                                newMet.MarkAllClean();
                            }
                        }
                    }
                }
            }

            return newMet;
        }

        #region Constructor

        /// <summary>
        /// Need to defensively copy the object from database to Analyzer. So that
        /// operation of Dispose will not dispose the object inside Database. And
        /// operation of editing Analyzer object which will commit back to database.
        /// </summary>
        private MethodList(GcApplication app)
        {
            // Marked as a child so that CSLA treats this list as part of its parent application's
            // object graph.
            MarkAsChild();

            if (AnalyzerContext.Analyzer != null)
            {
                if (AnalyzerContext.Analyzer.Connection != null)
                {
                    RtrdbConnection conn = AnalyzerContext.Analyzer.Connection;
                    if (conn.IsConnected)
                    {
                        // List change events are suppressed during the bulk load so bound views do
                        // not refresh once per row.
                        this.RaiseListChangedEvents = false;
                        DataView dv = conn.method.DefaultView;
                        // Only this application's rows are shown, sorted by method_id so the list
                        // starts in Id order. This assumes the sort that AddNewMethod relies on.
                        dv.RowFilter = "application_id = " + app.Id.ToString();
                        dv.Sort = "method_id ASC";

                        Method met;
                        foreach (DataRowView drv in dv)
                        {
                            met = Method.GetMethod(drv.Row);
                            this.Add(met);
                        }
                        this.RaiseListChangedEvents = true;
                    }

                    // The subscription is made even when not connected, so rows that arrive after
                    // connecting still reach this list.
                    SubscribeActiveQueryEvent();
                }
            }
        }

        internal static MethodList GetMethods(GcApplication app)
        {
            return new MethodList(app);
        }

        internal static MethodList NewMethods()
        {
            return new MethodList();
        }

        private MethodList()
        {
            MarkAsChild();

            SubscribeActiveQueryEvent();
        }

        #endregion

        #region Subscribe Data Event

        protected override void Dispose(bool disposing)
        {
            // Detaching from the shared method table stops it from keeping a disposed list alive
            // through its event handlers.
            UnsubscribeActiveQueryEvent();

            base.Dispose(disposing);
        }

        private void SubscribeActiveQueryEvent()
        {
            if (AnalyzerContext.Analyzer != null)
            {
                if (AnalyzerContext.Analyzer.Connection != null)
                {
                    // The table is stored so that unsubscribing detaches from the same instance
                    // even if the connection changes later.
                    _method = AnalyzerContext.Analyzer.Connection.method;

                    _method.RowChanged += new DataRowChangeEventHandler(method_RowChanged);
                    _method.RowDeleting += new DataRowChangeEventHandler(method_RowDeleting);
                }
            }
        }

        private void UnsubscribeActiveQueryEvent()
        {
            if (_method != null)
            {
                _method.RowChanged -= new DataRowChangeEventHandler(method_RowChanged);
                _method.RowDeleting -= new DataRowChangeEventHandler(method_RowDeleting);
                _method = null;
            }
        }

        private void method_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            switch (e.Action)
            {
                case DataRowAction.Add:
                    {
                        DataRow row = e.Row;
                        GcApplication currentApp = AnalyzerContext.GetParentApplication(this);
                        // The method table is shared by all applications, so rows for other
                        // applications are ignored.
                        if ((int)row["application_id"] != currentApp.Id) { break; }

                        int metId = (int)row["method_id"];

                        // A local method being saved to the analyzer under its own Id appears here
                        // as a new row. It is skipped because the save path reloads it.
                        if (AnalyzerContext.ObjectSaveInfo != null
                         && AnalyzerContext.ObjectSaveInfo.ApplicationId == currentApp.Id
                         && AnalyzerContext.ObjectSaveInfo.ObjectType == ExportObjectType.Method
                         && AnalyzerContext.ObjectSaveInfo.TargetType == ExportTargetType.Analyzer
                         && AnalyzerContext.ObjectSaveInfo.SourceId == metId
                         && AnalyzerContext.ObjectSaveInfo.SourceId == AnalyzerContext.ObjectSaveInfo.TargetId)
                        {
                            // not add to the list, because it is currently local method
                            // and will be reloaded when save successful is detected.
                            return;
                        }

                        // If a method with this Id is already present, the row is not added again.
                        Method met = this.FirstOrDefault(p => p.Id == metId);
                        if (met != null)
                        {
                            break;
                        }

                        met = Method.GetMethod(row);
                        this.Add(met);
                        break;
                    }

                default:
                    break;
            }

        }

        private void method_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            GcApplication currentApp = AnalyzerContext.GetParentApplication(this);

            #region check app id

            // Only rows for this list's application are handled.
            if ((int)row["application_id"] != currentApp.Id) { return; }
            #endregion
            int metId = (int)row["method_id"];

            // Unlike the add handler, this check does not test the target type. Any same-Id method
            // save in progress is ignored.
            if (AnalyzerContext.ObjectSaveInfo != null
             && AnalyzerContext.ObjectSaveInfo.ApplicationId == currentApp.Id
             && AnalyzerContext.ObjectSaveInfo.ObjectType == ExportObjectType.Method
             && AnalyzerContext.ObjectSaveInfo.SourceId == metId
             && AnalyzerContext.ObjectSaveInfo.SourceId == AnalyzerContext.ObjectSaveInfo.TargetId)
            {
                // currently local save external, look like a deleting, because it is
                // formally external and will be local after save. It is still in the
                // list
                return;
            }

            Method met = this.FirstOrDefault(p => p.Id == metId);

            if (met == null) { return; }

            // Since there is an original object from database and this object
            // contain DataRow as usual also needing tracking. So removing the 
            // object inside the list rather than disposing it. The object
            // always match the parent, it will be cleaned if all tracking objects
            // are disposed.
            if ((met.Source & ObjectSource.Database) != ObjectSource.None)
            {
                RemoveWithoutUndo(met);
                met.Dispose();
            }
        }

        #endregion

        DataTable _method;
    }
}
