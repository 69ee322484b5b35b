// Stand-in for DayPilot's scheduler resources (DayPilot.Web.Ui): the rows of the Resources view, each a name shown
// in the row header and an id that events (DataResourceField) and the event arguments carry.
using System.Collections.ObjectModel;

namespace DayPilot.Web.Ui
{
    public class Resource
    {
        public Resource(string name, string id)
        {
            Name = name;
            Id = id;
        }

        public string Name { get; set; }
        public string Id { get; set; }
    }

    public class ResourceCollection : Collection<Resource>
    {
        public void Add(string name, string id)
        {
            Add(new Resource(name, id));
        }
    }
}
