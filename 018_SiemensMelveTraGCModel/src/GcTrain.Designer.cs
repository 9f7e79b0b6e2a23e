using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Csla;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// GC Train Business Object<br/>
    /// </summary>
    [Serializable()]
    public partial class GcTrain : GcBusinessBase<GcTrain>, IDtoGcTrain, IDeferredDeletion
    {
        #region Static Property Definitions

        private static PropertyInfo<GcTrainElementList> trainElementListProperty =
            RegisterProperty<GcTrainElementList>(typeof(GcTrain), new PropertyInfo<GcTrainElementList>("TrainModuleList"));

        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(o => o.ApplicationId);
        /// <summary>
        /// Maintains metadata about <see cref="ApplicationId"/> property.
        /// </summary>
        public int ApplicationId
        {
            get { return GetProperty<int>(applicationIdProperty); }
            set { SetProperty<int>(applicationIdProperty, value); }
        }

        private static PropertyInfo<int> idProperty = RegisterProperty<int>(o => o.Id);
        /// <summary>
        /// Maintains metadata about <see cref="Id"/> property.
        /// </summary>
        public int Id
        {
            get { return GetProperty<int>(idProperty); }
            set { SetProperty<int>(idProperty, value); }
        }

        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(o => o.Name);
        /// <summary>
        /// Maintains metadata about <see cref="Name"/> property.
        /// </summary>
        [GcTestProp("0.000", "9.000")]
        public string Name
        {
            get { return GetProperty<string>(nameProperty); }
            set { SetProperty<string>(nameProperty, value); }
        }

        #endregion
    }
}
