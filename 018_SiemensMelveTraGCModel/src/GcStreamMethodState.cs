/*
 * Holds one stream method's state: application, stream and method ids, an enable flag and a status
 * text, all exposed only through getters. BuildStreamMethodState creates it through
 * DataPortal.FetchChild, which calls Child_Fetch to load the five values from a DTO, and Refresh
 * later writes a newer DTO's values over them.
 */
using System;

using Csla;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcStreamMethodState : GcBindableReadOnlyBase<GcStreamMethodState>
    {
        #region Csla Properties and Types
        private static PropertyInfo<Int32> applicationIdProperty = RegisterProperty<Int32>(o => o.ApplicationId);
        private static PropertyInfo<Int32> streamIdProperty = RegisterProperty<Int32>(o => o.StreamId);
        private static PropertyInfo<Int32> methodIdProperty = RegisterProperty<Int32>(o => o.MethodId);
        private static PropertyInfo<Boolean?> enableProperty = RegisterProperty<Boolean?>(o => o.Enable);
        private static PropertyInfo<String> statusProperty = RegisterProperty<String>(o => o.Status);
        #endregion

        #region Model Properties
        /// <summary>
        /// There are no setters, so outside code can only read these values; in this class they
        /// change only through Child_Fetch and Refresh.
        /// </summary>
        public Int32 ApplicationId
        {
            get { return GetProperty<Int32>(applicationIdProperty); }
        }
        public Int32 StreamId
        {
            get { return GetProperty<Int32>(streamIdProperty); }
        }
        public Int32 MethodId
        {
            get { return GetProperty<Int32>(methodIdProperty); }
        }
        public Boolean? Enable
        {
            get { return GetProperty<Boolean?>(enableProperty); }
        }
        public String Status
        {
            get { return GetProperty<String>(statusProperty); }
        }
        #endregion

        #region Data Access
        /// <summary>
        /// FetchChild creates the object and calls the Child_Fetch overload that takes (GcAnalyzer,
        /// IDtoGcStreamMethodState).
        /// </summary>
        internal static GcStreamMethodState BuildStreamMethodState(GcAnalyzer analyzer, IDtoGcStreamMethodState dto)
        {
            return DataPortal.FetchChild<GcStreamMethodState>(analyzer, dto);
        }
        /// <summary>
        /// Loads the five values with LoadProperty, wrapped by an EH built on the object that
        /// Logging.GetInstance returns. The analyzer argument is not read; it only selects this
        /// overload.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcStreamMethodState dto)
        {
            var l = Logging.GetInstance();
            var eh = new EH(l);

            LoadProperty<Int32>(applicationIdProperty, dto.ApplicationId);
            LoadProperty<Int32>(streamIdProperty, dto.StreamId);
            LoadProperty<Int32>(methodIdProperty, dto.MethodId);
            LoadProperty<Boolean?>(enableProperty, dto.Enable);
            LoadProperty<String>(statusProperty, dto.Status);
            // Exit runs only after the last load, so an exception while reading the DTO leaves
            // this call out.
            eh.Exit();
        }
        /// <summary>
        /// Unlike Child_Fetch, all five values go through SetProperty, the three ids included, so a
        /// refresh also overwrites the values that identify the method. dto must not be null, since
        /// every line dereferences it.
        /// </summary>
        internal void Refresh(IDtoGcStreamMethodState dto)
        {
            SetProperty<Int32>(applicationIdProperty, dto.ApplicationId);
            SetProperty<Int32>(streamIdProperty, dto.StreamId);
            SetProperty<Int32>(methodIdProperty, dto.MethodId);
            SetProperty<Boolean?>(enableProperty, dto.Enable);
            SetProperty<String>(statusProperty, dto.Status);
        }
        #endregion
    }
}
