/*
 * Base class for the model's CSLA lists. It adds removal that bypasses the deleted-items list,
 * forwards clean and rule-check calls to every child, and walks up the parent chain through
 * IChild. Disposal disposes each child and clears the list. The parent walk lets a list find an
 * ancestor of a given type and the root object, and through a root Analyzer, the database
 * connection.
 */
using Csla;
using Siemens.MelveTra.GC.DbAccess;
using System;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.GcModel.ObjectBase
{
    [Serializable()]
    public abstract class GcBusinessListBase<T, C> : BusinessListBase<T, C>, IDisposable, IChild
        where T : GcBusinessListBase<T, C>
        where C : GcBusinessBase<C>
    {
        #region object removal
        public void RemoveWithoutUndo(C child)
        {
            if (child != null)
            {
                // Remove places the child in DeletedList, and taking it out again means a later
                // save will not delete it; a null child is ignored.
                Remove(child);
                DeletedList.Remove(child);
            }
        }
        public void RemoveWithoutUndoAt(int index)
        {
            RemoveWithoutUndo(this[index]);
        }
        internal void ClearWithoutUndo()
        {
            // Each child is disposed before the list is emptied, and DeletedList is cleared too,
            // so nothing is left pending deletion.
            foreach (C obj in this)
                obj.Dispose();
            Clear();
            DeletedList.Clear();
        }
        #endregion

        #region child support
        public void MarkAllClean()
        {
            foreach (C obj in this)
                obj.MarkAllClean();
            // Clearing DeletedList means previously removed items no longer count as pending
            // deletes.
            DeletedList.Clear();
        }
        public virtual void SuppressRuleChecking(bool suppress)
        {
            foreach (C obj in this)
                obj.SuppressRuleChecking = suppress;
        }
        public virtual void CheckRules()
        {
            foreach (C obj in this)
                obj.CheckRules();
        }
        public virtual void CheckRules(string propertyName)
        {
            foreach (C obj in this)
                obj.CheckRules(propertyName);
        }

        object IChild.GetParent()
        {
            return Parent;
        }
        object IChild.GetAncestor(Type type)
        {
            object ancestor = null;
            object curParent = this;
            // Moves up one parent at a time and stops at the first object whose exact runtime type
            // equals the requested type. A subclass does not match, and null is returned once the
            // top is reached.
            while ((curParent is IChild) && (((IChild)curParent).GetParent() != null))
            {
                curParent = ((IChild)curParent).GetParent();
                if (curParent.GetType() == type)
                {
                    ancestor = curParent;
                    break;
                }
            }
            return ancestor;
        }
        object IChild.Root
        {
            get
            {
                object curParent = this;
                // The root is the last object reachable through GetParent, the first one with no
                // IChild parent above it.
                while((curParent is IChild) && (((IChild)curParent).GetParent() != null))
                    curParent = ((IChild)curParent).GetParent();
                return curParent;
            }
        }

        public RtrdbConnection DbConnection
        {
            get
            {
                RtrdbConnection conn = null;
                // Resolves only when the root is an Analyzer; a list not attached under one gets
                // null.
                var analyzer = ((IChild)this).Root as Analyzer;
                if (analyzer != null)
                    conn = analyzer.Connection;
                return conn;
            }
        }
        #endregion

        #region Dispose
        protected bool _isDisposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls into no-ops.
            if (!_isDisposed)
            {
                try
                {
                    if (disposing)
                    {
                        // Finalization is suppressed only on the explicit Dispose path.
                        System.GC.SuppressFinalize(this);
                    }
                    ClearWithoutUndo();
                }
                catch(Exception)
                {
                    // If clearing throws, the object stays marked as not disposed and the
                    // exception propagates, so Dispose can be attempted again.
                    _isDisposed = false;
                    throw;
                }
            }
            _isDisposed = true;
        }
        #endregion
    }
}
