// Stand-in for the client of the IDM document server, which can't be reached from here.
// The documents are files under a local folder (appSetting "IdmFolderPath"); the query mapping is the
// folder template (appSetting "IdmQueryMapping", tokens {Company} {UnitNo} {SO} {SOS} {FileType}), and a
// search answers with the same JSON shape the server gives: searchCount and item[].filename, .resrs.res[].url.
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using MELNELIN.IDMManager.DataContracts;
using MELNELIN.IDMManager.Helper;

namespace MELNELIN.IDMManager.IdmManager
{
    public class IdmFileManager
    {
        public string getQueryMapping()
        {
            return ConfigurationManager.AppSettings["IdmQueryMapping"] ?? "{Company}/{UnitNo}/{SO}/{SOS}/{FileType}";
        }

        public string searchFileIntoIdm(string unitNo, string serviceOrder, string segment, string company, string fileType, string queryMapping)
        {
            string folder = Path.Combine(ConfigurationManager.AppSettings["IdmFolderPath"] ?? ".", queryMapping
                .Replace("{Company}", company).Replace("{UnitNo}", unitNo).Replace("{SO}", serviceOrder)
                .Replace("{SOS}", segment).Replace("{FileType}", fileType));
            List<Item> found = new List<Item>();
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    found.Add(new Item
                    {
                        filename = Path.GetFileName(file),
                        resrs = new Resources { res = new[] { new Resource { url = new System.Uri(Path.GetFullPath(file)).AbsoluteUri } } }
                    });
                }
            }
            return JSONHelper.JsonSerialize(new Items { searchCount = found.Count.ToString(), item = found.ToArray() });
        }
    }
}
