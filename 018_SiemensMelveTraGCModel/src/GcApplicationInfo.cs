using System;
using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// One application of an analyzer as the analyzer lists it: its id and name, with the full
    /// editable application and its live state loaded on first use. The application is saved,
    /// inserted or deleted through this entry when the analyzer saves.
    /// </summary>
    [Serializable]
    public class GcApplicationInfo : GcBusinessBase<GcApplicationInfo>
    {
        private static PropertyInfo<int> IdProperty = RegisterProperty<int>(o => o.Id);
        public int Id
        {
            get { return GetProperty(IdProperty); }
        }

        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(o => o.Name);
        /// <summary>
        /// The loaded application's name, so a renamed application shows its new name here.
        /// </summary>
        public string Name
        {
            get
            {
                if (FieldManager.FieldExists(ApplicationProperty))
                {
                    return ReadProperty(ApplicationProperty).Name;
                }
                return GetProperty(NameProperty);
            }
        }

        private static PropertyInfo<GcApplication> ApplicationProperty = RegisterProperty<GcApplication>(o => o.Application);
        public GcApplication Application
        {
            get
            {
                if (!FieldManager.FieldExists(ApplicationProperty))
                {
                    LoadProperty(ApplicationProperty, GcApplication.BuildGcApplication(ParentAnalyzer, this));
                }
                return GetProperty(ApplicationProperty);
            }
        }

        [NotUndoable]
        [NonSerialized]
        private GcApplicationState _state;

        /// <summary>
        /// Live state of the application; null for an application not yet stored on the analyzer.
        /// </summary>
        public GcApplicationState State
        {
            get
            {
                if (_state == null && !IsNew && ParentAnalyzer != null)
                {
                    _state = GcApplicationState.GetGcApplicationState(ParentAnalyzer, this);
                }
                return _state;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public override void Release()
        {
            base.Release();
            if (_state != null)
            {
                _state.Release();
                _state = null;
            }
            if (FieldManager.FieldExists(ApplicationProperty))
            {
                ReadProperty(ApplicationProperty).Release();
            }
        }

        #region Factory Methods

        internal static GcApplicationInfo GetGcApplicationInfo(GcAnalyzer analyzer, IDtoGcApplication dto)
        {
            return DataPortal.FetchChild<GcApplicationInfo>(analyzer, dto);
        }

        internal static GcApplicationInfo NewGcApplicationInfo(GcAnalyzer analyzer, int id, string name)
        {
            return DataPortal.CreateChild<GcApplicationInfo>(analyzer, id, name);
        }

        private GcApplicationInfo()
        { /* require use of factory methods */ }

        #endregion

        #region Data Access

        private void Child_Fetch(GcAnalyzer analyzer, IDtoGcApplication dto)
        {
            ParentAnalyzer = analyzer;
            LoadProperty(IdProperty, dto.Id);
            LoadProperty(NameProperty, dto.Name);
        }

        private void Child_Create(GcAnalyzer analyzer, int id, string name)
        {
            ParentAnalyzer = analyzer;
            LoadProperty(IdProperty, id);
            LoadProperty(NameProperty, name);
            LoadProperty(ApplicationProperty, GcApplication.CreateGcApplication(analyzer, id, name));
        }

        private void Child_Insert()
        {
            CheckedUpdateChild(ApplicationProperty);
        }

        private void Child_Update()
        {
            CheckedUpdateChild(ApplicationProperty);
        }

        /// <summary>
        /// A removed entry deletes its application: the application is marked deleted and saved,
        /// which clears its children and queues its row for deferred deletion.
        /// </summary>
        private void Child_DeleteSelf()
        {
            GcApplication application = Application;
            application.DeleteItem();
            DataPortal.UpdateChild(application);
        }

        #endregion
    }
}
