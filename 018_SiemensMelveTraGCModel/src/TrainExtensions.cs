  /*
   * Links analyzer modules (detectors, pressure and temperature controllers, analog and digital
   * inputs and outputs) to the trains of their parent application. TrainRelation pairs one module
   * with one train, so setting IsAssigned on it assigns or unassigns that module on that train.
   * Each per-type overload passes the module's ParentApplication, its TrainElementType and its Id
   * to a shared worker method. TrainAssignments is built on TrainRelations, so both see the same
   * trains in the same order.
   */
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
  using Siemens.MelveTra.GC.CommonUtilities;
  using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.Model
{
  public class TrainRelation : INPC
  {
    public TrainElementType ModType { get; set; }
    public int ModId { get; set; }
    public GcTrain Train { get; set; }
    /// <summary>
    /// Nothing is stored here: each read asks Train, so the value also reflects assignments made
    /// elsewhere. Train must be set before this is read or written.
    /// </summary>
    public bool IsAssigned
    {
      get
      {
        return Train.IsAssigned(ModType, ModId);
      }
      set
      {
        if (value)
        {
          Train.AssignModule(ModType, ModId);
        }
        else
        {
          Train.UnassignModule(ModType, ModId);
        }
        // Raised after every set, even one that repeats the current value.
        OnPropertyChanged("IsAssigned");
      }
    }
  }
  public static class TrainExtensions
  {
    public static GcTrain CreateTrain(this GcApplication app)
    {
      var train = app.TrainList.AddItem();
      return train;
    }

    public static void DeleteTrain(this GcApplication app, GcTrain train)
    {
      // Clears all of the train's module assignments before the train is removed from the
      // application's list.
      train.UnassignAllModules();
      app.TrainList.Remove(train);
    }

    /// <summary>
    /// One overload per module type, each passing its own TrainElementType with the module's Id.
    /// </summary>
    public static TrainRelation[] TrainRelations(this GcDetector x)
    {
      return TrainRelations(x.ParentApplication, TrainElementType.Detector, x.Id);
    }
    public static TrainRelation[] TrainRelations(this GcPressureController x)
    {
      return TrainRelations(x.ParentApplication, TrainElementType.Pressure, x.Id);
    }
    public static TrainRelation[] TrainRelations(this GcTemperatureController x)
    {
      return TrainRelations(x.ParentApplication, TrainElementType.Temperature, x.Id);
    }
    public static TrainRelation[] TrainRelations(this GcAnalogInput x)
    {
      return TrainRelations(x.ParentApplication, TrainElementType.Ai, x.Id);
    }

    public static TrainRelation[] TrainRelations(this GcAnalogOutput x)
    {
      return TrainRelations(x.ParentApplication, TrainElementType.Ao, x.Id);
    }

    public static TrainRelation[] TrainRelations(this GcDigitalInput x)
    {
      return TrainRelations(x.ParentApplication, TrainElementType.Di, x.Id);
    }

    public static TrainRelation[] TrainRelations(this GcDigitalOutput x)
    {
      return TrainRelations(x.ParentApplication, TrainElementType.Do, x.Id);
    }

    public static TrainRelation[] TrainRelations(GcApplication app, TrainElementType modType, int modId)
    {
      // A missing application or train list gives an empty array, not null, so callers can
      // enumerate the result directly.
      if (null == app || null == app.TrainList)
      {
        return new TrainRelation[] { };
      }
      // Builds one relation per train, in list order, whether or not the module is assigned;
      // assignment is read later through IsAssigned. For example, three trains give three
      // relations.
      var rels = from t in app.TrainList
                              select new TrainRelation { ModType = modType, ModId = modId, Train = t };
      return rels.ToArray();
    }

    public static string TrainAssignments(this GcDetector x)
    {
      return TrainAssignments(x.ParentApplication, TrainElementType.Detector, x.Id);
    }
    public static string TrainAssignments(this GcPressureController x)
    {
      return TrainAssignments(x.ParentApplication, TrainElementType.Pressure, x.Id);
    }
    public static string TrainAssignments(this GcTemperatureController x)
    {
      return TrainAssignments(x.ParentApplication, TrainElementType.Temperature, x.Id);
    }
    public static string TrainAssignments(this GcAnalogInput x)
    {
      return TrainAssignments(x.ParentApplication, TrainElementType.Ai, x.Id);
    }

    public static string TrainAssignments(this GcAnalogOutput x)
    {
      return TrainAssignments(x.ParentApplication, TrainElementType.Ao, x.Id);
    }

    public static string TrainAssignments(this GcDigitalInput x)
    {
      return TrainAssignments(x.ParentApplication, TrainElementType.Di, x.Id);
    }

    public static string TrainAssignments(this GcDigitalOutput x)
    {
      return TrainAssignments(x.ParentApplication, TrainElementType.Do, x.Id);
    }

    public static string TrainAssignments(GcApplication app, TrainElementType modType, int modId)
    {
      // A null TrainList needs no check here, because TrainRelations then returns an empty array
      // and the result is an empty string.
      if (null == app)
      {
        return string.Empty;
      }

      // Example: trains A, B and C, with the module assigned to A and C, give "A, C"; with no
      // assignments the result is an empty string.
      var retVal = String.Join(", ", TrainRelations(app, modType, modId).Where(tr => tr.IsAssigned).Select(tr => tr.Train.Name));
      return retVal;
    }
    public static void UnassignFromAllTrains(this GcDetector x)
    {
      // ToList iterates over a copy of the train list. Unlike TrainRelations, this needs
      // ParentApplication and its TrainList to be non-null.
      x.ParentApplication.TrainList.ToList().ForEach(train =>
      {
        train.UnassignModule(x);
      });
    }
    public static void UnassignFromAllTrains(this GcPressureController x)
    {
      x.ParentApplication.TrainList.ToList().ForEach(train =>
      {
        train.UnassignModule(x);
      });
    }
    public static void UnassignFromAllTrains(this GcTemperatureController x)
    {
      x.ParentApplication.TrainList.ToList().ForEach(train =>
      {
        train.UnassignModule(x);
      });
    }
    public static void UnassignFromAllTrains(this GcAnalogInput x)
    {
      x.ParentApplication.TrainList.ToList().ForEach(train =>
      {
        train.UnassignModule(x);
      });
    }

    public static void UnassignFromAllTrains(this GcAnalogOutput x)
    {
      x.ParentApplication.TrainList.ToList().ForEach(train =>
      {
        train.UnassignModule(x);
      });
    }

    public static void UnassignFromAllTrains(this GcDigitalInput x)
    {
      x.ParentApplication.TrainList.ToList().ForEach(train =>
      {
        train.UnassignModule(x);
      });
    }

    public static void UnassignFromAllTrains(this GcDigitalOutput x)
    {
      x.ParentApplication.TrainList.ToList().ForEach(train =>
      {
        train.UnassignModule(x);
      });
    }

  }
}
