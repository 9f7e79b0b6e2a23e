/*
 * Property bag implementing IDtoGcTrainElement. Id, TrainId and ApplicationId are plain ints that
 * default to 0, while ElementId is nullable and stays null when unset.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Ver43.DataMapper
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    public class DtoGcTrainElement : IDtoGcTrainElement
    {
        public int Id { get; set; }

        public int TrainId { get; set; }

        public int ApplicationId { get; set; }

        public TrainElementType ElementType { get; set; }

        public int? ElementId { get; set; }

        public string Name { get; set; }
    }
}
