/*
 * Maps rows of the train and train_element tables to typed business objects. Each class registers
 * its table name, a select-all field list and a property-to-column map in its static constructor.
 * Each property reads or writes one column through Field and SetField. Train elements share the
 * application_id and train_id columns with trains.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;
using BO = Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess.MxTrain;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public class MxTrain : BOBase<BO>
    {
        public static string TableName;
        public static string FieldNames;

        /// <summary>
        /// Runs once before the first use of MxTrain. The map lives in BOBase&lt;MxTrain&gt;,
        /// separate from the map of MxTrainElement.
        /// </summary>
        static MxTrain()
        {
            TableName = "train";
            FieldNames = "*";
            BOBase<BO>.Property2FieldMap = new Dictionary<string, string>
            {
                { "ApplicationId", "application_id" },
                { "TrainId", "train_id" },
                { "TrainName", "train_name" }
            };
        }

        /// <summary>
        /// ApplicationId and TrainId are non-nullable, unlike the nullable columns of
        /// MxTrainElement.
        /// </summary>
        public int ApplicationId
        {
            get { return this.Field<int>("application_id"); }
            set { this.SetField<int>("application_id", value); }
        }

        public int TrainId
        {
            get { return this.Field<int>("train_id"); }
            set { this.SetField<int>("train_id", value); }
        }

        public string TrainName
        {
            get { return this.Field<string>("train_name"); }
            set { this.SetField<string>("train_name", value); }
        }
    }

    /// <summary>
    /// Uses its own type directly as the generic argument rather than a BO alias, but otherwise
    /// follows the same pattern as MxTrain.
    /// </summary>
    public class MxTrainElement : BOBase<MxTrainElement>
    {
        public static string TableName;
        public static string FieldNames;

        static MxTrainElement()
        {
            TableName = "train_element";
            FieldNames = "*";
            BOBase<MxTrainElement>.Property2FieldMap = new Dictionary<string, string>
            {
                { "ApplicationId", "application_id" },
                { "TrainId", "train_id" },
                { "ElementId", "element_id" },
                { "ElementType", "element_type" },
                { "ElementReferenceId", "element_reference_id" },
                { "ElementName", "element_name" }
            };
        }

        public int ApplicationId
        {
            get { return this.Field<int>("application_id"); }
            set { this.SetField<int>("application_id", value); }
        }

        public int TrainId
        {
            get { return this.Field<int>("train_id"); }
            set { this.SetField<int>("train_id", value); }
        }

        public int ElementId
        {
            get { return this.Field<int>("element_id"); }
            set { this.SetField<int>("element_id", value); }
        }

        /// <summary>
        /// ElementType and ElementReferenceId are int?, so an element can have neither of them set.
        /// </summary>
        public int? ElementType
        {
            get { return this.Field<int?>("element_type"); }
            set { this.SetField<int?>("element_type", value); }
        }

        public int? ElementReferenceId
        {
            get { return this.Field<int?>("element_reference_id"); }
            set { this.SetField<int?>("element_reference_id", value); }
        }

        public string ElementName
        {
            get { return this.Field<string>("element_name"); }
            set { this.SetField<string>("element_name", value); }
        }
    }
}
