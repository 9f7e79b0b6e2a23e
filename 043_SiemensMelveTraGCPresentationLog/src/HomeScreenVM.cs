/*
 * Holds the analyzer view model shown on the home screen and rebuilds it whenever the window
 * context reports a new current analyzer. The parameterless constructor fills it with random data
 * instead.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    class HomeScreenVM : InpcViewModel, IDisposable
    {
        private AnalyzerVM _analyzer;

        public AnalyzerVM Analyzer
        {
            get { return _analyzer; }
            set { SetField(ref _analyzer, value, "Analyzer"); }
        }

        public HomeScreenVM()
        {
            _analyzer = AnalyzerVM.BuildRandom();
        }

        /// <summary>
        /// Leaves Analyzer null when the context has no current analyzer, but subscribes to the
        /// change event either way.
        /// </summary>
        public HomeScreenVM(WindowContext context)
        {
            Model.GcAnalyzer analyzer = context.CurrentAnalyzer;

            if (null != analyzer)
            {
                _analyzer = AnalyzerVM.Build(analyzer);
            }

            context.AnalyzerChanged += context_AnalyzerChanged;
        }

        void context_AnalyzerChanged(object sender, EventArgs e)
        {
            WindowContext context = sender as WindowContext;
            Model.GcAnalyzer analyzer = context.CurrentAnalyzer;

            // Assigning through the setter raises the change notification, and a null analyzer
            // produces the Unknown placeholder.
            Analyzer = AnalyzerVM.Build(analyzer);
        }

        public void Dispose()
        {
            WindowContext.Instance.AnalyzerChanged -= context_AnalyzerChanged;

            if (null != _analyzer)
            {
                _analyzer.Dispose();
            }
        }
    }
}
