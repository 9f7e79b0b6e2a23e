using System;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Table: GC_MSGBUFFER_0 of enumeration type table has queriing methods.
    /// </summary>
    internal class DaoGcMsgbuffer : DaoGcBase
    {
        /// <summary>
        /// Column Id.
        /// </summary>
        private int _id;


        /// <summary>
        /// Access method for column Id.
        /// </summary>
        public int Id
        {
            // Reading a property never marks its field as used. Only the setter does that.
            get { return _id; }
            set
            { 
                // The field is assigned before the name is recorded, so the new value is already
                // in place when AddUsedField runs.
                _id = value;
                // The name given to AddUsedField is lower case, unlike the property name. It is
                // recorded on every set, even when the new value equals the old one, so setting a
                // field back to its old value still marks it as used.
                AddUsedField("id");
            }
        }

        /// <summary>
        /// Column Anlz.
        /// </summary>
        private Nullable<int> _anlz = default(Nullable<int>);


        /// <summary>
        /// Access method for column Anlz.
        /// </summary>
        public Nullable<int> Anlz
        {
            // Nullable columns start as null, so an unset Anlz reads null. Id is a plain int and
            // reads 0 until it is set.
            get { return _anlz; }
            set
            { 
                _anlz = value;
                AddUsedField("anlz");
            }
        }

        /// <summary>
        /// Column Application.
        /// </summary>
        private Nullable<int> _application = default(Nullable<int>);


        /// <summary>
        /// Access method for column Application.
        /// </summary>
        public Nullable<int> Application
        {
            get { return _application; }
            set
            { 
                _application = value;
                AddUsedField("application");
            }
        }

        /// <summary>
        /// Column Stream.
        /// </summary>
        private Nullable<int> _stream = default(Nullable<int>);


        /// <summary>
        /// Access method for column Stream.
        /// </summary>
        public Nullable<int> Stream
        {
            get { return _stream; }
            set
            { 
                _stream = value;
                AddUsedField("stream");
            }
        }

        /// <summary>
        /// Column Action.
        /// </summary>
        private Nullable<int> _action = default(Nullable<int>);


        /// <summary>
        /// Access method for column Action.
        /// </summary>
        public Nullable<int> Action
        {
            get { return _action; }
            set
            { 
                _action = value;
                AddUsedField("action");
            }
        }

        /// <summary>
        /// Column Value.
        /// </summary>
        private string _value;


        /// <summary>
        /// Access method for column Value.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            { 
                _value = value;
                AddUsedField("value");
            }
        }

        /// <summary>
        /// Dump properties including values.
        /// </summary>
        /// <returns>Properties with values as a string.</returns>
        public override string ToString()
        {
            // _id is a non-nullable int, so this call cannot fail on null.
            return "DaoGcMsgbuffer: id=" + _id.ToString() + ", ";
        }
    }
}
