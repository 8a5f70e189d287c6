// Stand-in for SimpleJSON: EventController imports the namespace and uses nothing from it.
namespace SimpleJSON
{
	public class JSONNode { }
}
