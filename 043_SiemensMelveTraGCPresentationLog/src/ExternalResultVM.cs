/*
 * View model for one external result entity, offering chained combobox choices. The chains run
 * source analyzer, then remote application, then source stream; result application, then result
 * stream, then result reference; and limit application, then limit reference. Each setter higher
 * in a chain writes the model, computes the next list and moves the lower choice to that list's
 * first entry. It then raises change notifications so bound comboboxes reload. Source lists are
 * filled only when the chosen analyzer is the parent analyzer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ExternalResultVM : EntityViewModel<GcExternalResult>
    {
        /// <summary>
        /// nullable parsing via strings, assuming all digits, such that we can better assign selections in comboboxes
        /// </summary>
        private Int32? TryParseNullable(String val)
        {
            // A failed parse gives null, so the blank first entry of TargetApplicationIds clears
            // the model value; "12" gives 12.
            int outValue;
            return Int32.TryParse(val, out outValue) ? (Int32?)outValue : null;
        }

        public bool IsOld
        {
            get { return Model.IsNew==false; }
        }

        public List<AnalyzerInfoPair> AnalyzerList
        {
            // The list is rebuilt on every read.
            get { return AnalyzerInfoPair.BuildListWithAdditionalCurrent(Model.ParentAnalyzer, -1); }
        }


        public ResultType Type
        {
            get { return this.Model.Type; }
            set { this.Model.Type = value; }
        }

        public Boolean IsSourceLocal
        {
            // This gates SourceApplicationIds and the stream list in RemoteApplication: if it is
            // false, neither is filled.
            get { return this.Model.AnalyzerId == this.Model.ParentAnalyzer.Id; }
        }

        public int AnalyzerId
        {
            get
            {
                return Model.AnalyzerId;
            }
            set
            {
                // A new analyzer resets the remote application to the lowest local id, or to 0
                // when the source is remote (null list) or has no applications. Setting
                // RemoteApplication also recomputes the stream list. Example: local ids 3, 1, 2
                // give 1.
                if (Model.AnalyzerId != value)
                {
                    Model.AnalyzerId = value;
                    int defAppId = SourceApplicationIds != null ? SourceApplicationIds.FirstOrDefault() : 0;
                    RemoteApplication = defAppId;
                    RaisePropertyChanged("SourceApplicationIds");
                }
                else
                {
                    // The same analyzer chosen again only fills in a default when no application
                    // is selected yet.
                    if (RemoteApplication == 0)
                    {
                        int defAppId = SourceApplicationIds != null ? SourceApplicationIds.FirstOrDefault() : 0;
                        RemoteApplication = defAppId;
                    }
                }
            }
        }


        public List<int> SourceApplicationIds
        {
            get
            {
                // Ids are sorted ascending, so FirstOrDefault in AnalyzerId picks the lowest.
                return IsSourceLocal ? Model.ParentAnalyzer.ApplicationInfoList.Select(ai => ai.Id).OrderBy(i => i).ToList() : null;
            }
        }

        public int RemoteApplication
        {
            get
            {
                return Model.RemoteApplication;
            }
            set
            {
                Model.RemoteApplication = value;
                // 0 means no application is selected; streams of a remote analyzer aren't looked
                // up, so the list becomes null.
                if (value == 0 || !IsSourceLocal)
                {
                    SourceStreamIds = null; ;
                }
                else
                {
                    GcApplication app = Model.ParentAnalyzer.GetApplicationById(Model.RemoteApplication);
                    SourceStreamIds = app.StreamList.Select(stream => stream.Id).ToList();
                }
                RaisePropertyChanged("RemoteApplication");
                RaisePropertyChanged("SourceStreamIds");
            }
        }

        public List<int> SourceStreamIds
        {
            get { return _sourceStreamIds; }
            set { _sourceStreamIds = value; }
        }
        /// <summary>
        /// Filled only by the RemoteApplication setter, so it stays null until that setter runs on
        /// this instance.
        /// </summary>
        private List<int> _sourceStreamIds;
        

        public List<String> TargetApplicationIds
        {
            get
            {
                // Example: ids 2 and 1 give "", "1", "2"; the blank entry lets the user choose no
                // result application.
                var idlist = Model.ParentAnalyzer.ApplicationInfoList.Select(ai => ai.Id).OrderBy(i => i).ToList();
                var list = idlist.Select(i => i.ToString()).ToList();
                list.Insert(0,"");
                return list;
            }
        }

        public String ResultApplication
        {
            get
            {
                return Model.ResultApplication != null
                    ? Model.ResultApplication.ToString()
                    : "";
            }
            set
            {
                // Assigning the model first matters, because the ResultStream setter reads
                // Model.ResultApplication. A blank value clears the stream and, through it, the
                // reference.
                Int32? result = TryParseNullable(value);
                Model.ResultApplication = result;
                if (result == null)
                {
                    ResultStream = null;
                }
                else
                {
                    // FirstOrDefault on an empty stream list gives null, which clears the
                    // reference as well.
                    ResultStream = TargetStreamIds.FirstOrDefault();
                }
                RaisePropertyChanged("TargetStreamIds");
                RaisePropertyChanged("ResultStream");
            }
        }

        public List<Int32?> TargetStreamIds
        {
            get
            {
                // With no result application the list is empty, not null.
                if (Model.ResultApplication == null) return new List<int?>();
                GcApplication gcAppl = Model.ParentAnalyzer.GetApplicationById(Model.ResultApplication.Value);
                return gcAppl.StreamList.Select(stream => stream.Id).Cast<int?>().ToList(); ;
            }
        }

        public Int32? ResultStream
        {
            get
            {
                return Model.ResultStream;
            }
            set
            {
                // A non-null stream needs Model.ResultApplication already set, as the
                // ResultApplication setter ensures.
                Model.ResultStream = value;
                if (value == null)
                {
                    TargetReferenceIds = null;
                    Model.ResultReference = null;
                }
                else
                {
                    GcApplication gcAppl = Model.ParentAnalyzer.GetApplicationById(Model.ResultApplication.Value);
                    GcResultStateList rsList = gcAppl.ResultStateList;
                    // Only result states on the chosen stream are kept, sorted ascending; the
                    // lowest becomes the model reference, or null if none match.
                    TargetReferenceIds = rsList.Where(rs => rs.StreamId == value).Select(rs => rs.Id)
                                               .OrderBy(id => id)
                                               .Cast<Int32?>()
                                               .ToList();
                    Model.ResultReference = TargetReferenceIds.FirstOrDefault();
                }
                RaisePropertyChanged("ResultStream");
                RaisePropertyChanged("ResultReference");
                RaisePropertyChanged("TargetReferenceIds");
            }
        }

        public List<Int32?> TargetReferenceIds
        {
            get { return _targetReferenceIds; }
            set { _targetReferenceIds = value; }
        }
        /// <summary>
        /// Filled only by the ResultStream setter.
        /// </summary>
        private List<Int32?> _targetReferenceIds;

        public String LimitApplication
        {
            get
            {
                return Model.LimitApplication != null
                    ? Model.LimitApplication.ToString()
                    : "";
            }
            set
            {
                // Same pattern as ResultApplication, one level shorter: a blank value clears both
                // the list and the model reference.
                Int32? result = TryParseNullable(value);
                Model.LimitApplication = result;
                if (result == null)
                {
                    LimitReferenceIds = null;
                    Model.LimitReference = null;
                }
                else
                {
                    GcApplication gcAppl = Model.ParentAnalyzer.GetApplicationById(result.Value);
                    // Limit ids keep the application's list order and are not sorted; the first
                    // one, or null, becomes LimitReference.
                    LimitReferenceIds = gcAppl.LimitList.Select(lim => lim.Id).Cast<Int32?>().ToList();
                    Model.LimitReference = LimitReferenceIds.FirstOrDefault();
                }
                RaisePropertyChanged("LimitReferenceIds");
                RaisePropertyChanged("LimitReference");
            }
        }

        public List<Int32?> LimitReferenceIds
        {
            get { return _limitReferenceIds; }
            set { _limitReferenceIds = value; }
        }
        /// <summary>
        /// Filled only by the LimitApplication setter.
        /// </summary>
        private List<Int32?> _limitReferenceIds;

    }
}
