/*
 * Makes a copy of an entity by writing it with DataContractSerializer into a memory stream,
 * rewinding, and reading a new object back.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Data.Linq;
using System.Data.Linq.Mapping;


namespace MyVideoViewerManager
{
    public static class LinqEntitySerializationHelper<T>
    {
        public static T SerializeAndDeserialize(T entity)
        {
            using (var stm = new MemoryStream())
            {
                var serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(stm, entity);

                stm.Seek(0L, SeekOrigin.Begin);

                return (T)serializer.ReadObject(stm);
            }
        }
    }
}
