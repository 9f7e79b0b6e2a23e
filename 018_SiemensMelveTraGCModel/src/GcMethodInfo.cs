/*
 * Holds the application id, id, method type and name of a method entry as CSLA-registered
 * properties, and exposes them through getters only. Instances come from the CSLA data portal as
 * child objects. One Child_Fetch overload copies the values from a DTO, and the other fills a
 * placeholder from an application and a bare id. Refresh later overwrites the values from another
 * DTO, while IsDirty stays false so the object never reports pending changes.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcMethodInfo : GcBusinessBase<GcMethodInfo>, IDtoGcMethod, IHasIdentificationTag
    {
        #region Properties
        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(new PropertyInfo<int>("ApplicationId", "ApplicationId"));
        private static PropertyInfo<int> idProperty = RegisterProperty<int>(new PropertyInfo<int>("Id", "Id"));
        private static PropertyInfo<MethodType> methodTypeProperty = RegisterProperty<MethodType>(new PropertyInfo<MethodType>("MethodType", "MethodType"));
        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name", "Name"));

        /// <summary>
        /// Prefixes the parent application's tag, so a parent tag "A" with Id 7 gives
        /// "A:GcMethodInfo-7".
        /// </summary>
        public string IdentificationTag { get { return string.Format("{0}:GcMethodInfo-{1}", ParentApplication.IdentificationTag, Id); } }
        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
        }
        public int Id
        {
            get { return GetProperty(idProperty); }
        }

        public MethodType MethodType
        {
            get { return GetProperty(methodTypeProperty); }
        }

        public string Name
        {
            get { return GetProperty(nameProperty); }
        }
        #endregion
        #region Static
        /// <summary>
        /// Builds a method from the data transfer object.
        /// </summary>
        static internal GcMethodInfo BuildGcMethodInfo(GcAnalyzer analyzer, GcApplication app, GcMethodInfoList gcMethod, IDtoGcMethod dto)
        {
            // FetchChild runs the Child_Fetch overload whose parameters match (analyzer, app,
            // dto), which is the DTO-copying one.
            return DataPortal.FetchChild<GcMethodInfo>(analyzer, app, dto);
        }
        /// <summary>
        /// Uses SetProperty rather than LoadProperty, so each overwrite goes through CSLA's normal
        /// set path with change notification, unlike the initial load.
        /// </summary>
        internal void Refresh(IDtoGcMethod dto)
        {
            SetProperty(applicationIdProperty, dto.ApplicationId);
            SetProperty(idProperty, dto.Id);
            SetProperty(methodTypeProperty, dto.MethodType);
            SetProperty(nameProperty, dto.Name);
        }
        /// <summary>
        /// Creates a dummy method.
        /// </summary>
        public static GcMethodInfo CreateDummyMethodInfo(GcAnalyzer analyzer, GcApplication application, int methodId)
        {
            // Passing an int id selects the placeholder Child_Fetch overload instead of the DTO
            // one.
            return DataPortal.FetchChild<GcMethodInfo>(analyzer, application, methodId);
        }
        #endregion
        #region Base Support
        /// <summary>
        /// Forced false, so even after Refresh changes values the object never counts as modified.
        /// </summary>
        public override bool IsDirty { get { return false; } }
        #endregion
        #region Service Methods
        protected void Child_Fetch(GcAnalyzer analyzer, GcApplication app, IDtoGcMethod dto)
        {
            Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            // Guards dto with this message before any of its members are read below.
            eh.Check_NotNull(dto, "dto was null");
            ParentAnalyzer = analyzer;
            // Marks the object as a child, so CSLA handles it through its parent rather than as a
            // standalone root.
            MarkAsChild();
            // LoadProperty sets the values without rule checks or change notification, as fits a
            // fresh load.
            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(idProperty, dto.Id);
            LoadProperty(methodTypeProperty, dto.MethodType);
            LoadProperty(nameProperty, dto.Name);
            eh.Exit();
        }
        protected void Child_Fetch(GcAnalyzer analyzer, GcApplication app, int id)
        {
            Siemens.MelveTra.GC.CommonUtilities.Logging log = Siemens.MelveTra.GC.CommonUtilities.Logging.GetInstance();
            EH eh = new EH(log);
            ParentAnalyzer = analyzer;
            MarkAsChild();
            // app must be non-null here because its Id is read directly.
            LoadProperty(applicationIdProperty, app.Id);
            LoadProperty(idProperty, id);
            LoadProperty(methodTypeProperty, MethodType.Unknown);// dummy
            // The name is just the id as text, so id 12 yields Name "12" with MethodType Unknown.
            LoadProperty(nameProperty, id.ToString());
            eh.Exit();
        }
        #endregion
        /// <summary>
        /// Returns true only for an exact, case-sensitive match on one of the four names; any other
        /// string, including null, falls through to false.
        /// </summary>
        public bool IsPropertyUsed(string property)
        {
            switch (property)
            {
                case "ApplicationId":
                case "Id":
                case "MethodType":
                case "Name":
                    return true;
            }

            return false;
        }
    }
}
