/*
 * A child business object that holds one external result of a parent analyzer. It is built through
 * CSLA's data portal: CreateExternalResult fills defaults via Child_Create, and
 * BuildExternalResult copies a DTO via Child_Fetch. Both attach the parent analyzer and mark the
 * object as a child, so it is saved only through the parent. Validation rules keep Id unique among
 * siblings, keep the result and limit reference groups all-or-nothing, and check that the scan
 * rate text converts. Saving goes through an accessor bound to the parent's connection. Deletion
 * has two phases: Child_DeleteSelf clears references and queues the object with the parent, and
 * DoDelete later removes the row.
 */
using System;
using System.Linq;
using System.Text;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Csla;
using Csla.Validation;

namespace Siemens.MelveTra.GC.Model
{
        /// <summary>
        /// Marked serializable because CSLA clones and transfers business objects by serialization.
        /// </summary>
        [Serializable]
        public class GcExternalResult : GcBusinessBase<GcExternalResult>, IDtoGcExternalResult, IDeferredDeletion, IHasIdentificationTag
        {
                //attributes
                private static PropertyInfo<int?> applicationIdProperty = RegisterProperty<int?>(o => o.ApplicationId);
                private static PropertyInfo<int?> streamIdProperty = RegisterProperty<int?>(o => o.StreamId);
                private static PropertyInfo<int?> resultIdProperty = RegisterProperty<int?>(o => o.ResultId);
                /// <summary>
                /// Text form of the scan rate that an editor can bind to; it is paired with the int
                /// form below, and each setter also writes the other one.
                /// </summary>
                private static PropertyInfo<string> scanRateProperty__ = RegisterProperty<string>(o => o.ScanRate__);
                private static PropertyInfo<int?> scanRateProperty = RegisterProperty<int?>(o => o.ScanRate);
                private static PropertyInfo<int> analyzerIdProperty = RegisterProperty<int>(o => o.AnalyzerId);
                private static PropertyInfo<int> remoteApplicationProperty = RegisterProperty<int>(o => o.RemoteApplication);
                private static PropertyInfo<int> remoteStreamProperty = RegisterProperty<int>(o => o.RemoteStream);
                /// <summary>
                /// Id is the key that the duplicate rule compares across all siblings in the
                /// parent's external result list.
                /// </summary>
                private static PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);
                private static PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);
                private static PropertyInfo<ResultType> typeProperty = RegisterProperty<ResultType>(o => o.Type);
                /// <summary>
                /// LimitApplication and LimitReference form a pair that must be set together,
                /// checked by a rule registered on this property.
                /// </summary>
                private static PropertyInfo<int?> limitApplicationProperty = RegisterProperty<int?>(o => o.LimitApplication);
                private static PropertyInfo<int?> limitReferenceProperty = RegisterProperty<int?>(o => o.LimitReference);
                private static PropertyInfo<int?> adhReferenceProperty = RegisterProperty<int?>(o => o.AdhReference);
                private static PropertyInfo<int?> linkedApplicationProperty = RegisterProperty<int?>(o => o.LinkedApplication);
                private static PropertyInfo<int?> linkedStreamProperty = RegisterProperty<int?>(o => o.LinkedStream);
                private static PropertyInfo<int?> linkedReferenceProperty = RegisterProperty<int?>(o => o.LinkedReference);
                /// <summary>
                /// The three Result properties must be all null or all set; the rule for this is
                /// registered only on ResultApplication.
                /// </summary>
                private static PropertyInfo<int?> resultApplicationProperty = RegisterProperty<int?>(o => o.ResultApplication);
                private static PropertyInfo<int?> resultStreamProperty = RegisterProperty<int?>(o => o.ResultStream);
                private static PropertyInfo<int?> resultReferenceProperty = RegisterProperty<int?>(o => o.ResultReference);

                //identification
                public string IdentificationTag { get { return string.Format("{0}:GcExternalResult-{1}-{2}-{3}", ParentAnalyzer.IdentificationTag, RemoteApplication, RemoteStream, Id); } }

                /// <summary>
                /// Each rule is tied to one property and runs when that property changes; the
                /// setters of partner properties re-run it explicitly.
                /// </summary>
                protected override void AddBusinessRules()
                {
                        ValidationRules.AddRule(
                            (GcExternalResult obj, RuleArgs args) =>
                            {
                                    // Without a parent or list there is nothing to compare
                                    // against, so the rule passes.
                                    if (obj.ParentAnalyzer != null && obj.ParentAnalyzer.ExternalResultList != null)
                                    {
                                            args.Description = "Duplicate id error";
                                            // The object counts itself when it is in the list, so
                                            // a count of one passes; with sibling ids 3 and 3 the
                                            // count is 2 and the rule fails. Using <= 1 also lets
                                            // an object not yet in the list pass.
                                            return (from x in obj.ParentAnalyzer.ExternalResultList where x.Id == obj.Id select x).Count() <= 1;
                                    }
                                    else
                                    {
                                            return true;
                                    }
                            },
                            idProperty);

                        ValidationRules.AddRule(
                            (GcExternalResult obj, RuleArgs args) =>
                            {
                                    args.Description = "Foreign key error";
                                    // Example: ResultApplication 2, ResultStream 1 and
                                    // ResultReference null matches neither branch and fails.
                                    if (obj.ResultApplication == null && obj.ResultStream == null && obj.ResultReference == null)
                                            return true;
                                    if (obj.ResultApplication != null && obj.ResultStream != null && obj.ResultReference != null)
                                            return true;
                                    return false;
                            },
                            resultApplicationProperty);

                        ValidationRules.AddRule(
                            (GcExternalResult obj, RuleArgs args) =>
                            {
                                    args.Description = "Limit setting is incomplete";
                                    // Same both-or-neither check for the limit pair;
                                    // LimitApplication 4 with LimitReference null fails.
                                    if (obj.LimitApplication == null && obj.LimitReference == null)
                                            return true;
                                    if (obj.LimitApplication != null && obj.LimitReference != null)
                                            return true;
                                    return false;
                            },
                            limitApplicationProperty);

                        ValidationRules.AddRule(
                            (GcExternalResult obj, RuleArgs args) =>
                            {
                                    // The error is registered on the text property, so it shows on
                                    // the field the user types into, with Error severity that
                                    // makes the object invalid.
                                    return obj.ScanRate__.IsConvertable<int?>();
                            },
                            new RuleArgs(scanRateProperty__) { Description = "ScanRate must be int or empty", Severity = RuleSeverity.Error });
                }

                public override string ToString()
                {
                        // Example: Id 5 and Name null give "5 (null) (" followed by the base text
                        // and ")".
                        return string.Format("{0} {1} ({2})", Id, Name != null ? Name : "(null)", base.ToString());
                }

                //public properties
                public int? ApplicationId { get { return GetProperty(applicationIdProperty); } set { SetProperty(applicationIdProperty, value); } }
                public int? StreamId { get { return GetProperty(streamIdProperty); } set { SetProperty(streamIdProperty, value); } }
                public int? ResultId { get { return GetProperty(resultIdProperty); } set { SetProperty(resultIdProperty, value); } }
                /// <summary>
                /// Writes the text, then stores the converted int directly through SetProperty
                /// instead of the ScanRate setter, so the two setters don't call each other in a
                /// loop.
                /// </summary>
                public string ScanRate__ { get { return GetProperty(scanRateProperty__); } set { SetProperty(scanRateProperty__, value); SetProperty(scanRateProperty, value.Convert<int?>(null)); } }
                /// <summary>
                /// The reverse direction: the int is turned back into text with ToStr, given an
                /// empty string as its argument.
                /// </summary>
                public int? ScanRate { get { return GetProperty(scanRateProperty); } set { SetProperty(scanRateProperty, value); SetProperty(scanRateProperty__, value.ToStr("")); } }
                public int AnalyzerId { get { return GetProperty(analyzerIdProperty); } set { SetProperty(analyzerIdProperty, value); } }
                public int RemoteApplication { get { return GetProperty(remoteApplicationProperty); } set { SetProperty(remoteApplicationProperty, value); } }
                public int RemoteStream { get { return GetProperty(remoteStreamProperty); } set { SetProperty(remoteStreamProperty, value); } }
                public int Id { get { return GetProperty(idProperty); } set { SetProperty(idProperty, value); } }
                [GcTestProp("0.000", "9.000")]
                public string Name { get { return GetProperty(nameProperty); } set { SetProperty(nameProperty, value); } }
                public ResultType Type { get { return GetProperty(typeProperty); } set { SetProperty(typeProperty, value); } }
                public int? LimitApplication { get { return GetProperty(limitApplicationProperty); } set { SetProperty(limitApplicationProperty, value); } }
                /// <summary>
                /// The limit rule hangs on LimitApplication only, so this setter re-runs it.
                /// Without this, setting just the reference would leave the old rule result in
                /// place.
                /// </summary>
                public int? LimitReference { get { return GetProperty(limitReferenceProperty); } set { SetProperty(limitReferenceProperty, value); ValidationRules.CheckRules(limitApplicationProperty); } }
                public int? AdhReference { get { return GetProperty(adhReferenceProperty); } set { SetProperty(adhReferenceProperty, value); } }
                public int? LinkedApplication { get { return GetProperty(linkedApplicationProperty); } set { SetProperty(linkedApplicationProperty, value); } }
                public int? LinkedStream { get { return GetProperty(linkedStreamProperty); } set { SetProperty(linkedStreamProperty, value); } }
                public int? LinkedReference { get { return GetProperty(linkedReferenceProperty); } set { SetProperty(linkedReferenceProperty, value); } }
                public int? ResultApplication { get { return GetProperty(resultApplicationProperty); } set { SetProperty(resultApplicationProperty, value); } }
                /// <summary>
                /// Re-runs the three-part result rule that is registered on ResultApplication.
                /// </summary>
                public int? ResultStream { get { return GetProperty(resultStreamProperty); } set { SetProperty(resultStreamProperty, value); ValidationRules.CheckRules(resultApplicationProperty); } }
                /// <summary>
                /// Same re-check as ResultStream, for the last member of the result group.
                /// </summary>
                public int? ResultReference { get { return GetProperty(resultReferenceProperty); } set { SetProperty(resultReferenceProperty, value); ValidationRules.CheckRules(resultApplicationProperty); } }

                //computed
                /// <summary>
                /// Gets the corresponding state from the parent analyzer's external result state list.
                /// </summary>
                public GcExternalResultState State { get { return ParentAnalyzer != null ? ParentAnalyzer.ExternalResultStateList.Where(p => p.AnalyzerId == AnalyzerId && p.RemoteApplication == RemoteApplication && p.RemoteStream == RemoteStream && p.Id == Id).FirstOrDefault() : null; } }

                //constructors
                private GcExternalResult() { }
                /// <summary>
                /// FetchChild routes to Child_Fetch with the analyzer and DTO as arguments.
                /// </summary>
                internal static GcExternalResult BuildExternalResult(GcAnalyzer analyzer, IDtoGcExternalResult elem) { return DataPortal.FetchChild<GcExternalResult>(analyzer, elem); }
                /// <summary>
                /// CreateChild routes to Child_Create; remoteAnalyzerId becomes AnalyzerId, and
                /// nextId becomes both Id and ResultId.
                /// </summary>
                internal static GcExternalResult CreateExternalResult(GcAnalyzer analyzer, int remoteAnalyzerId, int nextId) { return DataPortal.CreateChild<GcExternalResult>(analyzer, remoteAnalyzerId, nextId); }

                //methods
                protected void Child_Create(GcAnalyzer analyzer, int analyzerId, int id)
                {
                        var trace = this.CS3Trace();
                        trace.Debug(msg => "Begin");

                        // Set first, because the rules, State and GetAccessor all read
                        // ParentAnalyzer. MarkAsChild makes the object save through the parent's
                        // Child_Insert, Child_Update and Child_DeleteSelf calls.
                        ParentAnalyzer = analyzer;
                        MarkAsChild();

                        //defaults
                        LoadProperty(applicationIdProperty, (int?)1);
                        LoadProperty(streamIdProperty, (int?)1);
                        // ResultId starts equal to Id; ApplicationId and StreamId start at 1.
                        LoadProperty(resultIdProperty, (int?)id);

                        LoadProperty(analyzerIdProperty, analyzerId);
                        // Remote application and stream default to 0.
                        LoadProperty(remoteApplicationProperty, 0);
                        LoadProperty(remoteStreamProperty, 0);
                        LoadProperty(idProperty, id);
                        LoadProperty(nameProperty, string.Empty);
                        LoadProperty(typeProperty, ResultType.Unknown);
                        // All reference groups start null, which satisfies both both-or-neither
                        // rules.
                        LoadProperty(limitApplicationProperty, (int?)null);
                        LoadProperty(limitReferenceProperty, (int?)null);
                        LoadProperty(adhReferenceProperty, (int?)null);
                        // LoadProperty skips the setters and their syncing, so both scan rate
                        // forms are loaded by hand with matching values, 0 and "0".
                        LoadProperty(scanRateProperty, (int?)0);
                        LoadProperty(scanRateProperty__, "0");
                        LoadProperty(linkedApplicationProperty, (int?)null);
                        LoadProperty(linkedStreamProperty, (int?)null);
                        LoadProperty(linkedReferenceProperty, (int?)null);
                        LoadProperty(resultApplicationProperty, (int?)null);
                        LoadProperty(resultStreamProperty, (int?)null);
                        LoadProperty(resultReferenceProperty, (int?)null);

                        trace.Debug(msg => "End");
                }

                protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcExternalResult dto)
                {
                        var trace = this.CS3Trace();
                        trace.Debug(msg => "Begin");

                        // Same setup as Child_Create: the parent link and child marking come
                        // before the values are loaded.
                        ParentAnalyzer = analyzer;
                        MarkAsChild();

                        //values
                        LoadProperty(applicationIdProperty, dto.ApplicationId);
                        LoadProperty(streamIdProperty, dto.StreamId);
                        LoadProperty(resultIdProperty, dto.ResultId);
                        LoadProperty(analyzerIdProperty, dto.AnalyzerId);
                        LoadProperty(remoteApplicationProperty, dto.RemoteApplication);
                        LoadProperty(remoteStreamProperty, dto.RemoteStream);
                        LoadProperty(idProperty, dto.Id);
                        LoadProperty(nameProperty, dto.Name);
                        LoadProperty(typeProperty, dto.Type);
                        LoadProperty(limitApplicationProperty, dto.LimitApplication);
                        LoadProperty(limitReferenceProperty, dto.LimitReference);
                        LoadProperty(adhReferenceProperty, dto.AdhReference);
                        // The DTO supplies only the int scan rate, so the text form is derived
                        // here with ToStr. LoadProperty does not run the setters that would
                        // otherwise keep the two in step.
                        LoadProperty(scanRateProperty, dto.ScanRate);
                        LoadProperty(scanRateProperty__, dto.ScanRate.ToStr(""));
                        LoadProperty(linkedApplicationProperty, dto.LinkedApplication);
                        LoadProperty(linkedStreamProperty, dto.LinkedStream);
                        LoadProperty(linkedReferenceProperty, dto.LinkedReference);
                        LoadProperty(resultApplicationProperty, dto.ResultApplication);
                        LoadProperty(resultStreamProperty, dto.ResultStream);
                        LoadProperty(resultReferenceProperty, dto.ResultReference);

                        trace.Debug(msg => "End");
                }

                /// <summary>
                /// Runs when the parent saves and this child is an existing, changed object; the
                /// accessor writes the current values.
                /// </summary>
                protected void Child_Update()
                {
                        var trace = this.CS3Trace();
                        trace.Debug(msg => "Begin");

                        //update
                        var accessor = GetAccessor();
                        accessor.UpdateObject(this);

                        trace.Debug(msg => "End");
                }

                /// <summary>
                /// Runs for a new child when the parent saves; the accessor inserts the row.
                /// </summary>
                protected void Child_Insert()
                {
                        var trace = this.CS3Trace();
                        trace.Debug(msg => "Begin");

                        //insert
                        var accessor = GetAccessor();
                        accessor.InsertObject(this);

                        trace.Debug(msg => "End");
                }

                /// <summary>
                /// Does not delete the row. It queues the object with the parent for deferred
                /// deletion, clears the result, limit and linked references through their public
                /// setters, and writes the cleared row back. AdhReference is left as it is.
                /// </summary>
                protected void Child_DeleteSelf()
                {
                        // ParentAnalyzer must be set here, since it is dereferenced both here and
                        // in GetAccessor.
                        ParentAnalyzer.AddForDeferredDeletion(this);
                        ResultApplication = null;
                        // Setting ResultStream to null re-runs the result rule while
                        // ResultReference is still set, so the rule briefly fails. It passes again
                        // once ResultReference is null below.
                        ResultStream = null;
                        ResultReference = null;
                        LimitApplication = null;
                        LimitReference = null;
                        LinkedApplication = null;
                        LinkedStream = null;
                        LinkedReference = null;
                        //update
                        var accessor = GetAccessor();
                        // Persists the cleared references; the row itself stays until DoDelete
                        // runs.
                        accessor.UpdateObject(this);

                }

                /// <summary>
                /// Carries out the deferred deletion of this external result.
                /// </summary>
                public void DoDelete()
                {
                        // Public because it belongs to the IDeferredDeletion contract; it is the
                        // second phase after Child_DeleteSelf.
                        var trace = this.CS3Trace();
                        trace.Debug(msg => "Begin");

                        //delete
                        var accessor = GetAccessor();
                        // Removes the row through an accessor on the parent's current connection.
                        accessor.DeleteObject(this);

                        trace.Debug(msg => "End");
                }

                /// <summary>
                /// Gets a suitable order in which the objects in the queue should be deleted.
                /// </summary>
                public int DeleteOrder
                {
                        // Every external result returns the same constant 100, so all of them
                        // share one position in the deletion ordering.
                        get { return 100; }
                }

                private IDtoGcExternalResultAccessor GetAccessor()
                {
                        // A new accessor is created on each call, with the implementation chosen
                        // by the parent's Implementation value.
                        var accessor = (IDtoGcExternalResultAccessor)Lookup.CreateObject(typeof(IDtoGcExternalResultAccessor), ParentAnalyzer.Implementation);
                        // The accessor uses the parent's connection, so it works in whatever
                        // context the parent's GetConnection returns.
                        accessor.SetConnection(ParentAnalyzer.GetConnection());
                        return accessor;
                }
        }
}
