/*
 * Select builder that can also seed its keys from a SelectionKeyBase.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    public class SqlSelectBuilder : Siemens.MelveTra.GC.DbAccess.SqlSelectBuilder
    {
        public SqlSelectBuilder(string tablename)
            : base(tablename)
        {
        }

        public void AddKeyBase(SelectionKeyBase keyBase)
        {
            // Replaces the whole dictionary, so this call must come before any other key is added;
            // it throws once a key exists.
            if (_keys.Count == 0)
            {
                _keys = keyBase.GetDictionary();
            }
            else
            {
                throw new Exception("SqlSelectBuilder: AddKeyBase only allowed as long as no other keys are set.");
            }
        }
    }
}
