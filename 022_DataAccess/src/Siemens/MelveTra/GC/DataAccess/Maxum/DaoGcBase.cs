using System.Collections.Generic;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DaoGcBase
    {
        /// <summary>
        /// A record counts as valid until a caller sets this to false.
        /// </summary>
        private bool _recordIsValid = true;
        private string _recordIsInvalidInfo;
        /// <summary>
        /// Holds names of fields read from the database; duplicates are kept because Add does no
        /// check.
        /// </summary>
        private List<string> _usedFields = new List<string>();

        //	container property(s)
        #region container property(s)

        public bool RecordIsValid
        {
            get
            {
                return _recordIsValid;
            }
            set
            {
                _recordIsValid = value;
            }
        }

        public string RecordIsInvalidInfo
        {
            get
            {
                return _recordIsInvalidInfo;
            }
            set
            {
                _recordIsInvalidInfo = value;
            }
        }

        //  this functions returns "false" if the original select statement did not contain this field
        //  note that a field exists if, and only if, the field has explicitly been read from the data base!
        public bool IsFieldUsed(string fieldname)
        {
            // The comparison is exact and case-sensitive, so the name must match the spelling
            // given to AddUsedField.
            return _usedFields.Contains(fieldname);
        }

        protected virtual void AddUsedField(string fieldname)
        {
            _usedFields.Add(fieldname);
        }

        public override string ToString()
        {
            // A null info value is concatenated as an empty string, so this never throws.
            return "DaoGcBase: _recordIsValid=" + _recordIsValid.ToString() + ", _recordIsInvalidInfo=" + _recordIsInvalidInfo;
        }

        #endregion container property(s)
    }
}
