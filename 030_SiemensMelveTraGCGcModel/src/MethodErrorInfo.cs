/*
 * Carries an error description together with the type and id values of the object it concerns, and
 * optionally a child object; ToString returns only the description.
 */
using System;

namespace Siemens.MelveTra.GC.GcModel
{
    public class MethodErrorInfo
    {
        /// <summary>
        /// With params, ids can be passed as separate arguments; ChildObject stays null with this
        /// constructor.
        /// </summary>
        public MethodErrorInfo(string errorDescription, Type objectType, params object[] objectId)
        {
            Description = errorDescription;
            ObjectType = objectType;
            ObjectId = objectId;
        }

        public MethodErrorInfo(string errorDescription, Type objectType, object[] objectId, object childObject)
        {
            Description = errorDescription;
            ObjectType = objectType;
            ObjectId = objectId;
            ChildObject = childObject;
        }

        public override string ToString()
        {
            return Description;
        }

        public string Description { get; set; }
        public Type ObjectType { get; set; }
        public object[] ObjectId { get; set; }
        public object ChildObject { get; set; }
    }
}
