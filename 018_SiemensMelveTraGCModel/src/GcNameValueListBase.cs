/*
 * Gives the model's name/value lists a common serializable CSLA base.
 */
namespace Siemens.MelveTra.GC.Model
{
    using System;

    [Serializable]
    public class GcNameValueListBase<K, V> : Csla.NameValueListBase<K, V>
    {
    }
}
