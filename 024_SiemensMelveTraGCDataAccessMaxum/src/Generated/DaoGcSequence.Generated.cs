/*
 * Holds the values of one sequence row keyed by application_id and id. Each property setter stores
 * its value and also passes the lowercase column name to AddUsedField, which DaoGcBase supplies.
 * The getters only return the stored fields.
 */
using System;
using Siemens.MelveTra.GCInjection.BusinessLogic.Interfaces;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    internal class DaoGcSequence : DaoGcBase
    {
        private int _application_id;
        private int _id;
        private string _name;
        /// <summary>
        /// These nullable fields start as null, so a type, flag or program value that was never set
        /// reads as null rather than 0 or false.
        /// </summary>
        private int? _type = null;
        private bool? _stopatend = null;
        private int? _seqpgm = null;
        private int? _seqpgmtype = null;
        
        public int Application_id
        {
            get { return _application_id; }
            // A column is passed to AddUsedField only through its setter, so writing to the
            // backing field directly skips that call.
            set { _application_id = value; AddUsedField("application_id");}
        }
        
        public int Id
        {
            get { return _id; }
            set { _id = value; AddUsedField("id");}
        }
        
        public string Name
        {
            get { return _name; }
            set { _name = value; AddUsedField("name");}
        }
        
        public int? Type
        {
            get { return _type; }
            set { _type = value; AddUsedField("type");}
        }
        
        public bool? Stopatend
        {
            get { return _stopatend; }
            set { _stopatend = value; AddUsedField("stopatend");}
        }
        
        public int? Seqpgm
        {
            get { return _seqpgm; }
            set { _seqpgm = value; AddUsedField("seqpgm");}
        }
        
        public int? Seqpgmtype
        {
            get { return _seqpgmtype; }
            set { _seqpgmtype = value; AddUsedField("seqpgmtype");}
        }

        /// <summary>
        /// Prints only application_id and id and keeps the trailing separator. For example, 3 and 7
        /// give "DaoGcSequence: application_id=3, id=7, ".
        /// </summary>
        public override string ToString()
        {
            return "DaoGcSequence: application_id=" + _application_id.ToString() +
				", id=" + _id.ToString() +
				", "; 
        }
    }
}
