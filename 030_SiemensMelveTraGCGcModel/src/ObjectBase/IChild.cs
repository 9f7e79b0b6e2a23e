/*
 * Gives child objects access to their parent, to an ancestor of a given type, and to their root.
 */
using System;

namespace Siemens.MelveTra.GC.GcModel.ObjectBase
{
    public interface IChild
    {
        object GetParent();
        object GetAncestor(Type type);

        object Root { get; }
    }
}
