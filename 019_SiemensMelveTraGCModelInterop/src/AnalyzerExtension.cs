/*
 * Links each analyzer model object to its matching GcModel analyzer and resolves elements across
 * the two models. Register stores the pair in AnalyzerRegistry, and the GetOtherAnalyzer overloads
 * look either side up again by its AnalyzerKey. GetParent walks IChild parent links upward until
 * it reaches an ancestor of the requested type. GetTrain and the IsElementOfTrain overloads
 * combine these steps: they find an element's enclosing application and analyzer, map the
 * application to its model counterpart, and check whether the train with the given Id has that
 * element assigned.
 */
#region Using Directives

using System;
using System.Linq;
using Model_GcAnalyzer = Siemens.MelveTra.GC.Model.GcAnalyzer;
using Model_GcApplication = Siemens.MelveTra.GC.Model.GcApplication;
using Model_GcTrain = Siemens.MelveTra.GC.Model.GcTrain;
using Interfaces_TrainElementType = Siemens.MelveTra.GC.BusinessLogic.Interfaces.TrainElementType;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Siemens.MelveTra.GC.CommonUtilities;
using object_IChild = Siemens.MelveTra.GC.GcModel.ObjectBase.IChild;

#endregion

namespace Siemens.MelveTra.GC.ModelInterop
{
    public static class AnalyzerExtension
    {
        /// <summary>
        /// Must run before any GetOtherAnalyzer lookup can succeed, because the lookups only find
        /// pairs stored here; the GcModel side is obtained from the model analyzer's connection.
        /// </summary>
        public static void Register(this Model_GcAnalyzer analyzerKHE)
        {
            GcModel.Analyzer analyzerCDS = GcModel.Analyzer.GetAnalyzer(analyzerKHE.GetConnection());
            AnalyzerRegistry.Instance.Register(analyzerKHE, analyzerCDS);
        }

        public static Model_GcApplication GetApplicationKHE(this Analyzer analyzer, GcModel.GcApplication application)
        {
            // The Id of the GcModel application is used to find the application with the same Id
            // on the model side.
            int applicationId = application.Id;
            Model_GcAnalyzer analyzerKHE;
            analyzerKHE = GetOtherAnalyzer(analyzer);
			// Without a registered counterpart there is no application list to search, so null is
			// returned.
			if (analyzerKHE!=null)
			{
				return analyzerKHE.ApplicationInfoList.GetApplicationInfoById(applicationId).Application;
			}
            return null;

        }

        /// <summary>
        /// Returns null when any link is missing: no enclosing application or analyzer, no
        /// registered counterpart analyzer, no matching model application, or no train with
        /// trainID.
        /// </summary>
        static Model_GcTrain GetTrain(this object hwElement, int trainID)
        {
            GcApplication parentApplication = hwElement.GetParent<GcApplication>();
            Analyzer parentAnalyzer = hwElement.GetParent<Analyzer>();
            if (parentAnalyzer != null && parentApplication != null)
            {
                Model_GcAnalyzer analyzerKHE = GetOtherAnalyzer(parentAnalyzer);
                if (analyzerKHE != null)
                {
                    Model_GcApplication appKHE = GetOtherApplication(parentApplication);
                    if (appKHE != null)
                        return appKHE.TrainList.FirstOrDefault(p => p.Id == trainID);
                }
            }
            return null;
        }

        /// <summary>
        /// True only when the train exists and lists this detector's Id under the Detector element
        /// type; the two overloads below do the same check for Temperature and Pressure.
        /// </summary>
        public static bool IsElementOfTrain(this AppDetector detector, int trainId)
        {
            Model_GcTrain train = GetTrain(detector, trainId);
            return train != null && train.IsAssigned(Interfaces_TrainElementType.Detector, detector.Id);
        }

        public static bool IsElementOfTrain(this AppTempController detector, int trainId)
        {
            Model_GcTrain train = GetTrain(detector, trainId);
            return train != null && train.IsAssigned(Interfaces_TrainElementType.Temperature, detector.Id);
        }

        public static bool IsElementOfTrain(this AppPressController detector, int trainId)
        {
            Model_GcTrain train = GetTrain(detector, trainId);
            return train != null && train.IsAssigned(Interfaces_TrainElementType.Pressure, detector.Id);
        }
        
        /// <summary>
        /// Get the parent of a given type.  Start by examining the immediate 
        /// parent and go up the parent chain until the parent of the given type
        /// is found. 
        /// </summary>
        public static T GetParent<T>(this object child) where T : class
        {
            // The immediate parent is checked first, so the nearest ancestor of type T wins.
            T parent = child.GetIChildParent<T>();
            if (parent == null)
            {
                // When the immediate parent is not a T but is itself an IChild, the search
                // continues from it. For a detector inside a collection inside an application,
                // GetParent<GcApplication> skips the collection and returns the application. The
                // walk ends with null once a parent is missing or is not an IChild.
                object_IChild coll = child.GetIChildParent<object_IChild>();
                if (coll != null)
                {
                    parent = coll.GetParent<T>();
                }
            }
            return parent;
        }

        public static T GetIChildParent<T>(this object child) where T : class
        {
            // Objects that are not IChild have no parent link, so they yield null; the parent is
            // cast with as, which also gives null when it is not a T.
            object_IChild collParent = child as object_IChild;
            if (collParent != null)
            {
                object myParent = collParent.GetParent();
                if (myParent != null)
                {
                    T myout = myParent as T;
                    return myout;
                }
            }
            return null;
        }

        public static Model_GcAnalyzer GetOtherAnalyzer(this Analyzer analyzer)
        {
            // A null AnalyzerKey means no registry entry can be looked up; the as cast also gives
            // null when the stored entry is of another type.
            int? key = analyzer.AnalyzerKey;
            if (key != null)
                return AnalyzerRegistry.Instance.RetrieveLeft(key.Value) as Model_GcAnalyzer;
            return null;
        }

        public static Analyzer GetOtherAnalyzer(this Model_GcAnalyzer analyzer)
        {
            // Mirrors the lookup above in the other direction, reading the GcModel side of the
            // pair.
            int? key = analyzer.AnalyzerKey;
            if (key != null)
                return AnalyzerRegistry.Instance.RetrieveRight(key.Value) as Analyzer;
            return null;
        }

        public static Model_GcApplication GetOtherApplication(this GcApplication app)
        {
            // The application's own analyzer is found first, because GetApplicationKHE needs it to
            // reach the registered model analyzer.
            Analyzer parentAnalyzer = app.GetParent<Analyzer>();
            if (parentAnalyzer != null)
            {
                GetOtherAnalyzer(parentAnalyzer);
                return GetApplicationKHE(parentAnalyzer, app);
            }
            return null;
        }

    }
}
