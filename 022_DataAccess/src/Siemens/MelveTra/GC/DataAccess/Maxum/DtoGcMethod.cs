/*
 * Holds one method, identified by application id and id, with its method type and name.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcMethod : IDtoGcMethod
    {
        #region IDtoGcMethod Members

        public int ApplicationId { get; set; }
        public int Id { get; set; }

        public MethodType MethodType { get; set; }
        public string Name { get; set; }
        #endregion
    }
}
