using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// This DAO component implements the access layer to:
    /// DaoGcStatmonRule table.
    /// </summary>
    internal class DaoGcStatmonRule : DaoGcBase
    {
    
        /// <summary>
        /// /// Gets or sets a value in the “ID” field of the “db” table via the _id member field.
        /// </summary>
        public int Id
        {
            get { return _id; }
            // Every assignment records "id" as used, even when the value is unchanged. A property
            // that is never assigned is never recorded, whatever it reads.
            set { _id = value; AddUsedField("id"); }
        }
    
        /// <summary>
        /// /// Gets or sets a value in the “RULENUM” field of the “db” table via the _rulenum member field.
        /// </summary>
        public int Rulenum
        {
            get { return _rulenum; }
            // Rulenum is non-nullable, so before assignment it reads 0. Only the used-field record
            // tells that apart from an assigned 0.
            set { _rulenum = value; AddUsedField("rulenum"); }
        }
    
        /// <summary>
        /// /// Gets or sets a value in the “RULETYPE” field of the “db” table via the _ruletype member field.
        /// </summary>
        public int? Ruletype
        {
            get { return _ruletype; }
            // The value is stored before the field is recorded. If AddUsedField throws, the new
            // value is kept but not marked as used.
            set { _ruletype = value; AddUsedField("ruletype"); }
        }
    
        /// <summary>
        /// /// Gets or sets a value in the “FACTOR1” field of the “db” table via the _factor1 member field.
        /// </summary>
        public Double? Factor1
        {
            get { return _factor1; }
            set { _factor1 = value; AddUsedField("factor1"); }
        }
    
        /// <summary>
        /// /// Gets or sets a value in the “FACTOR2” field of the “db” table via the _factor2 member field.
        /// </summary>
        public Double? Factor2
        {
            get { return _factor2; }
            set { _factor2 = value; AddUsedField("factor2"); }
        }
    
        /// <summary>
        /// /// Gets or sets a value in the “FACTOR3” field of the “db” table via the _factor3 member field.
        /// </summary>
        public Double? Factor3
        {
            get { return _factor3; }
            set { _factor3 = value; AddUsedField("factor3"); }
        }
    
        /// <summary>
        /// /// Gets or sets a value in the “FACTOR4” field of the “db” table via the _factor4 member field.
        /// </summary>
        public Double? Factor4
        {
            get { return _factor4; }
            set { _factor4 = value; AddUsedField("factor4"); }
        }
    
        /// <summary>
        /// /// Gets or sets a value in the “ALMAPP” field of the “db” table via the _almapp member field.
        /// </summary>
        public int? Almapp
        {
            get { return _almapp; }
            set { _almapp = value; AddUsedField("almapp"); }
        }
    
        /// <summary>
        /// /// Gets or sets a value in the “ALMREF” field of the “db” table via the _almref member field.
        /// </summary>
        public int? Almref
        {
            get { return _almref; }
            set { _almref = value; AddUsedField("almref"); }
        }
    
        /// <summary>
        /// The built in toString for this DAO component.
        /// </summary>
        /// <returns>A formatted string.</returns>
        public override string ToString()
        {
            // Only id and rulenum appear, both non-nullable, so nothing here has to guard against
            // null.
            return "DaoGcStatmonRule: id=" + _id.ToString() + ", rulenum=" + _rulenum.ToString() + ", ";
        }
    
        private int _id;
        private int _rulenum;
        /// <summary>
        /// These fields start as null without going through their setters, so the initial null is
        /// never recorded as a used field.
        /// </summary>
        private int? _ruletype = null;
        private Double? _factor1 = null;
        private Double? _factor2 = null;
        private Double? _factor3 = null;
        private Double? _factor4 = null;
        private int? _almapp = null;
        private int? _almref = null;
        /// <summary> 
        /// End of auto-generated DAO component.
        /// </summary>
    }
}
