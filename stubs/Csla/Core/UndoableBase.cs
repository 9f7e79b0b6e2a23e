// Replacement for the CSLA .NET 3.x framework (not served here): the n-level undo under the
// editable objects. Each BeginEdit (CopyState) pushes a snapshot of the object's state; CancelEdit
// (UndoChanges) pops it back into the object and ApplyEdit (AcceptChanges) drops it. Children
// that take part in undo keep their own snapshots and are called at the same level.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Csla.Core
{
    [Serializable]
    public abstract class UndoableBase : BindableBase, IUndoableObject
    {
        [NotUndoable]
        private readonly Stack<object> _stateStack = new Stack<object>();

        protected UndoableBase()
        {
        }

        /// <summary>The number of open edit levels.</summary>
        protected int EditLevel
        {
            get { return _stateStack.Count; }
        }

        int IUndoableObject.EditLevel
        {
            get { return EditLevel; }
        }

        void IUndoableObject.CopyState(int parentEditLevel, bool parentBindingEdit)
        {
            CopyState();
        }

        void IUndoableObject.UndoChanges(int parentEditLevel, bool parentBindingEdit)
        {
            UndoChanges();
        }

        void IUndoableObject.AcceptChanges(int parentEditLevel, bool parentBindingEdit)
        {
            AcceptChanges();
        }

        /// <summary>Opens a new edit level.</summary>
        protected internal void CopyState()
        {
            _stateStack.Push(CaptureState(_stateStack.Count + 1));
        }

        /// <summary>Restores the state of the last edit level and closes it; nothing when none is open.</summary>
        protected internal void UndoChanges()
        {
            if (_stateStack.Count > 0)
            {
                object state = _stateStack.Pop();
                RestoreState(state, _stateStack.Count);
            }
        }

        /// <summary>Keeps the current state and closes the last edit level; nothing when none is open.</summary>
        protected internal void AcceptChanges()
        {
            if (_stateStack.Count > 0)
            {
                object state = _stateStack.Pop();
                AcceptState(state, _stateStack.Count);
            }
        }

        /// <summary>The snapshot for the new level; children are copied at that level.</summary>
        internal abstract object CaptureState(int newLevel);

        internal abstract void RestoreState(object state, int level);

        internal abstract void AcceptState(object state, int level);

        /// <summary>The object's own fields (declared outside this framework) that take part in undo.</summary>
        internal static List<FieldInfo> UndoableFields(Type type)
        {
            lock (_fieldCache)
            {
                List<FieldInfo> result;
                if (!_fieldCache.TryGetValue(type, out result))
                {
                    result = new List<FieldInfo>();
                    for (Type t = type; t != null && t.Assembly != typeof(UndoableBase).Assembly; t = t.BaseType)
                    {
                        foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (!field.IsNotSerialized && !field.IsInitOnly
                                && !field.IsDefined(typeof(NotUndoableAttribute), false)
                                && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                            {
                                result.Add(field);
                            }
                        }
                    }
                    _fieldCache.Add(type, result);
                }
                return result;
            }
        }

        private static readonly Dictionary<Type, List<FieldInfo>> _fieldCache = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>
        /// What a snapshot keeps of one value: an undoable child is itself copied at the level and
        /// kept by reference; an array or collection of plain values (numbers, text, enums, dates)
        /// is kept as a copy, so later changes inside it are undone too; anything else is kept as
        /// it is.
        /// </summary>
        internal static object CaptureValue(object value, int level)
        {
            var undoable = value as IUndoableObject;
            if (undoable != null)
            {
                undoable.CopyState(level, false);
                return value;
            }
            if (value != null && (value is Array || value is ICollection) && HoldsPlainData(value.GetType()))
            {
                return ObjectCloner.Clone(value);
            }
            return value;
        }

        private static bool HoldsPlainData(Type type)
        {
            if (type.IsArray)
            {
                return IsPlain(type.GetElementType());
            }
            if (!type.IsGenericType || !type.IsSerializable)
            {
                return false;
            }
            foreach (Type argument in type.GetGenericArguments())
            {
                if (!IsPlain(argument))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool IsPlain(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(TimeSpan);
        }

        internal static object RestoreValue(object stored, int level)
        {
            var undoable = stored as IUndoableObject;
            while (undoable != null && undoable.EditLevel > level)
            {
                undoable.UndoChanges(level, false);
            }
            return stored;
        }

        internal static void AcceptValue(object stored, int level)
        {
            var undoable = stored as IUndoableObject;
            while (undoable != null && undoable.EditLevel > level)
            {
                undoable.AcceptChanges(level, false);
            }
        }

        internal static object[] CaptureFields(object target, int level)
        {
            List<FieldInfo> fields = UndoableFields(target.GetType());
            var values = new object[fields.Count];
            for (int i = 0; i < fields.Count; i++)
            {
                values[i] = CaptureValue(fields[i].GetValue(target), level);
            }
            return values;
        }

        internal static void RestoreFields(object target, object[] values, int level)
        {
            List<FieldInfo> fields = UndoableFields(target.GetType());
            for (int i = 0; i < fields.Count; i++)
            {
                fields[i].SetValue(target, RestoreValue(values[i], level));
            }
        }

        internal static void AcceptFields(object target, object[] values, int level)
        {
            foreach (object value in values)
            {
                AcceptValue(value, level);
            }
        }
    }
}
