using System;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
  /* 
   * DaoGcAppPressctlBase:
   * Maxum database Code generation. 
   * Each access functions per primary key and column is encapsulated into a SelectionKeyBase instance. 
   * Its based on the Schem-File  overview_tables_Maxum.xml. 
   * ATTENTION - CODE CHANGE IS NOT ALLOWED! 
   */
  /// <summary>
  /// encapsulation of primary keys and columns of DaoGcAppPressctl as SelectionKeyBase instances. 
  /// </summary>
  internal  class DaoGcAppPressctlPrimaryKey : SelectionKeyBase
  {
    /// <summary>
    /// Every property here is write-only and its only effect is one AddProperty call with the
    /// property name and the assigned value. Nothing in this class reads a value back.
    /// </summary>
    public int Application_id 
    {
      set
      {
        // The name goes to AddProperty as the literal "Application_id", in property case. Renaming
        // the property leaves this string unchanged.
        AddProperty("Application_id" , value);
      }
    }
    // End Application_id

    public int Id 
    {
      // Application_id and Id are plain int, so they cannot be assigned null. Assigning 0 still
      // makes the AddProperty call.
      set
      {
        AddProperty("Id" , value);
      }
    }
    // End Id

    public System.Nullable< int > Ezid 
    {
      set
      {
        // Nullable setters call AddProperty even when the value is null, so assigning null is not
        // the same as never assigning the property.
        AddProperty("Ezid" , value);
      }
    }
    // End Ezid

    public System.String Hrdwr_id 
    {
      set
      {
        // Strings reach AddProperty as given, null or empty included. Nothing trims them or checks
        // their length.
        AddProperty("Hrdwr_id" , value);
      }
    }
    // End Hrdwr_id

    public System.String Name 
    {
      set
      {
        AddProperty("Name" , value);
      }
    }
    // End Name

    public System.Nullable< int > Type 
    {
      set
      {
        AddProperty("Type" , value);
      }
    }
    // End Type

    public System.String Ezname 
    {
      set
      {
        AddProperty("Ezname" , value);
      }
    }
    // End Ezname

    public System.Nullable< double > Meas 
    {
      // Double values are passed without any range, rounding or NaN check.
      set
      {
        AddProperty("Meas" , value);
      }
    }
    // End Meas

    public System.Nullable< int > Measapp 
    {
      set
      {
        AddProperty("Measapp" , value);
      }
    }
    // End Measapp

    public System.Nullable< int > Measref 
    {
      set
      {
        AddProperty("Measref" , value);
      }
    }
    // End Measref

    public System.Nullable< int > Status 
    {
      set
      {
        // Assigning a property twice makes two AddProperty calls. Which value the key then holds
        // is decided by AddProperty.
        AddProperty("Status" , value);
      }
    }
    // End Status

    public System.Nullable< int > Epctype 
    {
      set
      {
        AddProperty("Epctype" , value);
      }
    }
    // End Epctype

    public System.Nullable< int > Unitstype 
    {
      set
      {
        AddProperty("Unitstype" , value);
      }
    }
    // End Unitstype

    public System.Nullable<bool> Outofcontrol 
    {
      set
      {
        // Nullable<bool> follows the same rule: null, true and false each produce an AddProperty
        // call.
        AddProperty("Outofcontrol" , value);
      }
    }
    // End Outofcontrol

    public System.Nullable< int > Outdiapp 
    {
      set
      {
        AddProperty("Outdiapp" , value);
      }
    }
    // End Outdiapp

    public System.Nullable< int > Outdiref 
    {
      set
      {
        AddProperty("Outdiref" , value);
      }
    }
    // End Outdiref

    public System.Nullable<bool> Pwmenread 
    {
      set
      {
        AddProperty("Pwmenread" , value);
      }
    }
    // End Pwmenread

    public System.Nullable<bool> Pwmenwrite 
    {
      set
      {
        AddProperty("Pwmenwrite" , value);
      }
    }
    // End Pwmenwrite

    public System.Nullable< int > Pwmendoapp 
    {
      set
      {
        AddProperty("Pwmendoapp" , value);
      }
    }
    // End Pwmendoapp

    public System.Nullable< int > Pwmendoref 
    {
      set
      {
        AddProperty("Pwmendoref" , value);
      }
    }
    // End Pwmendoref

    public System.Nullable< double > Setread 
    {
      set
      {
        AddProperty("Setread" , value);
      }
    }
    // End Setread

    public System.Nullable< double > Setwrite 
    {
      set
      {
        AddProperty("Setwrite" , value);
      }
    }
    // End Setwrite

    public System.Nullable< int > Setaoapp 
    {
      set
      {
        AddProperty("Setaoapp" , value);
      }
    }
    // End Setaoapp

    public System.Nullable< int > Setaoref 
    {
      set
      {
        AddProperty("Setaoref" , value);
      }
    }
    // End Setaoref

    public System.Nullable< double > Devread 
    {
      set
      {
        AddProperty("Devread" , value);
      }
    }
    // End Devread

    public System.Nullable< double > Devwrite 
    {
      set
      {
        AddProperty("Devwrite" , value);
      }
    }
    // End Devwrite

    public System.Nullable< int > Devaoapp 
    {
      set
      {
        AddProperty("Devaoapp" , value);
      }
    }
    // End Devaoapp

    public System.Nullable< int > Devaoref 
    {
      set
      {
        AddProperty("Devaoref" , value);
      }
    }
    // End Devaoref

    public System.Nullable< double > Maxread 
    {
      set
      {
        AddProperty("Maxread" , value);
      }
    }
    // End Maxread

    public System.Nullable< double > Maxwrite 
    {
      set
      {
        AddProperty("Maxwrite" , value);
      }
    }
    // End Maxwrite

    public System.Nullable< int > Maxaoapp 
    {
      set
      {
        AddProperty("Maxaoapp" , value);
      }
    }
    // End Maxaoapp

    public System.Nullable< int > Maxaoref 
    {
      set
      {
        AddProperty("Maxaoref" , value);
      }
    }
    // End Maxaoref

    public System.Nullable<bool> Rampable 
    {
      set
      {
        AddProperty("Rampable" , value);
      }
    }
    // End Rampable

    public System.Nullable<bool> Equilibrate 
    {
      set
      {
        AddProperty("Equilibrate" , value);
      }
    }
    // End Equilibrate

    public System.Nullable< int > Sne_master 
    {
      set
      {
        AddProperty("Sne_master" , value);
      }
    }
    // End Sne_master

    public System.Nullable< double > Devicemin 
    {
      set
      {
        AddProperty("Devicemin" , value);
      }
    }
    // End Devicemin

    public System.Nullable< double > Devicemax 
    {
      set
      {
        AddProperty("Devicemax" , value);
      }
    }
    // End Devicemax

    public System.Nullable< int > Maxwait 
    {
      set
      {
        AddProperty("Maxwait" , value);
      }
    }
    // End Maxwait

    public System.Nullable< double > Waitdelta 
    {
      set
      {
        AddProperty("Waitdelta" , value);
      }
    }
    // End Waitdelta

    public System.Nullable< double > Targetai 
    {
      set
      {
        AddProperty("Targetai" , value);
      }
    }
    // End Targetai

    public System.Nullable< int > Targetaiapp 
    {
      set
      {
        AddProperty("Targetaiapp" , value);
      }
    }
    // End Targetaiapp

    public System.Nullable< int > Targetairef 
    {
      set
      {
        AddProperty("Targetairef" , value);
      }
    }
    // End Targetairef

    public System.Nullable< double > Dev 
    {
      set
      {
        AddProperty("Dev" , value);
      }
    }
    // End Dev

    public System.Nullable< int > Devaiapp 
    {
      set
      {
        AddProperty("Devaiapp" , value);
      }
    }
    // End Devaiapp

    public System.Nullable< int > Devairef 
    {
      set
      {
        AddProperty("Devairef" , value);
      }
    }
    // End Devairef

    public System.Nullable< double > Pwm 
    {
      set
      {
        AddProperty("Pwm" , value);
      }
    }
    // End Pwm

    public System.Nullable< int > Pwmaiapp 
    {
      set
      {
        AddProperty("Pwmaiapp" , value);
      }
    }
    // End Pwmaiapp

    public System.Nullable< int > Pwmairef 
    {
      set
      {
        AddProperty("Pwmairef" , value);
      }
    }
    // End Pwmairef

  }
  // End DaoGcAppPressctlPrimaryKey
}
