// Stand-in for the serializer package's namespace, which scripts import and do not use.
namespace FullSerializer
{
	public class fsSerializer { }
}
