/*
 * Builds a selection key by passing each assigned value, under a fixed property name, to
 * AddProperty inherited from SelectionKeyBase. The class has no getters, so it only collects
 * values and cannot read them back.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated {
  using System;
  using Siemens.MelveTra.GC.CommonUtilities;

  internal class DaoGcSysDviDiPrimaryKey : SelectionKeyBase {
    /// <summary>
    /// A property that is never assigned is never passed to AddProperty. The name passed keeps the
    /// property's own capitalisation, for example "Hrdwr_id".
    /// </summary>
    public string    Hrdwr_id      {set {base.AddProperty("Hrdwr_id",value);}}
    public  int?     Adhref        {set {base.AddProperty("Adhref",value);}}
    public  int?     Status        {set {base.AddProperty("Status",value);}}
    public  Boolean? Exclusive     {set {base.AddProperty("Exclusive",value);}}
    public  int?     Type          {set {base.AddProperty("Type",value);}}
    public  int?     Chanformat    {set {base.AddProperty("Chanformat",value);}}
    public  Boolean? Value         {set {base.AddProperty("Value",value);}}
    public  Boolean? Scanenable    {set {base.AddProperty("Scanenable",value);}}
    public  int?     Scanrate      {set {base.AddProperty("Scanrate",value);}}
    public  int?     Dvi_id        {set {base.AddProperty("Dvi_id",value);}}
    public DaoGcSysDviDiPrimaryKey() {}
	}
}
