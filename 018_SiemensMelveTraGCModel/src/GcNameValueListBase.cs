namespace Siemens.MelveTra.GC.Model
{
    using System;
    using Siemens.MelveTra.GC.BusinessLogic.Manager;

    /// <summary>
    /// Common base for name/value lookups; adds nothing yet.
    /// </summary>
    [Serializable]
    public class GcNameValueListBase<K, V> : Csla.NameValueListBase<K, V>
    {
    }
}
