/*
 * Holds one IDtoGcAppdi configuration record keyed by application id and id, with hardware id, two
 * text strings, limit references and the Hrdwrapp and Hrdwrref values.
 */
using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoGcAppdi : IDtoGcAppdi
    {
        #region IDtoGcAppdi Members
        public int ApplicationId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public bool? Enable { get; set; }
        public string HardwareId { get; set; }
        public string Text0 { get; set; }
        public string Text1 { get; set; }
        public int? LimitApp { get; set; }
        public int? LimitRef { get; set; }
        public int? Hrdwrapp { get; set; }
        public int? Hrdwrref { get; set; }
        #endregion
    }
}
