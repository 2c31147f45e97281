using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Writes and reads an entity's fields for its GetObjectData and serialization constructor.
    /// Every instance field of the entity's own classes is included, those of its bases too,
    /// except fields marked [NonSerialized]; fields of the framework's classes are left out.
    /// Each value is stored under "Class.field".
    /// </summary>
    public class SerializationHelper
    {
        private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static IEnumerable<FieldInfo> getFields(object obj)
        {
            for (Type type = obj.GetType(); type != null && type.Assembly != typeof(object).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(FieldFlags))
                {
                    if (!field.IsNotSerialized)
                        yield return field;
                }
            }
        }

        private static string getKey(FieldInfo field)
        {
            return field.DeclaringType.Name + "." + field.Name;
        }

        public static void serializeObject(SerializationInfo info, object obj)
        {
            foreach (FieldInfo field in getFields(obj))
            {
                info.AddValue(getKey(field), field.GetValue(obj), field.FieldType);
            }
        }

        /// <summary>
        /// A field that the stream does not carry keeps the value it has.
        /// </summary>
        public static void deserializeObject(SerializationInfo info, object obj)
        {
            HashSet<string> keys = new HashSet<string>();
            foreach (SerializationEntry entry in info)
            {
                keys.Add(entry.Name);
            }
            foreach (FieldInfo field in getFields(obj))
            {
                string key = getKey(field);
                if (keys.Contains(key))
                    field.SetValue(obj, info.GetValue(key, field.FieldType));
            }
        }
    }
}
