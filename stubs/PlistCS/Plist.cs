// Stand-in for the property-list reader: hands the text on to the plist-cil package and returns the
// dictionary as plain .NET values.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Claunia.PropertyList;

namespace PlistCS
{
	public static class Plist
	{
		public static object readPlistSource(string source)
		{
			return Convert(PropertyListParser.Parse(Encoding.UTF8.GetBytes(source)));
		}
		static object Convert(NSObject o)
		{
			if (o is NSDictionary d) return d.ToDictionary(p => p.Key, p => Convert(p.Value));
			if (o is NSArray a) return a.Select(Convert).ToList();
			return o.ToObject();
		}
	}
}
