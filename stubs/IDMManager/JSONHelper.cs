// Stand-in JSON helper of the IDM client (see IdmFileManager), over DataContractJsonSerializer.
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace MELNELIN.IDMManager.Helper
{
    public static class JSONHelper
    {
        public static T JsonDeserialize<T>(string json)
        {
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
        }

        public static string JsonSerialize<T>(T value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
