// Replacement for the CSLA .NET 3.x framework (not served here): the interfaces of Csla.Core that
// the model and the WPF modules name, written from their callers.
using System;
using System.ComponentModel;

namespace Csla.Core
{
    /// <summary>Marks every business object and collection of this framework.</summary>
    public interface IBusinessObject
    {
    }

    /// <summary>An object that owns child objects; children reach it through their Parent.</summary>
    public interface IParent
    {
    }

    /// <summary>n-level undo: one snapshot per edit level.</summary>
    public interface IUndoableObject
    {
        int EditLevel { get; }
        void CopyState(int parentEditLevel, bool parentBindingEdit);
        void UndoChanges(int parentEditLevel, bool parentBindingEdit);
        void AcceptChanges(int parentEditLevel, bool parentBindingEdit);
    }

    /// <summary>An editable object that can live as a child in a list or another object.</summary>
    public interface IEditableBusinessObject : IBusinessObject, IUndoableObject
    {
        bool IsNew { get; }
        bool IsDeleted { get; }
        bool IsDirty { get; }
        bool IsValid { get; }
        void DeleteChild();
        void SetParent(IParent parent);
    }

    /// <summary>An editable list that can live as a child of another object.</summary>
    public interface IEditableCollection : IBusinessObject, IUndoableObject
    {
        bool IsDirty { get; }
        bool IsValid { get; }
        void SetParent(IParent parent);
    }

    /// <summary>Raised by an object when one of its children (or their children) changed.</summary>
    public interface INotifyChildChanged
    {
        event EventHandler<ChildChangedEventArgs> ChildChanged;
    }

    /// <summary>Describes a change in a child: the child and either its property or list change.</summary>
    public class ChildChangedEventArgs : EventArgs
    {
        public ChildChangedEventArgs(object childObject, PropertyChangedEventArgs propertyArgs, ListChangedEventArgs listArgs)
        {
            this.ChildObject = childObject;
            this.PropertyChangedArgs = propertyArgs;
            this.ListChangedArgs = listArgs;
        }

        public object ChildObject { get; private set; }

        public PropertyChangedEventArgs PropertyChangedArgs { get; private set; }

        public ListChangedEventArgs ListChangedArgs { get; private set; }
    }

    /// <summary>Describes a registered property of a business object.</summary>
    public interface IPropertyInfo
    {
        string Name { get; }
        string FriendlyName { get; }
        Type Type { get; }
        object DefaultValue { get; }
    }

    /// <summary>Arguments of the Saved event: the object the save returned.</summary>
    public class SavedEventArgs : EventArgs
    {
        public SavedEventArgs(object newObject, Exception error, object userState)
        {
            this.NewObject = newObject;
            this.Error = error;
            this.UserState = userState;
        }

        public object NewObject { get; private set; }

        public Exception Error { get; private set; }

        public object UserState { get; private set; }
    }
}
