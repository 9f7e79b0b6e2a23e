/*
 * Plain property bag implementing IDtoGcTrain with two int ids and a name, no logic.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    public class DtoGcTrain : IDtoGcTrain
    {
        public int ApplicationId { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }
    }
}
