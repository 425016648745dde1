// Stand-in for the maker's Multiserver library, which is not to be had: its Map is a Dictionary,
// so a missing key throws KeyNotFoundException.
using System.Collections.Generic;

namespace Multiserver
{
	public class Map<K, V> : Dictionary<K, V>
	{
	}
}
