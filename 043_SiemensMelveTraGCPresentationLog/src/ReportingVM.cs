/*
 * Drives a report dialog: the user picks a top-level RTF template, marks which of its options and
 * which model objects to include, and the preview command adds header data and hands the template
 * and checked objects to the reporting engine. Setting SelectedTemplate rebuilds both lists. Each
 * root object's Include flag re-queries whether preview may run. Root objects are found by the
 * template's type: the current analyzer, its applications, methods, selected cycles, cycle results
 * or trends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Practices.Composite.Presentation.Commands;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.Reporting;


using Microsoft.Practices.Composite.UnityExtensions;


using Method = Siemens.MelveTra.GC.GcModel.Method;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ReportingVM : GcViewModel
    {

        #region public event EventHandler<EventArgs> CloseRequested;

        /// <summary>
        /// Raised with null event args at the very start of preview, before the template is filled
        /// in, so the host can close the dialog first.
        /// </summary>
        public event EventHandler<EventArgs> CloseRequested;

        #endregion

        #region public DelegateCommand ShowPreview { get; private set; }

        public DelegateCommand ShowPreview { get; private set; }

        #endregion

        #region public ReportingVM() : base(true)

        public ReportingVM()
            : base(true)
        {
            // Enabled only while at least one root object is checked. Both SelectedTemplate and
            // every root object's PropertyChanged re-query this canExecute.
            ShowPreview = new DelegateCommand(
                o =>
                {
                    var handler = CloseRequested;
                    if (handler != null) handler(this, null);

                    var template = SelectedTemplate;

                    // Options are restricted only when at least one is unchecked; if all are
                    // included, template.Options is left unchanged. The query is not materialized
                    // here, so it reads the Include flags when it is enumerated.
                    if (TemplateOptions.Any(opt => !opt.Include))
                    {
                        template.Options = from opt in TemplateOptions 
                                           where opt.Include == true 
                                           select opt.FullName;
                    }

                    template.HeaderInfo = GetHeaderInfo(template.TemplateName);
                    var templateRootObjects = (from tro in TemplateRootObjects where tro.Include select tro.Object).ToArray();
                    Reporting.Reporting.ShowPreview(template, templateRootObjects);
                },
                o => TemplateRootObjects != null && TemplateRootObjects.Any(bo => bo.Include)
                );



            // Loaded once at construction; only templates marked IsTopLevel are offered.
            Templates = (from t in Reporting.RtfTemplates.Global.GetTemplates(null)
                         where t.IsTopLevel
                         select t).ToArray();

        }

        #endregion

        #region public RtfTemplate[] Templates { get; set; }

        public RtfTemplate[] Templates { get; set; }

        #endregion

        /// <summary>
        /// With no current analyzer, a fixed header named "Network" holding only the current time
        /// is returned and reportName is ignored. Otherwise the header is filled from the
        /// analyzer's identity, settings and software state. Missing boot or save dates become
        /// default DateTime values before the time handler converts them.
        /// </summary>
        public HeaderInfo GetHeaderInfo(string reportName)
        {
            var analyzer = WindowContext.Instance.CurrentAnalyzer;
            if (analyzer == null)
                return new HeaderInfo() { TemplateName = "Network", datetime = DateTime.Now};

            var handler = WindowContext.Instance.TimeHandler;
            

            return new HeaderInfo()
            {
                TemplateName = reportName,
                AnalyzerName = analyzer.Name,
                IPAddress = analyzer.IpAddress.ToString(),
                SNO = analyzer.SystemSettings.SystemControlSettings.SerialNumber,
                LID = analyzer?.Id.ToString(),
                datetime = DateTime.Now,
                Version = analyzer.SystemSettings.SystemControlState.SoftwareVersion,
                Revision = analyzer.SystemSettings.SystemControlState.SoftwareRevision,
                BootTime = handler.ConvertToDisplayTime(analyzer.SystemSettings.SystemControlState.BootDate.GetValueOrDefault()),
                SaveTime = handler.ConvertToDisplayTime(analyzer.SystemSettings.SystemControlState.DatabaseLastSave.GetValueOrDefault()),
            };

        }



        #region public RtfTemplate SelectedTemplate { get; set; }
        private RtfTemplate selTemplate;

        public RtfTemplate SelectedTemplate
        {
            get { return selTemplate; }
            set
            {
                // The new value is stored and notified first, so the lists below are built from
                // the new template.
                SetField(ref selTemplate, value, "SelectedTemplate");

                if (selTemplate == null)
                {
                    // A null template leaves empty arrays rather than null, which keeps the
                    // preview command disabled.
                    TemplateOptions = new TemplateOption[0];
                    TemplateRootObjects = new TemplateRootObject[0];

                }
                else
                {
                    // Every option starts unchecked. If nothing is changed, preview sets Options
                    // to an empty sequence; for options "A_x" and "B_y" both unticked, none are
                    // kept.
                    TemplateOptions = (from name in selTemplate.GetAllOptions()
                                      select new TemplateOption()
                                      {
                                          FullName = name,
                                          Include = false
                                      }).ToArray();
                                                            

                    TemplateRootObjects = GetTemplateRootObjects(selTemplate.TemplateType);
                }

                // The new root-object list may or may not contain a checked entry, so the command
                // is re-queried.
                ShowPreview.RaiseCanExecuteChanged();
            }
        }

        

        #endregion

        #region public TemplateOption[] TemplateOptions { get; set; }

        public TemplateOption[] TemplateOptions
        {
            get { return ro; }
            set { SetField(ref ro, value, "TemplateOptions"); }
        }
        private TemplateOption[] ro;

        public class TemplateOption 
        {
            public string FullName { get; set; }
            /// <summary>
            /// Shows the text after the first underscore: "Peak_Area" gives "Area". A name without
            /// '_' is returned whole, because IndexOf gives -1 and Substring(0) runs.
            /// </summary>
            public string Name { get { return FullName.Substring(FullName.IndexOf('_') + 1); } }
            public bool Include { get; set; }
        }

        #endregion

        #region public TemplateRootObject[] TemplateRootObjects { get; set; }

        public TemplateRootObject[] TemplateRootObjects
        {
            get { return tro; }
            set
            {
                SetField(ref tro, value, "TemplateRootObjects");
                // Each element of the assigned array gets a handler, so ticking an entry updates
                // the preview button. Handlers are only added, never removed.
                tro.ToList().ForEach(to => to.PropertyChanged += (s, e) => ShowPreview.RaiseCanExecuteChanged());
            }
        }

        private TemplateRootObject[] tro;

        public class TemplateRootObject : INPC
        {
            public object Object { get; set; }
            public string Name { get; set; }

            bool b;
            /// <summary>
            /// SetField raises PropertyChanged, which the handler added in TemplateRootObjects
            /// listens for.
            /// </summary>
            public bool Include { get { return b; } set { SetField(ref b, value, "Include"); } }
        }

        #endregion

        public class CyclesMeasurements
        {
        }

        /// <summary>
        /// Returns an empty array when no analyzer is current or the type is not handled; the
        /// second case also logs a warning. The starting Include value depends on the type:
        /// analyzer, cycles and trends start checked, methods and cycle results start unchecked,
        /// and applications start checked only for the current one.
        /// </summary>
        public TemplateRootObject[] GetTemplateRootObjects(Type t)
        {
            var l = new List<TemplateRootObject>();

            if (CurrentAnalyzer == null)
                return l.ToArray();


            if (t == typeof(GcAnalyzer))
            {
                return new[] { new TemplateRootObject()
                {
                    Object=CurrentAnalyzer,
                    Name=CurrentAnalyzer.Name,
                    Include=true
                } };
            }

            if (t == typeof(GcApplication))
            {
                var applications = GcModelExt.applications(CurrentAnalyzer);
                return (from app in applications
                    select new TemplateRootObject() {Object = app, Name = app.Name, Include = app == CurrentApplication})
                    .ToArray();

            }

            
            if (t == typeof(Method))
            {

                // Methods come from the global analyzer context, not from CurrentAnalyzer, and are
                // named "application/method".
                var applications = GcModel.AnalyzerContext.Analyzer.GcApplicationList;

                var meth1 = applications.SelectMany(app => app.MethodList.Select(meth => new TemplateRootObject()
                    {
                        Object = meth,
                        Name = string.Format("{0}/{1}", app.Name, meth.Name),
                        Include = false
                    }));

                return meth1.ToArray();
            }

            if (t == typeof(CycleData))
            {

                // Cycle data is the current selection in the analyzer's CycleView page, reached
                // through its TrendsVM data context.
                var h = UnityContainerHelper.TryResolve<IMainPresenterService>(UnityProvider.Container);

                var v = h.GetContentPage(KnownViewTypes.Analyzer, "CycleView") as System.Windows.Controls.UserControl;
                var trendsVM = v.DataContext as TrendsVM;

                var cycleViewVM = trendsVM.CycleViewVM;

                if (cycleViewVM.SelectedCycles == null)
                    return new TemplateRootObject[] { };

                var selectedList = (from CycleData cd in cycleViewVM.SelectedCycles select cd).ToArray();

                return (from cd in selectedList
                    select new TemplateRootObject() { Object = cd, Name = $" {cd.Runtime} --- {cd.ApplicationName}/{cd.StreamName}", Include = true })
                                    .ToArray();
            }

            if (t==typeof(CycleResult))
            {
                // Cycle results of all applications are merged and sorted newest first.
                var cycleResults = GcModelExt.applications(CurrentAnalyzer).SelectMany(app => app.CycleResults()).OrderByDescending(cr => cr.CycleRuntime);

                
                return (from cr in cycleResults
                        select new TemplateRootObject() { Object = cr, Name = $" {cr.CycleRuntime.ToLocalTime().ShortestString()} --- {cr.AppName}/{cr.StreamName}", Include = false })
                                   .ToArray();
            }

            if (t==typeof(TrendVM))
            {
                var presenterService = UnityContainerHelper.TryResolve<IMainPresenterService>(UnityProvider.Container);

                var v = presenterService.GetContentPage(KnownViewTypes.Analyzer, "CycleView") as System.Windows.Controls.UserControl;
                var trendsVM = v.DataContext as TrendsVM;

                // Charts are created for every trend before listing, so each trend passed on has
                // its charts built.
                trendsVM.Trends.ForEach(trend => trend.CreateCharts());
               
                var trendList = (from trend in trendsVM.Trends
                                 select new TemplateRootObject()
                                 {
                                     Object = trend,
                                     Name = trend.Name,
                                     Include = true
                                 })
                                   .ToArray();

                return trendList;
            }


            this.CS3Trace().Warn(CouldNotResolve => t.FullName);
            return l.ToArray();
        }


    }
}
