// Stand-in for the maker's Nireus framework, which is not to be had: the game's web root comes from
// the setting WEB_ROOT (an environment variable), so that no address is fixed in code.
using System;

namespace Nireus
{
	public class Utils
	{
		public static string getWebRoot()
		{
			return Environment.GetEnvironmentVariable("WEB_ROOT");
		}
	}
}
