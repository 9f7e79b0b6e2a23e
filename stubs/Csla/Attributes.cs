// Replacement for the CSLA .NET 3.x framework (not served here): the attributes the model puts on
// its fields and data portal methods.
using System;

namespace Csla
{
    /// <summary>A field so marked is left out of the n-level undo snapshots.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class NotUndoableAttribute : Attribute
    {
    }

    /// <summary>Marks a data portal method that always runs in the calling process; this data portal
    /// is local only, so every method already does.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RunLocalAttribute : Attribute
    {
    }

    /// <summary>How a data portal method is wrapped in a transaction.</summary>
    public enum TransactionalTypes
    {
        TransactionScope,
    }

    /// <summary>The data portal runs a method so marked inside a transaction of the given kind.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TransactionalAttribute : Attribute
    {
        public TransactionalAttribute(TransactionalTypes transactionType)
        {
            this.TransactionType = transactionType;
        }

        public TransactionalTypes TransactionType { get; private set; }
    }
}
