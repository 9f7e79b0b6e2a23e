using System;
using System.IO;
using System.Runtime.Serialization;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Use this class to serialize objects to disk.  Classes to be serialized should
    /// be marked with the DataContract attribute and all members that should be
    /// serialized should be marked with the DataMember attribute.
    /// To invoke this class, use:
    /// MyClass o = Serializer.Deserialize&lt;MyClass&gt;("output_file.xml");
    /// To serialize the object:
    /// Serializer.Serialize(myClass, "output_file.xml");
    /// </summary>
    public class Serializer
    {
        /// <summary>
        /// Deserializes the object from an XML file.
        /// </summary>
        /// <typeparam name="T">type of the object to return</typeparam>
        /// <param name="fileName">The name of the XML file to read.</param>
        /// <returns>An object of type T</returns>
        public static T Deserialize<T>(string fileName) {
            using (Stream fileStream = File.OpenRead(fileName)) {
                // The target type must be a data contract or otherwise serializable by
                // DataContractSerializer, and the file must hold that root element.
                var serializer = new DataContractSerializer(typeof(T));
                return (T)(serializer.ReadObject(fileStream));
            }
        }

        public static void Serialize(object obj, string fileName) {
            // Uses the runtime type, so a derived object is written under its own contract, not
            // the declared type's.
            var serializer = new DataContractSerializer(obj.GetType());
            // File.Create overwrites any existing file.
            using (Stream fs = File.Create(fileName)) {
                serializer.WriteObject(fs, obj);
            }
        }

        /// <summary>
        /// Copies by a serialize and read round trip through memory; only data-contract members
        /// survive, and the result is cast to T, so T must be compatible with the object's runtime
        /// type.
        /// </summary>
        public static T DeepCopy<T>(object obj) {
            var serializer = new DataContractSerializer(obj.GetType());
            using (Stream stream = new MemoryStream()) {
                serializer.WriteObject(stream, obj);
                // Rewinding is required before reading back what was just written.
                stream.Position = 0;
                return (T)(serializer.ReadObject(stream));
            }
        }
    }

}
