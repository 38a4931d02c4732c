// Stand-in for Boo.Lang.Hash (Boo 0.9 runtime library).
using System.Collections;

namespace Boo.Lang {
	public class Hash : Hashtable {
		public Hash() {}
		public Hash(IDictionary other) : base(other) {}
	}
}
