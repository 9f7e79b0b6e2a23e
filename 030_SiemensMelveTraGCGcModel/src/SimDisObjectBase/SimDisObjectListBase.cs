/*
 * Base list for items that carry an ID and an enabled flag. It adds scans for the lowest and
 * highest IDs, sequential renumbering, and rule checks limited to enabled items.
 */
using System;
using Siemens.MelveTra.GC.GcModel.ObjectBase;
using Csla;
using Csla.Validation;

namespace Siemens.MelveTra.GC.GcModel.SimDisObjectBase
{
  [Serializable()]
  public abstract class SimDisObjectListBase<T, C> : GcBusinessListBase<T, C>
    where T : SimDisObjectListBase<T, C>
    where C : SimDisObjectBase<C>, new()
  {
    public int LowestIdUsed
    {
      get
      {
        // An empty list yields int.MaxValue.
        int myLowestIdUsed = int.MaxValue;

        foreach (C simDisObject in this)
        {
          int objectId = simDisObject.ID;

          if (objectId < myLowestIdUsed)
          {
            myLowestIdUsed = objectId;
          }
        }

        return myLowestIdUsed;
      }
    }

    public int HighestIdUsed
    {
      get
      {
        // Starts at 0, so an empty list yields 0 and HighestIdUsed + 1 then gives 1.
        int myHighestIdUsed = 0;

        foreach (C simDisObject in this)
        {
          int objectId = simDisObject.ID;

          if (objectId > myHighestIdUsed)
          {
            myHighestIdUsed = objectId;
          }
        }

        return myHighestIdUsed;
      }
    }

    /// <summary>
    /// Assigns consecutive IDs in list order and returns the next unused one. For example, startId
    /// 5 over three items gives 5, 6 and 7, and returns 8. With validate false, rule checking is
    /// suspended for the whole loop.
    /// </summary>
    public int RenumberId(int startId, bool validate)
    {
      int newId = startId;

      if (!validate)
      {
        this.SuppressRuleChecking(true);
      }

      foreach (C simDisObject in this)
      {
        if (simDisObject.ID != newId)
        {
          simDisObject.ID = newId;
        }

        newId += 1;
      }

      if (!validate)
      {
        this.SuppressRuleChecking(false);
      }

      return newId;
    }

    /// <summary>
    /// Disabled items are skipped entirely, so their rules are not evaluated by either overload.
    /// </summary>
    public override void CheckRules()
    {
      foreach (C simDisObject in this)
      {
        if (simDisObject.Enabled)
        {
          simDisObject.CheckRules();
        }
      }
    }

    public override void CheckRules(string propertyName)
    {
      foreach (C simDisObject in this)
      {
        if (simDisObject.Enabled)
        {
          simDisObject.CheckRules(propertyName);
        }
      }
    }
  }
}
