using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// This DAO access primary key object class allows for selection objects to be built. It is used as a parameter when retrieving a list of
    /// DaoGcStatmon objects.
    /// </summary>
    internal class DaoGcStatmonPrimaryKey : SelectionKeyBase
    {
    
        /// <summary>
        /// Sets the “Id” value.
        /// </summary>
        public int Id
        {
            // Id is the only non-nullable criterion, so it cannot be given null. Every property
            // here is set-only, so a criterion can be added but never read back from this object.
            set { AddProperty("Id", value); }
        }
    
        /// <summary>
        /// Sets the “Status_option” value.
        /// </summary>
        public int? Status_option
        {
            // Assigning null to a nullable criterion still makes the AddProperty call with
            // "Status_option". How a null criterion filters is decided by AddProperty, not here.
            set { AddProperty("Status_option", value); }
        }
    
        /// <summary>
        /// Sets the “Streamapp” value.
        /// </summary>
        public int? Streamapp
        {
            set { AddProperty("Streamapp", value); }
        }
    
        /// <summary>
        /// Sets the “Streamref” value.
        /// </summary>
        public int? Streamref
        {
            set { AddProperty("Streamref", value); }
        }
    
        /// <summary>
        /// Sets the “Sourcekey” value.
        /// </summary>
        public string Sourcekey
        {
            // The string literal, not the property name, names the criterion. Renaming the
            // property leaves the key unchanged, and a typo in the literal is not caught at
            // compile time.
            set { AddProperty("Sourcekey", value); }
        }
    
        /// <summary>
        /// Sets the “Sourceattribute” value.
        /// </summary>
        public int? Sourceattribute
        {
            set { AddProperty("Sourceattribute", value); }
        }
    
        /// <summary>
        /// Sets the “Name” value.
        /// </summary>
        public string Name
        {
            set { AddProperty("Name", value); }
        }
    
        /// <summary>
        /// Sets the “Current_value” value.
        /// </summary>
        public double? Current_value
        {
            set { AddProperty("Current_value", value); }
        }
    
        /// <summary>
        /// Sets the “Current_time” value.
        /// </summary>
        public DateTime? Current_time
        {
            set { AddProperty("Current_time", value); }
        }
    
        /// <summary>
        /// Sets the “Current_status” value.
        /// </summary>
        public int? Current_status
        {
            set { AddProperty("Current_status", value); }
        }
    
        /// <summary>
        /// Sets the “Scan_option” value.
        /// </summary>
        public int? Scan_option
        {
            set { AddProperty("Scan_option", value); }
        }
    
        /// <summary>
        /// Sets the “Action” value.
        /// </summary>
        public int? Action
        {
            set { AddProperty("Action", value); }
        }
    
        /// <summary>
        /// Sets the “Max_values” value.
        /// </summary>
        public int? Max_values
        {
            set { AddProperty("Max_values", value); }
        }
    
        /// <summary>
        /// Sets the “Binvalues” value.
        /// </summary>
        public byte[] Binvalues
        {
            // The array reference is passed on as is, and no copy is made here.
            set { AddProperty("Binvalues", value); }
        }
    
        /// <summary>
        /// Sets the “Bintimes” value.
        /// </summary>
        public byte[] Bintimes
        {
            set { AddProperty("Bintimes", value); }
        }
    
        /// <summary>
        /// Sets the “Binstatus” value.
        /// </summary>
        public byte[] Binstatus
        {
            set { AddProperty("Binstatus", value); }
        }
    
        /// <summary>
        /// Sets the “Counter” value.
        /// </summary>
        public int? Counter
        {
            set { AddProperty("Counter", value); }
        }
    
        /// <summary>
        /// Sets the “Num_values” value.
        /// </summary>
        public int? Num_values
        {
            // Each assignment calls AddProperty again. So assigning the same property twice
            // depends on how AddProperty treats a repeated name.
            set { AddProperty("Num_values", value); }
        }
    
        /// <summary>
        /// Sets the “Mean” value.
        /// </summary>
        public double? Mean
        {
            set { AddProperty("Mean", value); }
        }
    
        /// <summary>
        /// Sets the “Stdev” value.
        /// </summary>
        public double? Stdev
        {
            set { AddProperty("Stdev", value); }
        }
    
        /// <summary>
        /// Sets the “Rangehi” value.
        /// </summary>
        public double? Rangehi
        {
            set { AddProperty("Rangehi", value); }
        }
    
        /// <summary>
        /// Sets the “Rangelo” value.
        /// </summary>
        public double? Rangelo
        {
            set { AddProperty("Rangelo", value); }
        }
    
        /// <summary>
        /// Sets the “Report” value.
        /// </summary>
        public string Report
        {
            set { AddProperty("Report", value); }
        }
    
        /// <summary>
        /// Sets the “Paramoffset” value.
        /// </summary>
        public int? Paramoffset
        {
            set { AddProperty("Paramoffset", value); }
        }
    }
}
