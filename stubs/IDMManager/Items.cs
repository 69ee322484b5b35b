// Stand-in data contracts of the IDM document server's search answer (see IdmFileManager).
using System.Runtime.Serialization;

namespace MELNELIN.IDMManager.DataContracts
{
    [DataContract]
    public class Items
    {
        [DataMember] public string searchCount { get; set; }
        [DataMember] public Item[] item { get; set; }
    }

    [DataContract]
    public class Item
    {
        [DataMember] public string filename { get; set; }
        [DataMember] public Resources resrs { get; set; }
    }

    [DataContract]
    public class Resources
    {
        [DataMember] public Resource[] res { get; set; }
    }

    [DataContract]
    public class Resource
    {
        [DataMember] public string url { get; set; }
    }
}
