// Stand-in for the save library's type namespace, which a script imports and does not use.
namespace ES2Types
{
	public class ES2Type { }
}
