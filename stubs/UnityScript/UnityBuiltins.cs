// Stand-in for the UnityScript runtime (UnityScript.Lang.UnityBuiltins): not the vendor's code; written from the game's calls.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string s) { return int.Parse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture); }
	}
}

