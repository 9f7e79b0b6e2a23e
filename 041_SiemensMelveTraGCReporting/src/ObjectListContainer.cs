using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.MelveTra.GC.Reporting
{
    /// <summary>
    /// Holds the objects of a report made for a collection. TemplateEval wraps the template's body
    /// in the group "MyObjectList", so the body is repeated once for each object of the list.
    /// </summary>
    public class ObjectListContainer<T>
    {
        public ObjectListContainer(object data)
        {
            MyObjectList = ((IEnumerable)data).Cast<T>().ToList();
        }

        public List<T> MyObjectList { get; private set; }
    }
}
