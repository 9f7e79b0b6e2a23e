/*
 * Holds one group made by GcModelExt.GroupBy. It enumerates the items in Groups, and Reflect
 * returns a named property of the first item, which is the shared key when the name is the
 * grouping property. An empty Groups makes First throw.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.Reporting
{
    public class Group<T> : IEnumerable<T>
    {
        public List<T> Groups {get; set; }

        public object Reflect(string name)
        {
            T t = this.Groups.First();
            System.Reflection.PropertyInfo pi = typeof(T).GetProperty(name);
            return pi.GetValue(t, null);
        }

        public IEnumerator<T> GetEnumerator() 
        {  
            return Groups.GetEnumerator();  
        }

        IEnumerator IEnumerable.GetEnumerator()  
        {  
            return Groups.GetEnumerator();  
        }

    }
}
