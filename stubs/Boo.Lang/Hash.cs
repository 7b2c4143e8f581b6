// Stand-in for Boo.Lang (the compiled-UnityScript runtime): Hash, the hashtable that UnityScript's {} literals make.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
		public Hash() { }
	}
}
