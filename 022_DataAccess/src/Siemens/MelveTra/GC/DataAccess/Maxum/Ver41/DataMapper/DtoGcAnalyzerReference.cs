/*
 * Holds a minimal analyzer reference, just an integer id and a name, as settable properties.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver41.DataMapper
{
    public class DtoGcAnalyzerReference : IDtoGcAnalyzerReference
    {
        #region IDtoGcAnalyzerReference Members

        public int Id { get; set; }

        public string Name { get; set; }

        #endregion
    }
}
