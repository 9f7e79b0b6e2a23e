/*
 * Represents a read-only reference with an id and a name, loaded as a CSLA child object from a
 * data transfer object. BuildGcAnalyzerReference hands the analyzer and the DTO to the data
 * portal, which calls Child_Fetch to copy both values into the registered properties. Neither
 * property has a setter, so that load is the only place the values are set.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;
    using Csla;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.Model;

    [Serializable]
    public class GcAnalyzerReference : GcBusinessBase<GcAnalyzerReference>
    {
        /// <summary>
        /// The constructor is private, so instances come only through the data portal factory.
        /// </summary>
        private GcAnalyzerReference() { }
        #region Business Properties

        /// <summary>
        /// Id Property.
        /// </summary>

        private static PropertyInfo<int> idProperty = RegisterProperty(o => o.Id);
        /// <summary>
        /// Gets the ID value.
        /// </summary>
        public int Id
        {
            get { return GetProperty(idProperty); }
        }
        #region Display

        /// <summary>
        /// Name Property.
        /// </summary>
        private static PropertyInfo<string> nameProperty = RegisterProperty(o => o.Name);
        /// <summary>
        /// Gets the Name value.
        /// </summary>
        public string Name
        {
            get { return GetProperty(nameProperty); }
        }
        #endregion
        #endregion

        #region Factory Methods
        internal static GcAnalyzerReference BuildGcAnalyzerReference(GcAnalyzer analyzer, IDtoGcAnalyzerReference data)
        {
            return DataPortal.FetchChild<GcAnalyzerReference>(analyzer, data);
        }
        #endregion

        #region Child Data Access
        /// <summary>
        /// Loads an analyzer reference from its data transfer object.
        /// </summary>

        private void Child_Fetch(GcAnalyzer analyzer, IDtoGcAnalyzerReference dto)
        {

            // LoadProperty stores the values without running business rules or marking the object
            // dirty. The analyzer argument is not read here.
            LoadProperty(idProperty, dto.Id);
            LoadProperty(nameProperty, dto.Name);
        }


        #endregion

    }
}
